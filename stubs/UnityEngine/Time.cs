// Stand-in for Unity's Time: simulated frames of 1/60 s.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
	}
}
