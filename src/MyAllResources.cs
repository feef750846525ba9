/*
 * A lazily built singleton that indexes prefabs from three Resources folders by the ItemType
 * derived from each object's name, so UI code can fetch a template Transform by type. All loading
 * happens once, in the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyAllResources {
	private static MyAllResources instance_ = null;
	public static MyAllResources instance {
		get {
			if (instance_ == null) {
				instance_ = new MyAllResources ();
			}
			return instance_;
		}
	}

	private MyAllResources() {
		instance_ = this;
		resources_dirs.Add ("_UIs_");
		resources_dirs.Add ("_Others_");
		resources_dirs.Add ("_Sound_");
		LoadResources ();
	}

	/// <summary>
	/// Returns null for a type that no loaded prefab maps to.
	/// </summary>
	public Transform GetTransform(ItemType type) {
		if (items.ContainsKey (type)) {
			return items[type];
		}
		return null;
	}
	






	private List<string> resources_dirs = new List<string>();

	private Dictionary<ItemType, Transform> items = new Dictionary<ItemType, Transform>();

	/// <summary>
	/// Keeps only GameObjects whose name maps to a type other than EMPTY. When two objects map to
	/// the same type, the first one loaded stays and later ones are only logged.
	/// </summary>
	private void LoadResources() {
		Object[] all_things = null;

		GameObject temp_go = null;
		for (int i = 0; i < resources_dirs.Count; ++i){
			all_things = Resources.LoadAll(resources_dirs[i]);
			if (all_things != null) {
				for (int j = 0; j < all_things.Length; ++j) {
					temp_go = all_things[j] as GameObject;
					if (temp_go != null) {
						ItemType item_type_ = MyParseType.GetType(temp_go.name);
						if (item_type_ != ItemType.EMPTY) {
							if (items.ContainsKey(item_type_)) {
								Debug.Log(item_type_ + " is already in dictionary");
							} else {
								items.Add(item_type_, temp_go.transform);
							}
						} else {
							Debug.Log(temp_go.name + " has no item type");
						}
					} else {
						Debug.Log((all_things[j] != null ? all_things[j].name : string.Empty) + " is null");
					}
				}
			}else {
				Debug.Log(resources_dirs[i] + " Load Error!");
			}
		}
	}
}
