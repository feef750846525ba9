// Stand-in for the LeanCloud SDK's AVClient; here it holds the in-process table store behind AVObject and AVQuery.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace AVOSCloud
{
	public static class AVClient
	{
		private const string ID_KEY = "objectId";

		private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
		{
			WriteIndented = true,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		private static Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();
		private static bool loaded;
		private static string storeFile;

		// null keeps the tables in memory only; a file is read at first use and rewritten on every save.
		// Naming another file empties the tables so that they are read from it.
		public static string StoreFile
		{
			get { return storeFile; }
			set { if (storeFile != value) { storeFile = value; Clear(); } }
		}

		public static void Reset()
		{
			Clear();
		}

		private static void Clear()
		{
			tables = new Dictionary<string, List<Dictionary<string, object>>>();
			loaded = false;
		}

		internal static List<AVObject> Find(string className, List<KeyValuePair<string, object>> filters, string orderKey)
		{
			IEnumerable<Dictionary<string, object>> rows = Table(className)
				.Where(row => filters.All(f => { object v; return row.TryGetValue(f.Key, out v) && ValueEquals(v, f.Value); }));
			if (orderKey != null)
			{
				rows = rows.OrderBy(row => { object v; row.TryGetValue(orderKey, out v); return v; }, Comparer<object>.Create(CompareValues));
			}
			List<AVObject> result = new List<AVObject>();
			foreach (Dictionary<string, object> row in rows)
			{
				AVObject o = new AVObject(className);
				foreach (KeyValuePair<string, object> kv in row)
				{
					if (kv.Key == ID_KEY) o.ObjectId = (string)kv.Value;
					else o.data[kv.Key] = kv.Value;
				}
				result.Add(o);
			}
			return result;
		}

		// Updates the row with that id (the given fields replace theirs) or inserts a new row; returns its id.
		internal static string Save(string className, string objectId, Dictionary<string, object> fields)
		{
			List<Dictionary<string, object>> table = Table(className);
			Dictionary<string, object> row = objectId == null ? null : table.FirstOrDefault(r => Equals(r[ID_KEY], objectId));
			if (row == null)
			{
				row = new Dictionary<string, object>();
				row[ID_KEY] = objectId ?? Guid.NewGuid().ToString("N").Substring(0, 24);
				table.Add(row);
			}
			foreach (KeyValuePair<string, object> kv in fields) row[kv.Key] = kv.Value;
			if (storeFile != null)
			{
				File.WriteAllText(storeFile, JsonSerializer.Serialize(tables, jsonOptions));
			}
			return (string)row[ID_KEY];
		}

		private static List<Dictionary<string, object>> Table(string className)
		{
			// A file that can't be read fails every query and save, and is never overwritten.
			if (!loaded)
			{
				if (storeFile != null && File.Exists(storeFile)) Load(storeFile);
				loaded = true;
			}
			List<Dictionary<string, object>> table;
			if (!tables.TryGetValue(className, out table))
			{
				table = new List<Dictionary<string, object>>();
				tables[className] = table;
			}
			return table;
		}

		private static void Load(string path)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
			{
				foreach (JsonProperty cls in doc.RootElement.EnumerateObject())
				{
					List<Dictionary<string, object>> table = new List<Dictionary<string, object>>();
					foreach (JsonElement r in cls.Value.EnumerateArray())
					{
						Dictionary<string, object> row = (Dictionary<string, object>)FromJson(r);
						if (!row.ContainsKey(ID_KEY) || !(row[ID_KEY] is string)) row[ID_KEY] = Guid.NewGuid().ToString("N").Substring(0, 24);
						table.Add(row);
					}
					tables[cls.Name] = table;
				}
			}
		}

		// Whole numbers load as long, others as double.
		private static object FromJson(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Number:
					long l;
					return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.Array: return e.EnumerateArray().Select(FromJson).ToList();
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value));
				default: return null;
			}
		}

		private static bool IsNumber(object o)
		{
			return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong
				|| o is float || o is double || o is decimal;
		}

		private static bool IsIntegral(object o)
		{
			return IsNumber(o) && !(o is float || o is double || o is decimal);
		}

		private static bool ValueEquals(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b)) return CompareNumbers(a, b) == 0;
			return Equals(a, b);
		}

		private static int CompareNumbers(object a, object b)
		{
			if (IsIntegral(a) && IsIntegral(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
			return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
		}

		// Missing values first, then numbers by value, strings ordinal; other kinds grouped by type name.
		private static int CompareValues(object a, object b)
		{
			if (a == null || b == null) return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			if (IsNumber(a) && IsNumber(b)) return CompareNumbers(a, b);
			if (a is string && b is string) return string.CompareOrdinal((string)a, (string)b);
			if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
			return string.CompareOrdinal(a.GetType().Name, b.GetType().Name);
		}
	}
}
