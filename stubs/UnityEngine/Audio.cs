// Stand-in for the Unity engine's AudioSource: a component that sound and video are sent to;
// nothing is heard. Written for this project.
namespace UnityEngine
{
	public class AudioSource : Behaviour { }
}
