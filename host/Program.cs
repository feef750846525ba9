// The start: builds the scene, then runs typed commands from standard input (see README).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using AVOSCloud;
using UnityEngine;

public static class Program
{
	// A path reaches any field, as the scene names its objects; a tap or a typed value reaches public members only.
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	const BindingFlags Public = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;

	static void Main(string[] args)
	{
		string save = "save";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--cloud") AVClient.StoreFile = Path.GetFullPath(args[++i]);
			else save = args[i];
		}
		Application.persistentDataPath = Path.GetFullPath(save);
		Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Run(line.Trim());
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	// On the loop, as the engine's main thread: what a handler attaches with ContinueWith runs between frames.
	public static void Run(string line)
	{
		EngineLoop.Execute(() => Command(line));
	}

	static void Command(string line)
	{
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string rest = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "screen":
				PrintScreen();
				break;
			case "wait":
				Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60));
				PrintScreen();
				break;
			case "drag":
				float dy = float.Parse(rest, CultureInfo.InvariantCulture);
				var at = new Vector2(Screen.width / 2f, Screen.height / 2f);
				for (int i = 0; i <= 10; i++)
				{
					Input.touches = new[] { new Touch { position = at + new Vector2(0f, dy * i / 10f) } };
					Frames(1);
				}
				Input.touches = new Touch[0];
				Frames(1);
				break;
			case "scroll":
				string[] s = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				var panel = (UIPanel)Resolve(s[0]);
				float d = float.Parse(s[1], CultureInfo.InvariantCulture);
				panel.transform.localPosition.y += d;
				panel.clipOffset.y -= d;
				break;
			case "set":
				string[] p = rest.Split(' ', 2);
				int dot = p[0].LastIndexOf('.');
				object target = Resolve(p[0].Substring(0, dot));
				MemberInfo m = Member(target.GetType(), p[0].Substring(dot + 1), Public);
				if (m is FieldInfo f) f.SetValue(target, Convert(p.Length > 1 ? p[1] : "", f.FieldType));
				else ((PropertyInfo)m).SetValue(target, Convert(p.Length > 1 ? p[1] : "", ((PropertyInfo)m).PropertyType));
				break;
			default:
				Call(w[0], rest);
				break;
		}
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) EngineLoop.RunFrame();
	}

	// As a tap on a button, a public handler of the game's: args are converted to the parameter types (a component's is
	// a scene path), missing optional ones take their defaults.
	static void Call(string path, string rest)
	{
		int dot = path.LastIndexOf('.');
		object target = Resolve(path.Substring(0, dot));
		string name = path.Substring(dot + 1);
		for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo mi in t.GetMethods(Public).Where(x => x.Name == name))
			{
				ParameterInfo[] ps = mi.GetParameters();
				string[] given = Words(rest, ps.Length);
				if (given.Length > ps.Length || ps.Skip(given.Length).Any(x => !x.IsOptional)) continue;
				mi.Invoke(target, ps.Select((x, i) => i < given.Length ? Convert(given[i], x.ParameterType) : x.DefaultValue).ToArray());
				return;
			}
		throw new MissingMethodException(target.GetType().Name + " has no method " + name + " for these arguments");
	}

	// Class.field[.member][[i]]...: from the scene object of that class along fields and properties.
	static object Resolve(string path)
	{
		string[] parts = path.Split('.');
		Type type = Scene.Game.GetType(parts[0]);
		object o = type == null ? null : EngineLoop.Roots.FirstOrDefault(g => g.name == parts[0])?.GetComponent(type);
		if (o == null) throw new ArgumentException("no " + parts[0] + " in the scene");
		foreach (string part in parts.Skip(1))
		{
			int b = part.IndexOf('[');
			MemberInfo m = Member(o.GetType(), b < 0 ? part : part.Substring(0, b), Any);
			o = m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);
			if (b >= 0) o = ((IList)o)[int.Parse(part.Substring(b + 1, part.Length - b - 2))];
			if (o == null) throw new NullReferenceException(part + " is null in " + path);
		}
		return o;
	}

	static MemberInfo Member(Type type, string name, BindingFlags flags)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			MemberInfo m = (MemberInfo)t.GetField(name, flags) ?? t.GetProperty(name, flags);
			if (m != null) return m;
		}
		throw new MissingMemberException(type.Name + " has no " + name);
	}

	// Words split at spaces, a word in double quotes may hold them; the last of n takes the rest of the line.
	static string[] Words(string rest, int n)
	{
		var words = new System.Collections.Generic.List<string>();
		for (rest = rest.Trim(); rest.Length > 0; rest = rest.Trim())
		{
			int end = rest[0] == '"' ? rest.IndexOf('"', 1) : words.Count == n - 1 ? -1 : rest.IndexOf(' ');
			if (end < 0) end = rest.Length;
			words.Add(rest[0] == '"' ? rest.Substring(1, end - 1) : rest.Substring(0, end));
			rest = rest.Substring(Math.Min(end + 1, rest.Length));
		}
		return words.ToArray();
	}

	static object Convert(string s, Type t)
	{
		if (t == typeof(string)) return s;
		if (typeof(Component).IsAssignableFrom(t)) return Resolve(s);
		return t.IsEnum ? Enum.Parse(t, s) : System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	// Every visible label, sprite and texture of the objects active in the hierarchy and each shown screen or panel, then "--".
	static void PrintScreen()
	{
		foreach (GameObject g in EngineLoop.Roots.ToArray()) Print(g, g.name);
		Console.WriteLine("--");
	}

	static void Print(GameObject g, string path)
	{
		if (!g.activeInHierarchy) return;
		if (g.name == "Container" || g.name.EndsWith("_trans")) Console.WriteLine("panel " + path);
		foreach (Component c in g.components)
		{
			if (c is UILabel l && !string.IsNullOrEmpty(l.text) && l.alpha > 0f) Console.WriteLine("label " + path + ": " + l.text);
			if (c is UISprite s && !string.IsNullOrEmpty(s.spriteName)) Console.WriteLine("sprite " + path + ": " + s.spriteName);
			if (c is UITexture x && x.mainTexture != null) Console.WriteLine("texture " + path + ": " + x.mainTexture.name);
		}
		for (int i = 0; i < g.transform.childCount; i++)
		{
			GameObject child = g.transform.GetChild(i).gameObject;
			Print(child, path + "/" + child.name);
		}
	}
}
