// Stand-in for Unity's Object: names, Instantiate, and a destroyed object that compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		// Objects made before the last EngineLoop.Reset count as destroyed.
		internal int generation = EngineLoop.generation;

		public virtual string name { get; set; }

		static bool Dead(Object o) { return o is null || o.generation != EngineLoop.generation; }

		/// <summary>
		/// Objects count as destroyed here only once made before the last reset.
		/// </summary>
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Instantiate<Object>(original); }

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				// A shallow copy: arrays and lists stay shared with the original, where Unity's
				// copy duplicates serialized ones.
				T copy = (T)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(go, null, map);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			EngineLoop.Changed(root, false);
			return (T)map[original];
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var n = new GameObject(g.name);
			n.activeSelf = g.activeSelf;
			if (parent != null) n.transform.Attach(parent);
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localScale = g.transform.localScale;
			map[g] = n;
			map[g.transform] = n.transform;
			foreach (Component c in g.components)
				if (!(c is Transform)) map[c] = n.Add((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in g.transform.children) Copy(child.gameObject, n.transform, map);
			return n;
		}

		// Fields of the engine's own base classes are left to the engine, but for enabled.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Copies every declared field, private unserialized ones too, where Unity copies only
			// serialized fields.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a && a.Rank == 1)
			{
				var r = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) r.Add(Remap(e, map));
				return r;
			}
			return v;
		}
	}
}
