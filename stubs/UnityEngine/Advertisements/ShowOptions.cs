// Stand-in for the Unity Ads SDK's ShowOptions.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
