// Stand-in for the Unity engine's renderers, sprites and particle systems: nothing is
// drawn; what they show is recorded for the screen listing. Written for this project.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class Mesh : Object { }

	public class Material : Object { }

	public enum HideFlags { None }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material[] materials { get; set; } = new Material[0];

		internal override string Describe() => enabled ? "renderer on" : "renderer off";
	}

	/// <summary>Records the triggers and floats it is given, for the screen listing.</summary>
	public class Animator : Behaviour
	{
		public string lastTrigger { get; private set; }
		public System.Collections.Generic.Dictionary<string, float> floats { get; } = new System.Collections.Generic.Dictionary<string, float>();

		public void SetTrigger(string name) => lastTrigger = name;
		public void SetFloat(string name, float value) => floats[name] = value;

		internal override string Describe() => lastTrigger == null ? null : "animation " + lastTrigger;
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
