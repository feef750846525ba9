// Stand-in for Unity's AudioSource: what would be heard is printed as [music] or [sound].
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[music] " + (clip != null ? clip.name : gameObject.name));
		}

		public void Stop()
		{
			if (isPlaying) Console.WriteLine("[music] stop");
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("[sound] " + clip.name);
		}
	}
}
