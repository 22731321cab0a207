// Stand-in for the SavWav utility script: saves an AudioClip as a 16-bit PCM WAV file under persistentDataPath.
using System;
using System.IO;
using UnityEngine;
public static class SavWav
{
    public static bool Save(string filename, AudioClip clip)
    {
        // A failing write gives false in this stub, while the public SavWav catches nothing, so
        // its exception reaches the caller, and it returns true otherwise.
        try
        {
            if (!filename.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                filename += ".wav";
            string path = Path.Combine(Application.persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            float[] samples = new float[clip.samples * clip.channels];
            clip.GetData(samples, 0);
            int dataBytes = samples.Length * 2;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray());
                w.Write(36 + dataBytes);
                w.Write("WAVEfmt ".ToCharArray());
                w.Write(16);
                w.Write((short)1);
                w.Write((short)clip.channels);
                w.Write(clip.frequency);
                w.Write(clip.frequency * clip.channels * 2);
                w.Write((short)(clip.channels * 2));
                w.Write((short)16);
                w.Write("data".ToCharArray());
                w.Write(dataBytes);
                foreach (float s in samples)
                    w.Write((short)(Mathf.Clamp(s, -1f, 1f) * short.MaxValue));
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
