public static class Util
{
	/// <summary>
	/// s with the character at index replaced by c.
	/// </summary>
	public static string ReplaceAt(string s, int index, char c)
	{
		char[] chars = s.ToCharArray();
		chars[index] = c;
		return new string(chars);
	}
}
