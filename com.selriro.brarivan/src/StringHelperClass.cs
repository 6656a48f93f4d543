using System.Text;

/// <summary>
/// Java-to-C# converter helper: String.getBytes() and new String(byte[], offset, length), in UTF-8.
/// </summary>
public static class StringHelperClass
{
	public static sbyte[] GetBytes(string s)
	{
		return (sbyte[])(object)Encoding.UTF8.GetBytes(s);
	}

	public static string NewString(sbyte[] bytes, int index, int count)
	{
		return Encoding.UTF8.GetString((byte[])(object)bytes, index, count);
	}
}
