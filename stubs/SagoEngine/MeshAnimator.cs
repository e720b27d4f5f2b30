// Stand-in for the outside SagoEngine library's MeshAnimator: no meshes are drawn; it keeps
// the frame it was sent to, for the screen listing. Written for this project.
using UnityEngine;

namespace SagoEngine
{
	public class MeshAnimator : MonoBehaviour
	{
		public int CurrentFrame { get; private set; }

		public void Jump(int frame) => CurrentFrame = frame;

		internal override string Describe() => "frame " + CurrentFrame;
	}
}
