using System.Text;

/// <summary>
/// The native bridge delivers reply text as UTF-8. When it reaches C# as a string whose chars are
/// the UTF-8 bytes (every char below 256, forming valid UTF-8), UTF8ToUnicode decodes those bytes.
/// A string that is already proper text (a char above 255, or bytes that are not valid UTF-8) comes
/// back unchanged; plain ASCII is the same either way.
/// </summary>
public static class IxdalorDispatcher
{
	public static string UTF8ToUnicode(string utf8string)
	{
		foreach (char c in utf8string)
		{
			if (c > 0xFF)
				return utf8string;
		}
		try
		{
			return new UTF8Encoding(false, true).GetString(Encoding.Latin1.GetBytes(utf8string));
		}
		catch (DecoderFallbackException)
		{
			return utf8string;
		}
	}
}
