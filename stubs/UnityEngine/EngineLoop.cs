// Stand-in for Unity's player loop, one simulated frame at a time, for the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	internal static class EngineLoop
	{
		internal static int generation, frame;
		internal static bool inFrame;
		internal static readonly List<GameObject> Roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly LoopScheduler scheduler = new LoopScheduler();

		// Runs the action on the loop, as on the engine's main thread: what it attaches with ContinueWith runs between frames.
		internal static void Execute(Action action)
		{
			var task = new Task(action);
			task.RunSynchronously(scheduler);
			if (task.IsFaulted) ExceptionDispatchInfo.Throw(task.Exception.InnerException);
		}

		// Order: the continuations queued before this frame, Start of behaviours not yet started, Update, coroutines started
		// before this frame, then those waiting for its end.
		internal static void RunFrame()
		{
			Execute(Frame);
		}

		static void Frame()
		{
			scheduler.RunQueued();
			frame++;
			Time.time += Time.deltaTime;
			inFrame = true;
			Coroutine[] waiting = coroutines.ToArray();
			for (List<MonoBehaviour> s; (s = behaviours.FindAll(NeedsStart)).Count > 0;)
				foreach (MonoBehaviour b in s)
					if (NeedsStart(b))
					{
						b.started = true;
						Call(b, "Start");
					}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) Call(b, "Update");
			foreach (Coroutine c in waiting)
				if (!c.done && c.Ready(false)) c.Step();
			inFrame = false;
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready(true)) c.Step();
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Reset()
		{
			generation++;
			frame = 0;
			Roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			scheduler.Clear();
			Resources.Clear();
			Time.time = 0f;
			Input.touches = new Touch[0];
			Screen.width = 720;
			Screen.height = 1280;
			PlayerPrefs.Reload();
		}

		static bool Live(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

		static bool NeedsStart(MonoBehaviour b) { return b.awoken && !b.started && Live(b); }

		// Awake when first active in the hierarchy; leaving it stops the coroutines.
		internal static void Changed(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (!wasActive && now) AwakeAll(go);
			else if (wasActive && !now)
				foreach (Coroutine c in coroutines)
					if (!c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		static void AwakeAll(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken) Awake(b);
			foreach (Transform t in go.transform.children.ToArray()) AwakeAll(t.gameObject);
		}

		internal static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
		}

		static void Call(MonoBehaviour b, string name)
		{
			try
			{
				Find(b.GetType(), name)?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		// The most derived parameterless instance method of that name, at any access level.
		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			return methods[(type, name)] = m;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine, name);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && (name == null || c.name == name)) c.done = true;
		}
	}

	// The tasks that ContinueWith queues on the loop; each frame runs those queued before it.
	sealed class LoopScheduler : TaskScheduler
	{
		readonly List<Task> queue = new List<Task>();

		protected override void QueueTask(Task task) { lock (queue) queue.Add(task); }

		protected override bool TryExecuteTaskInline(Task task, bool wasQueued) { return TryExecuteTask(task); }

		protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToArray(); }

		internal void Clear() { lock (queue) queue.Clear(); }

		internal void RunQueued()
		{
			Task[] ready;
			lock (queue)
			{
				ready = queue.ToArray();
				queue.Clear();
			}
			foreach (Task t in ready) TryExecuteTask(t);
		}
	}
}
