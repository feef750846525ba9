// Stand-in for Unity's GameObject: a named, activatable holder of components in the transform tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)Add(new Transform());
			EngineLoop.Roots.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			// Only Awake runs on activation here; Unity would also call OnEnable, and OnDisable on
			// deactivation.
			EngineLoop.Changed(this, was);
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) EngineLoop.behaviours.Add(b);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = Add((Component)Activator.CreateInstance(type, true));
			// Unity would call OnEnable after Awake as well; this calls Awake alone.
			if (c is MonoBehaviour b && activeInHierarchy) EngineLoop.Awake(b);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
	}
}
