// Stand-in for the Unity engine's UnityEngine.UI namespace, which MelreDor/Settings.cs
// imports; none of its members are called.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour { }
}
