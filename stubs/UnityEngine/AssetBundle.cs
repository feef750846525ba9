// Stand-in for Unity's AssetBundle: one JSON object from asset path (assets/folder/name.ext, lower case) to the asset.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		Dictionary<string, JsonElement> entries;
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// null when the bytes are not such an object of asset paths.
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			try
			{
				var d = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(binary);
				if (d == null || !d.Keys.All(k => k.StartsWith("assets/", System.StringComparison.OrdinalIgnoreCase))) return null;
				return new AssetBundle { entries = d.ToDictionary(kv => kv.Key.ToLowerInvariant(), kv => kv.Value) };
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		public string[] GetAllAssetNames() { return entries.Keys.ToArray(); }

		// Drops the bundle's entries; true also drops the assets loaded from it.
		public void Unload(bool unloadAllLoadedObjects)
		{
			entries.Clear();
			if (unloadAllLoadedObjects) loaded.Clear();
		}

		// By full path or by file name without extension, in any case; the same object each time.
		public Object LoadAsset(string name)
		{
			string n = name.ToLowerInvariant();
			string key = entries.ContainsKey(n) ? n : entries.Keys.FirstOrDefault(k => Path.GetFileNameWithoutExtension(k) == n);
			if (key == null) return null;
			if (!loaded.TryGetValue(key, out Object o)) loaded[key] = o = Resources.Make(key, entries[key]);
			return o;
		}
	}
}
