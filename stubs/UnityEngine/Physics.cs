// Stand-in for Unity's physics components: they keep the values set on them; nothing is simulated, nothing collides, and a raycast hits only sphere colliders.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Quaternion rotation = Quaternion.identity;
		public float mass = 1f;
		public bool isKinematic;

		// Bookkeeping only: a force acts for one fixed step, an impulse at once; nothing moves the body.
		public void AddForce(Vector3 force, ForceMode mode) {
			if (isKinematic) return;
			velocity = velocity + force / mass * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	// The ground is the plane y = 0; nothing else stops a move.
	public class CharacterController : Collider
	{
		public bool isGrounded { get { return transform.position.y <= 0.001f; } }

		public CollisionFlags Move(Vector3 motion) {
			Vector3 p = transform.position + motion;
			if (p.y >= 0f) {
				transform.position = p;
				return CollisionFlags.None;
			}
			transform.position = new Vector3(p.x, 0f, p.z);
			return CollisionFlags.Below;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Rigidbody rigidbody;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest enabled sphere collider of an active object that the ray passes through (radius scaled by the largest local scale axis).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (GameObject go in StandIn.objects) {
				SphereCollider c = go.GetComponent<SphereCollider>();
				if (c == null || !c.enabled || !go.activeInHierarchy) continue;
				Vector3 s = go.transform.localScale;
				float r = c.radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
				Vector3 to = go.transform.position - origin;
				float along = Vector3.Dot(to, d);
				if (along < 0f || (to - d * along).magnitude > r || along >= best) continue;
				best = along;
				hitInfo.point = origin + d * along;
				hitInfo.transform = go.transform;
			}
			return best < float.MaxValue;
		}
	}
}
