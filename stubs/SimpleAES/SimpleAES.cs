// Stands in for SimpleAES, the string cipher KeyConstants.cs hides its service keys with.
// It decodes nothing and holds no key: every string comes back empty.
public class SimpleAES
{
	public string DecryptString(string encrypted)
	{
		return string.Empty;
	}
}
