// Stand-in for Unity's PlayerPrefs: kept in a JSON file in persistentDataPath, written on every change; safe from any thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Data
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static readonly object gate = new object();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static Data data;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		// Forgets what was read, so the next call reads the file again (after the save folder changed, say).
		public static void Reload() { lock (gate) data = null; }

		static Data Load()
		{
			return data ?? (data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(FilePath), options) : new Data());
		}

		static T Get<T>(Func<Data, Dictionary<string, T>> pick, string key, T defaultValue)
		{
			lock (gate) return pick(Load()).TryGetValue(key, out T v) ? v : defaultValue;
		}

		// A key holds one value of one type, as in Unity.
		static void Set<T>(Func<Data, Dictionary<string, T>> pick, string key, T value)
		{
			lock (gate)
			{
				Data d = Load();
				d.ints.Remove(key);
				d.floats.Remove(key);
				d.strings.Remove(key);
				pick(d)[key] = value;
				Save();
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(data, options));
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(d => d.ints, key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(d => d.floats, key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(d => d.strings, key, defaultValue); }
		public static void SetInt(string key, int value) { Set(d => d.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(d => d.floats, key, value); }
		public static void SetString(string key, string value) { Set(d => d.strings, key, value); }

		public static void DeleteAll()
		{
			lock (gate)
			{
				data = new Data();
				Save();
			}
		}
	}
}
