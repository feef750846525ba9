// Stand-in for Unity's plain assets: Texture (a blank placeholder), Material, TextAsset and AudioClip.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
	}
}
