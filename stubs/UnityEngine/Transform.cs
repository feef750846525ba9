// Stand-in for Unity's Transform: the parent and children of a GameObject, its local position and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				Attach(value);
				EngineLoop.Changed(gameObject, was);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A transform with no parent is a root of the scene.
		internal void Attach(Transform p)
		{
			if (ReferenceEquals(p, mParent)) return;
			if (mParent != null) mParent.children.Remove(this);
			else EngineLoop.Roots.Remove(gameObject);
			mParent = p;
			if (p != null) p.children.Add(this);
			else EngineLoop.Roots.Add(gameObject);
		}
	}
}
