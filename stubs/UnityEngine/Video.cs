// Stand-in for the Unity engine's video player: nothing is decoded; it records the url it
// plays, for the screen listing. Written for this project.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public string url { get; set; }
		public bool isLooping { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		internal override string Describe() => string.IsNullOrEmpty(url) ? null : (isPlaying ? "playing video " : "stopped video ") + url + (isLooping ? " (loop)" : "");
	}
}
