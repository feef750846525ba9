// Stand-in for the Android Native plugin's AndroidNative utility: opening the store page, printed.
using System;

public static class AndroidNative
{
	public static void OpenAppInStore(string appId)
	{
		Console.WriteLine("[store] " + appId);
	}
}
