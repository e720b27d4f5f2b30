// Stand-in for the Unity engine's TextMesh: the text it shows goes on the screen listing.
// Written for this project.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; }

		internal override string Describe() => "text \"" + text + "\"";
	}
}
