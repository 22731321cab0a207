// Stand-in for the RTLService Persian text library: Eastern digits, wrapping on spaces, each line reversed; no letter shaping.
using System.Collections.Generic;
namespace RTLService
{
    public static class RTL
    {
        public enum NumberFormat { Default, None, Eastern }
        public static string GetText(string text, NumberFormat numberFormat = NumberFormat.Default, bool farsi = true, int lineWrapLength = 0)
        {
            char[] c = text.ToCharArray();
            if (numberFormat == NumberFormat.Eastern)
                for (int i = 0; i < c.Length; i++)
                    if (c[i] >= '0' && c[i] <= '9')
                        c[i] = (char)(c[i] - '0' + '\u06F0');
            var lines = new List<string>();
            foreach (string part in new string(c).Split('\n'))
            {
                if (lineWrapLength <= 0)
                {
                    lines.Add(part);
                    continue;
                }
                // Greedy: words join a line while it stays within lineWrapLength; a longer word stays whole.
                string line = null;
                foreach (string word in part.Split(' '))
                {
                    if (line == null)
                        line = word;
                    else if (line.Length + 1 + word.Length <= lineWrapLength)
                        line += " " + word;
                    else
                    {
                        lines.Add(line);
                        line = word;
                    }
                }
                lines.Add(line);
            }
            for (int i = 0; i < lines.Count; i++)
            {
                char[] l = lines[i].ToCharArray();
                System.Array.Reverse(l);
                lines[i] = new string(l);
            }
            return string.Join("\n", lines);
        }
    }
}
