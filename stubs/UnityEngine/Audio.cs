// Stand-in for the Unity engine's audio: nothing is heard; a source records the clip it
// plays, for the screen listing. Written for this project.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;

		internal override string Describe() => isPlaying ? "playing sound " + clip.name : null;
	}
}
