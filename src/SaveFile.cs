using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Named flags kept in a file of Application.persistentDataPath, one name=value line each, in the
/// order they were added.
/// </summary>
public class SaveFile
{
	private string path;
	private OrderedDictionary<string, string> flags = new OrderedDictionary<string, string>();

	/// <summary>
	/// With create, starts empty; otherwise reads the file and throws when it is missing.
	/// </summary>
	public SaveFile(string name, bool create)
	{
		path = System.IO.Path.Combine(Application.persistentDataPath, name);
		if (create) return;
		foreach (string line in File.ReadAllLines(path))
		{
			int i = line.IndexOf('=');
			if (i > 0) flags[line.Substring(0, i)] = line.Substring(i + 1);
		}
	}

	public void addFlag(string name, int value)
	{
		flags.Add(name, value.ToString());
	}

	public void addFlag(string name, string value)
	{
		flags.Add(name, value);
	}

	public void setFlag(string name, int value)
	{
		flags[name] = value.ToString();
	}

	public void setFlag(string name, string value)
	{
		flags[name] = value;
	}

	/// <summary>
	/// Throws for a flag the file lacks.
	/// </summary>
	public int getValueAsInt(string name)
	{
		return Convert.ToInt32(flags[name]);
	}

	public string getValueAsText(string name)
	{
		return flags[name];
	}

	public void write()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> flag in flags) lines.Add(flag.Key + "=" + flag.Value);
		File.WriteAllLines(path, lines);
	}
}
