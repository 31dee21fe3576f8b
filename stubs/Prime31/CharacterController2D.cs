// Stand-in of Prime31's CharacterController2D (outside code that can't be had), written from its
// callers in src/ only (eu_basic, eu_hero, eu_enemy), not from the library. move() slides the
// object's BoxCollider2D (size and offset scaled by lossyScale, no rotation) against the solid 2D
// box colliders of the scene: enabled, not triggers, on active objects, not its own object or
// children. x moves first, then y. One-way platforms are the ones whose object is tagged "oneway":
// they block only a downward move that starts with the bottom at or above their top, and not the
// move after ignoreOneWayPlatformsThisFrame is set (it clears itself after that move).
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		/// <summary>The last move ended standing on a solid top or a one-way platform (resting contact counts).</summary>
		public bool isGrounded;
		public bool ignoreOneWayPlatformsThisFrame;
		const float skin = 0.01f;

		struct box
		{
			public float xmin, xmax, ymin, ymax;
			public bool oneway;
		}
		static box bounds(BoxCollider2D c)
		{
			Vector3 s = c.transform.lossyScale, p = c.transform.position;
			float cx = p.x + c.offset.x * s.x, cy = p.y + c.offset.y * s.y;
			float hx = Mathf.Abs(c.size.x * s.x) / 2, hy = Mathf.Abs(c.size.y * s.y) / 2;
			return new box { xmin = cx - hx, xmax = cx + hx, ymin = cy - hy, ymax = cy + hy, oneway = c.gameObject.tag == "oneway" };
		}

		public void move(Vector3 deltaMovement)
		{
			BoxCollider2D mine = GetComponent<BoxCollider2D>();
			if (mine == null)
			{
				transform.position += deltaMovement;
				isGrounded = false;
				return;
			}
			var others = new System.Collections.Generic.List<box>();
			foreach (BoxCollider2D c in FindObjectsOfType<BoxCollider2D>())
				if (c.enabled && !c.isTrigger && !c.transform.IsChildOf(transform)) others.Add(bounds(c));
			bool throughoneway = ignoreOneWayPlatformsThisFrame;
			ignoreOneWayPlatformsThisFrame = false;

			box me = bounds(mine);
			float dx = deltaMovement.x, dy = deltaMovement.y;
			foreach (box o in others)
			{
				if (o.oneway || me.ymax <= o.ymin + skin || me.ymin >= o.ymax - skin) continue;
				if (dx > 0 && me.xmax <= o.xmin + skin) dx = Mathf.Min(dx, o.xmin - me.xmax);
				if (dx < 0 && me.xmin >= o.xmax - skin) dx = Mathf.Max(dx, o.xmax - me.xmin);
			}
			me.xmin += dx; me.xmax += dx;
			foreach (box o in others)
			{
				if (me.xmax <= o.xmin + skin || me.xmin >= o.xmax - skin) continue;
				if (o.oneway && throughoneway) continue;
				if (dy < 0 && me.ymin >= o.ymax - skin) dy = Mathf.Max(dy, o.ymax - me.ymin);
				if (dy > 0 && !o.oneway && me.ymax <= o.ymin + skin) dy = Mathf.Min(dy, o.ymin - me.ymax);
			}
			me.ymin += dy;
			transform.position += new Vector3(dx, dy, deltaMovement.z);

			isGrounded = false;
			foreach (box o in others)
				if (dy <= 0 && !(o.oneway && throughoneway) && me.xmax > o.xmin + skin && me.xmin < o.xmax - skin && Mathf.Abs(me.ymin - o.ymax) <= skin)
					isGrounded = true;
		}
	}
}
