// Stand-in for Unity's Input and Touch: the fingers on the screen, set by the host or a test.
namespace UnityEngine
{
	public static class Input
	{
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public struct Touch
	{
		public Vector2 position;
	}
}
