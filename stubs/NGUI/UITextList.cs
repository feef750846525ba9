// Stand-in for NGUI's UITextList: a scrollable list of text paragraphs.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	private List<string> mLines = new List<string>();
	private float mScroll;

	public UILabel textLabel;

	public IReadOnlyList<string> lines { get { return mLines; } }

	public float scrollValue { get { return mScroll; } set { mScroll = System.Math.Clamp(value, 0f, 1f); } }

	public void Add(string text)
	{
		mLines.Add(text);
		Show();
	}

	public void Clear()
	{
		mLines.Clear();
		Show();
	}

	// The label shows the paragraphs, one a line.
	private void Show()
	{
		if (textLabel != null) textLabel.text = string.Join("\n", mLines);
	}
}
