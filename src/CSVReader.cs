using System.IO;
using System.Collections.Generic;

/// <summary>
/// Reads a CSV file whose first line is the header: one dictionary (header -> text) per line after
/// it, so a file ending with a line break ends with an empty row (BaseItemDatabase's Import loops
/// stop before it). Plain fields: no quoting.
/// </summary>
public class CSVReader
{
	public static List<Dictionary<string, object>> Read(string file)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		string[] lines = File.ReadAllText(file).Replace("\r", "").Split('\n');
		string[] header = lines[0].Split(',');
		for (int i = 1; i < lines.Length; i++) {
			string[] values = lines[i].Split(',');
			Dictionary<string, object> entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Length && j < values.Length; j++) {
				entry[header[j]] = values[j];
			}
			list.Add(entry);
		}
		return list;
	}
}
