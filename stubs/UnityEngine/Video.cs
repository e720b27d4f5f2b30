// Stand-in for the Unity engine's VideoPlayer (UnityEngine.Video): nothing is decoded; it
// records its url and whether it plays, prepares in the next frame and starts in the frame
// after Play, as Unity's player does, and shows on the screen listing. Written for this project.
using System;

namespace UnityEngine.Video
{
	// A MonoBehaviour here (a Behaviour in Unity) only so that the player loop gives it frames.
	public class VideoPlayer : MonoBehaviour
	{
		public delegate void EventHandler(VideoPlayer source);
		public delegate void ErrorEventHandler(VideoPlayer source, string message);

		public event EventHandler prepareCompleted;
		public event EventHandler started;
		/// <summary>Nothing is opened here, so no error is ever raised.</summary>
		public event ErrorEventHandler errorReceived { add { } remove { } }

		public string url { get; set; }
		public bool isLooping { get; set; }
		public bool isPlaying { get; private set; }
		bool preparing, prepared, starting;
		AudioSource audioTarget;

		public void SetTargetAudioSource(ushort trackIndex, AudioSource source) => audioTarget = source;

		public void Prepare() => preparing = true;

		public void Play()
		{
			if (!prepared) preparing = true;
			starting = true;
		}

		public void Pause() => isPlaying = starting = false;

		public void Stop() => isPlaying = starting = preparing = prepared = false;

		void Update()
		{
			if (preparing)
			{
				preparing = false;
				prepared = true;
				prepareCompleted?.Invoke(this);
			}
			else if (starting)
			{
				starting = false;
				isPlaying = true;
				started?.Invoke(this);
			}
		}

		internal override string Describe() => string.IsNullOrEmpty(url) ? null : "video " + url + (isLooping ? " looping" : "") + (isPlaying ? " playing" : prepared ? " paused" : preparing ? " preparing" : "")
			+ (audioTarget == null ? "" : ", sound to " + audioTarget.name);
	}
}
