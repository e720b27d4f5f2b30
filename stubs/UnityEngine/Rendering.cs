// Stand-in for the Unity engine's renderers, sprites and particle systems: nothing is
// drawn; what they show is recorded for the screen listing. Written for this project.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		internal override string Describe() => enabled ? "renderer on" : "renderer off";
	}

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		void Awake()
		{
			if (playOnAwake) Play();
		}

		public void Play() => isPlaying = true;

		internal override string Describe() => isPlaying ? "particles playing" : null;
	}
}
