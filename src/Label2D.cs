using UnityEngine;

/// <summary>
/// Text item on its own TextMesh. Text gives back what was set; the mesh shows it wrapped at
/// spaces to lines of at most LengthMax characters (0: no wrap).
/// </summary>
public class Label2D : GameObject2D
{
	private string text;
	private bool hasOwnColor;
	private Color ownColor;

	public int LengthMax { get; set; }

	public string Text
	{
		get { return text ?? GetComponent<TextMesh>().text; }
		set
		{
			text = value;
			GetComponent<TextMesh>().text = Wrap(value);
		}
	}

	/// <summary>
	/// Shows the text in c for half a second. Invoke, unlike a coroutine, also runs on an inactive
	/// label.
	/// </summary>
	public void Highlight(Color c)
	{
		TextMesh mesh = GetComponent<TextMesh>();
		if (!hasOwnColor)
		{
			ownColor = mesh.color;
			hasOwnColor = true;
		}
		mesh.color = c;
		CancelInvoke("RestoreColor");
		Invoke("RestoreColor", 0.5f);
	}

	private void RestoreColor()
	{
		GetComponent<TextMesh>().color = ownColor;
	}

	private string Wrap(string value)
	{
		if (LengthMax <= 0 || value == null) return value;
		string result = string.Empty;
		foreach (string line in value.Split('\n'))
		{
			string current = null;
			foreach (string word in line.Split(' '))
			{
				if (current == null) current = word;
				else if (current.Length > 0 && current.Length + 1 + word.Length > LengthMax)
				{
					result += current + "\n";
					current = word;
				}
				else current += " " + word;
			}
			result += current + "\n";
		}
		return result.Substring(0, result.Length - 1);
	}
}
