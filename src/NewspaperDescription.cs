/*
 * Builds random newspaper text. Load, run from the Inspector context menu, reads a text file into
 * descs. GetDescription picks combineItems distinct entries, joins them with " - ", and passes the
 * result to RTLService.RTL.GetText wrapped at lineLength.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class NewspaperDescription : MonoBehaviour {

	public string[] descs;
	public int combineItems;
	public int lineLength;
	[ContextMenu("Load")]
	void Load () {
		string path = @"C:\taxido\newspaper.txt";

		using (StreamReader sr = new StreamReader(path))
		{
			List<string> list = new List<string>();
			bool combine = false;
			string combMessage = string.Empty;
			while (sr.EndOfStream == false)
			{
				// A "-" line opens a group and a "+" line closes it; the lines between are joined
				// with "|", so "-", "a", "b", "+" give the single entry "a|b". A group still open
				// at end of file is not added.
				string line = sr.ReadLine().Trim();

				if (line == "-") { combine = true; }
				else if (line == "+") 
				{
					combine = false;
					list.Add(combMessage); 
					combMessage = string.Empty;
				}
				else if (combine)
				{
					if (string.IsNullOrEmpty(combMessage) == false) { combMessage += "|"; }
					combMessage += line;
				}
				else { list.Add(line); }
			}
			sr.Close();
			descs = list.ToArray();
			Debug.Log(list.Count + " item(s) added successfully.");
		}

	}

	public string GetDescription()
	{
		// get random items without repetition
		int[] indexes = new int[combineItems];
		bool dup = false;
		for (int i = 0; i < combineItems; i++)
		{
			// Redraws until the index differs from all earlier picks, so combineItems must not
			// exceed descs.Length.
			do
			{
				indexes[i] = Random.Range(0, descs.Length);
				dup = false;
				for (int j = 0; j < i; j++) { if (indexes[j] == indexes[i] ) { dup = true; break; }}
			} while (dup);
		}

		string[] chars = {"|"};
		string res = string.Empty;
		for (int j = 0; j < combineItems; j++)
		{
			if (j>0) { res += " - "; }
			string temp = descs[indexes[j]];
			if (temp.IndexOf("|") == -1) { res += temp; } // separator not found, add string directly
			else
			{
				// randomly select one string from the list
				string[] d = temp.Split(chars, System.StringSplitOptions.RemoveEmptyEntries);
				if (d.Length == 0) { Debug.Log("error on " + temp); j--; }
				else { res += d[Random.Range(0, d.Length)]; }
			}
		}
		return RTLService.RTL.GetText(res,lineWrapLength:lineLength);
	}
}
