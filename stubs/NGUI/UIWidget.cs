// Stand-in for NGUI's UIWidget: a sized, tinted 2D element; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	private int mWidth = 100;
	private int mHeight = 100;
	private Color mColor = Color.white;

	public virtual int width { get { return mWidth; } set { mWidth = value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value; } }

	// As in NGUI, alpha is color.a.
	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Color color { get { return mColor; } set { mColor = value; } }
}
