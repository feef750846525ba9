// Stand-in for the Android Native plugin's AndroidMessage: a native message dialog, printed.
using System;

public class AndroidMessage
{
	private AndroidMessage() { }

	public static AndroidMessage Create(string title, string message)
	{
		Console.WriteLine("[dialog] " + title + ": " + message);
		return new AndroidMessage();
	}
}
