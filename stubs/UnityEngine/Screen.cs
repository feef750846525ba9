// Stand-in for Unity's Screen: a 720 x 1280 phone screen; the host or a test may change it.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}
}
