// Stand-in for NGUI's UIInput: a text field; typing sets value.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	private string mValue = "";

	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public bool selectAllTextOnFocus = true;

	// As in NGUI, onChange fires only when the value really changes.
	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (value == mValue) return;
			mValue = value;
			if (label != null) label.text = value;
			EventDelegate.Execute(onChange);
		}
	}
}
