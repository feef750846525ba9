// Stand-in for the Android Native plugin's SA.Common.Pattern.Singleton: a lazily created behaviour.
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		// A new GameObject named after T is made when there is none or the old one was destroyed.
		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return _instance;
			}
		}
	}
}
