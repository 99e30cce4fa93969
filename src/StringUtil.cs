/// <summary>
/// Joins its arguments in order; null elements count as empty.
/// </summary>
public class StringUtil
{
	public static string MakeFullString(params string[] strings)
	{
		return string.Concat(strings);
	}
}
