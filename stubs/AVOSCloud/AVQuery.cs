// Stand-in for the LeanCloud SDK's AVQuery: equality filters and one ascending order over the in-process store.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AVOSCloud
{
	public class AVQuery<T> where T : AVObject
	{
		private string mClassName;
		private List<KeyValuePair<string, object>> mFilters = new List<KeyValuePair<string, object>>();
		private string mOrderKey;

		public AVQuery(string className)
		{
			mClassName = className;
		}

		// Like the SDK, each step returns a new query and leaves this one unchanged.
		public AVQuery<T> WhereEqualTo(string key, object value)
		{
			AVQuery<T> q = Copy();
			q.mFilters.Add(new KeyValuePair<string, object>(key, value));
			return q;
		}

		public AVQuery<T> OrderBy(string key)
		{
			AVQuery<T> q = Copy();
			q.mOrderKey = key;
			return q;
		}

		// Answered at once: what the caller attaches runs on the player loop, between frames.
		// A store that can't be read is a server error: the task faults, as the SDK's does.
		public Task<IEnumerable<T>> FindAsync()
		{
			List<T> found = new List<T>();
			try
			{
				foreach (AVObject o in AVClient.Find(mClassName, mFilters, mOrderKey)) found.Add((T)o);
			}
			catch (Exception e)
			{
				return Task.FromException<IEnumerable<T>>(e);
			}
			return Task.FromResult((IEnumerable<T>)found);
		}

		private AVQuery<T> Copy()
		{
			AVQuery<T> q = new AVQuery<T>(mClassName);
			q.mFilters.AddRange(mFilters);
			q.mOrderKey = mOrderKey;
			return q;
		}
	}
}
