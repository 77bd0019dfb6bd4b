/// <summary>
/// Plain pair of integer bounds; nothing here checks that min ≤ max.
/// </summary>
public class NumberRange
{
	public int min;
	public int max;
}
