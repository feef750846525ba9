// Stand-in for the LeanCloud SDK's AVObject: one row of a class (table), saved to the in-process store of AVClient.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace AVOSCloud
{
	public class AVObject
	{
		internal Dictionary<string, object> data = new Dictionary<string, object>();

		public AVObject(string className)
		{
			ClassName = className;
		}

		public string ClassName { get; private set; }

		public string ObjectId { get; internal set; }

		public object this[string key]
		{
			get
			{
				object v;
				return data.TryGetValue(key, out v) ? v : null;
			}
			set { data[key] = value; }
		}

		// Numbers convert between types (a stored long reads as int); a missing key gives default(T).
		public T Get<T>(string key)
		{
			object v = this[key];
			if (v == null) return default(T);
			if (v is T) return (T)v;
			Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			return (T)Convert.ChangeType(v, target, CultureInfo.InvariantCulture);
		}

		// The row is written at once: what the caller attaches runs on the player loop, between frames.
		// A store that can't be read or written faults the task.
		public Task SaveAsync()
		{
			try
			{
				ObjectId = AVClient.Save(ClassName, ObjectId, data);
			}
			catch (Exception e)
			{
				return Task.FromException(e);
			}
			return Task.CompletedTask;
		}
	}
}
