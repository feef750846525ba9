// Stand-in for Unity's Resources: assets under Assets/Resources in the stand-in formats, and objects that the host registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] extensions = { ".asset", ".mat", ".png", ".jpg", ".txt" };
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

		static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

		// Path without extension under Resources, e.g. "_UIs_/_MyDialogItemUI".
		public static void Register(string path, Object obj) { registered[path] = obj; }

		internal static void Clear()
		{
			registered.Clear();
			cache.Clear();
		}

		public static Object Load(string path)
		{
			if (registered.TryGetValue(path, out Object o)) return o;
			string file = extensions.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
			return file == null ? null : LoadFile(file);
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		// Everything in the folder and its subfolders; an empty array when there is none.
		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, path);
			IEnumerable<Object> files = !Directory.Exists(dir) ? Enumerable.Empty<Object>() :
				Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => extensions.Contains(Path.GetExtension(f)))
					.OrderBy(f => f, StringComparer.Ordinal).Select(LoadFile);
			return files.Concat(registered.Where(kv => kv.Key.StartsWith(path + "/")).Select(kv => kv.Value)).ToArray();
		}

		public static void UnloadUnusedAssets() { }

		static Object LoadFile(string file)
		{
			if (!cache.TryGetValue(file, out Object o)) cache[file] = o = Make(file, null);
			return o;
		}

		// From a file, or from an asset bundle's entry when one is given.
		internal static Object Make(string file, JsonElement? entry)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".asset":
					using (JsonDocument doc = JsonDocument.Parse(entry?.GetRawText() ?? File.ReadAllText(file))) return FromJson(doc.RootElement, name);
				case ".txt": return new TextAsset { name = name, text = entry?.GetString() ?? File.ReadAllText(file) };
				case ".mat": return new Material { name = name };
				default: return new Texture { name = name };
			}
		}

		// {"type": "ClassName", "field": value, ...} sets the public fields of a new ScriptableObject of that class.
		static Object FromJson(JsonElement e, string name)
		{
			string typeName = e.GetProperty("type").GetString();
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
			if (type == null)
			{
				Debug.LogError("No ScriptableObject class " + typeName + " for " + name);
				return null;
			}
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			so.name = name;
			foreach (JsonProperty p in e.EnumerateObject())
			{
				var f = type.GetField(p.Name);
				if (f != null && !f.IsStatic) f.SetValue(so, p.Value.Deserialize(f.FieldType, options));
			}
			return so;
		}
	}
}
