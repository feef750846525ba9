// Stand-in for Unity's MonoBehaviour: a scripted behaviour that runs coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// The IEnumerator method is looked up by name, private ones and base classes' too.
		public Coroutine StartCoroutine(string methodName)
		{
			var m = EngineLoop.Find(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return EngineLoop.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.Start(this, routine, null); }

		public void StopCoroutine(string methodName) { EngineLoop.Stop(this, methodName); }

		public void StopAllCoroutines() { EngineLoop.Stop(this, null); }
	}
}
