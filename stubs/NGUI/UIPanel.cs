// Stand-in for NGUI's UIPanel: a clipped area that a scroll view moves.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	private float? mWidth;
	private float? mHeight;

	public Vector2 clipOffset;
	public Vector4 baseClipRegion;

	// The screen size until set.
	public float width { get { return mWidth ?? Screen.width; } set { mWidth = value; } }
	public float height { get { return mHeight ?? Screen.height; } set { mHeight = value; } }
}
