// Stand-in for Unity's Application: data paths next to the binary, a settable save folder, and OpenURL printed.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string mPersistent = Path.Combine(Directory.GetCurrentDirectory(), "save");

		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		// Changing it makes PlayerPrefs read their file from the new folder.
		public static string persistentDataPath
		{
			get { return mPersistent; }
			set { mPersistent = value; PlayerPrefs.Reload(); }
		}

		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
