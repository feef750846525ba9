// Stand-in for the Unity Ads SDK's Advertisement: no ad is ready unless a test sets test_ready.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool test_ready;

		public static bool IsReady(string placementId)
		{
			return test_ready;
		}

		// Showing uses up the readiness; an ad that is not ready fails, as the SDK reports.
		public static void Show(string placementId, ShowOptions options)
		{
			bool ready = test_ready;
			test_ready = false;
			if (ready) Console.WriteLine("[ad] " + placementId);
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
			}
		}

		public static void Reset()
		{
			test_ready = false;
		}
	}
}
