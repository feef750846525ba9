// Stand-in for NGUI's SpringPanel: moves a scroll view's panel, here at once instead of springing.
using UnityEngine;

public static class SpringPanel
{
	// The clip offset moves opposite to the panel so the content stays in place, as a scroll view does.
	public static void Begin(GameObject go, Vector3 pos, float strength)
	{
		Transform t = go.transform;
		Vector3 before = t.localPosition;
		t.localPosition = pos;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 off = panel.clipOffset;
			off.x -= pos.x - before.x;
			off.y -= pos.y - before.y;
			panel.clipOffset = off;
		}
	}
}
