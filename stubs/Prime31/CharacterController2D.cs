// Stand-in of Prime31's CharacterController2D (outside code that can't be had), written from its
// callers in src/ only. Declarations; its moves are filled in by the physics work.
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		public bool isGrounded;
		public bool ignoreOneWayPlatformsThisFrame;
		public void move(Vector3 deltaMovement)
		{
			transform.position += deltaMovement;
		}
	}
}
