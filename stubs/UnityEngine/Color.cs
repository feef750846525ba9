// Stand-in for Unity's Color.
namespace UnityEngine
{
	/// <summary>
	/// No ToString here, so a Color prints its type name, unlike Unity's RGBA text.
	/// </summary>
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
	}
}
