/// <summary>
/// Plain float width and height; nothing checks the values, so negatives pass.
/// </summary>
public struct Size
{
	public float Width;
	public float Height;

	public Size(float width, float height)
	{
		Width = width;
		Height = height;
	}
}
