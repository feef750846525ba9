/*
 * Holds a dictionary from strings to string arrays; GetDic returns the live instance, so edits
 * made by callers change it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyLanguageContent {
	public MyLanguageContent() {}

	private Dictionary<string, string[]> dic = new Dictionary<string, string[]> ();

	public Dictionary<string, string[]> GetDic() {
		return dic;
	}
}
