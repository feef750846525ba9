// Stand-in for Unity's Coroutine and the yield instructions that a coroutine can wait on.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string name;
		internal bool done;
		readonly IEnumerator routine;
		object wait;
		float until;
		int endFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			this.routine = routine;
			this.name = name;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame && EngineLoop.frame >= endFrame;
			if (endOfFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is WWW w) return w.isDone;
			if (wait is Coroutine c) return c.done;
			return true;
		}

		// Runs to the next yield; an exception ends this coroutine alone.
		internal void Step()
		{
			try
			{
				if (!routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
				done = true;
				return;
			}
			wait = routine.Current;
			if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
			// Seconds count on Time.time, which this loop moves a fixed 1/60 s each frame, unlike
			// Unity's real frame time.
			if (wait is WaitForSeconds s) until = Time.time + s.seconds;
			endFrame = EngineLoop.inFrame ? EngineLoop.frame : EngineLoop.frame + 1;
		}
	}
}
