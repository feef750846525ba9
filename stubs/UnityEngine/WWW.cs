// Stand-in for Unity's WWW: file:// URLs and plain paths are read from disk at once; any other scheme fails.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string url;
		AssetBundle bundle;

		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url.Contains("://") ? null : url;
			if (path == null) error = "Cannot connect to destination host";
			else if (!File.Exists(path)) error = "Couldn't open file " + path;
			else bytes = File.ReadAllBytes(path);
		}

		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public byte[] bytes { get; }
		public string error { get; }

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && (bundle = AssetBundle.LoadFromMemory(bytes)) == null)
					Debug.LogError("The AssetBundle '" + url + "' can't be loaded.");
				return bundle;
			}
		}

		public void Dispose() { }
	}
}
