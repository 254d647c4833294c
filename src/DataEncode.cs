/*
 * Converts text to and from Base64 through a caller-chosen text encoding; each direction returns
 * its input unchanged if the step inside its try block throws.
 */
using System;

public class DataEncode
{
	public DataEncode()
	{

	}

	public static string EncodeBase64(System.Text.Encoding encode, string source)
	{
		String result = string.Empty;
		byte[] bytes = encode.GetBytes(source);
		try
		{
			result = Convert.ToBase64String(bytes);
		}
		catch
		{
			result = source;
		}
		return result;
	}



	public static string DecodeBase64(System.Text.Encoding encode, string result)
	{
		String decode = string.Empty;
		// Malformed Base64 throws here, outside the try, so it reaches the caller; only the
		// bytes-to-text step falls back to returning the input.
		byte[] bytes = Convert.FromBase64String(result);
		try
		{
			decode = encode.GetString(bytes);
		}
		catch
		{
			decode = result;
		}
		return decode;
	}

	private static void testMain()
	{
		string hello0 = EncodeBase64(System.Text.Encoding.UTF8, "abc");
		string hello1 = DecodeBase64(System.Text.Encoding.UTF8, hello0);
		Console.WriteLine(hello0);
		Console.WriteLine(hello1);
		Console.ReadLine();
	}

}
