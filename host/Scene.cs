// The scene and the prefabs, built as the Unity editor's scene file and Resources folders would hold them.
using System;
using System.Linq;
using System.Reflection;
using AVOSCloud;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Scene
{
	internal static readonly Assembly Game = Assembly.Load("Game");

	// MyAppManager first, so that its Start runs first.
	static readonly string[] roots =
	{
		"MyAppManager", "MyLoadingUI", "MyFirstUI", "MyAd", "MyLeanCloud", "MyDebugSettings", "MyMusic", "MyPushNotification",
		"MyDialogControl", "MyDialogControlBottomUI", "MyJinDuUI", "MyRateUI", "MyStoryCategoryUI", "MyStorySelectUI",
		"MyStoryPartControlUI", "MyLittleStoriesControlUI", "MYReadShortStoryUI", "MyShortStorySelectUI", "MyGuessThePicsUI",
		"MyGuessThePics_RealNamesUI", "MyGuessThePic_PickableUI", "YouXi_Zhongxin", "MYIAPUI", "MyTermAndHelpUI",
		"MyWriteStoryUI", "MyShowMusicUI",
	};

	public static void Build()
	{
		EngineLoop.Reset();
		// A new scene is a new start of the app: the game's lazy singletons go with the old one.
		foreach (Type t in Game.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
		AVClient.Reset();
		Advertisement.Reset();
		foreach (string member in Enum.GetNames(Game.GetType("ItemType")).Where(n => n != "EMPTY")) MakePrefab(member);
		GameObject[] scene = roots.Select(n =>
		{
			var go = new GameObject(n);
			go.SetActive(false);
			Wire(go.AddComponent(Game.GetType(n)));
			return go;
		}).ToArray();
		foreach (GameObject go in scene) go.SetActive(true);
		// The writer's text field and the short-story reader's text list show their text in content_label, as in the
		// screens' prefabs; the store page's id is a placeholder.
		MyWriteStoryUI.instance.content_input.label = MyWriteStoryUI.instance.content_label;
		MYReadShortStoryUI.instance.text_list.textLabel = MYReadShortStoryUI.instance.content_label;
		MyDebugSettings.instance.app_id = "docs.example.app";
	}

	// Outside the scene and inactive: the pool clones them.
	static void MakePrefab(string member)
	{
		var go = new GameObject(member);
		go.SetActive(false);
		EngineLoop.Roots.Remove(go);
		Type type = Game.GetType(member.StartsWith("_") ? member.Substring(1) : member);
		string folder = "_Sound_";
		if (type == null) go.AddComponent<AudioSource>().clip = new AudioClip { name = member };
		else
		{
			go.AddComponent<UIWidget>();
			Wire(go.AddComponent(type));
			folder = member.EndsWith("Object") ? "_Others_" : "_UIs_";
		}
		UnityEngine.Resources.Register(folder + "/" + member, go);
	}

	// Fills the null public component fields with new children; under Container when there is one.
	static void Wire(Component c)
	{
		FieldInfo[] fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
			.Where(f => typeof(Component).IsAssignableFrom(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType)).ToArray();
		FieldInfo container = fields.FirstOrDefault(f => f.Name == "Container" && f.FieldType == typeof(Transform));
		Transform parent = c.transform;
		if (container != null)
		{
			Fill(c, container, parent);
			parent = (Transform)container.GetValue(c);
		}
		foreach (FieldInfo f in fields)
			if (f != container) Fill(c, f, parent);
	}

	static void Fill(Component c, FieldInfo f, Transform parent)
	{
		if (f.GetValue(c) != null) return;
		if (f.FieldType.IsArray)
		{
			Type element = f.FieldType.GetElementType();
			Array a = Array.CreateInstance(element, 3);
			for (int i = 0; i < 3; i++) a.SetValue(Child(f.Name + i, element, parent), i);
			f.SetValue(c, a);
		}
		else if (f.FieldType == typeof(Transform)) f.SetValue(c, Child(f.Name, f.FieldType, parent));
		else f.SetValue(c, c.gameObject.GetComponent(f.FieldType) ?? OnCard(c, f) ?? Child(f.Name, f.FieldType, parent));
	}

	// A card's panel is on the card's own object: main_info_panel on main_info_ui's.
	static Component OnCard(Component c, FieldInfo f)
	{
		FieldInfo card = f.Name.Contains("_panel") ? c.GetType().GetField(f.Name.Replace("_panel", "_ui")) : null;
		return card?.GetValue(c) is Component owner ? owner.gameObject.AddComponent(f.FieldType) : null;
	}

	// Screens and panels that the code opens start hidden.
	static Component Child(string name, Type type, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		if (type == typeof(Transform))
		{
			go.SetActive(!(name == "Container" || name.EndsWith("_trans") || name.EndsWith("_ui")));
			return go.transform;
		}
		Component c = go.AddComponent(type);
		if (c is MonoBehaviour) Wire(c);
		return c;
	}
}
