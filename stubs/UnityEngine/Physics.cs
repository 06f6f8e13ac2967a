// Stand-in for the Unity engine: bodies, colliders and wheels on a flat ground at height 0, with
// gravity; box colliders report triggers and collisions. No general physics.
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1;
		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Time.deltaTime; }
		public Vector3 GetPointVelocity(Vector3 point) {
			return velocity + Vector3.Cross(angularVelocity, point - transform.position);
		}
	}

	public class Renderer : Component {
		public Bounds bounds;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	// Axis-aligned around its object's position.
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision {
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public struct JointSpring {
		public float spring, damper;
	}

	public struct WheelFrictionCurve {
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit {
		public Vector3 point;
	}

	public class WheelCollider : Collider {
		public float suspensionDistance, radius, brakeTorque;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve sidewaysFriction, forwardFriction;
		// Where the tyre would touch, at full suspension travel below the wheel.
		internal Vector3 contact { get { return transform.position - transform.up * (suspensionDistance + radius); } }
		public bool isGrounded { get { return contact.y <= 0.001f; } }
		public bool GetGroundHit(out WheelHit hit) {
			hit.point = new Vector3(contact.x, 0, contact.z);
			return isGrounded;
		}
	}

	internal static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Step() {
			float dt = Time.deltaTime;
			foreach (Rigidbody body in Scene.All<Rigidbody>()) {
				Transform t = body.transform;
				body.velocity = body.velocity + new Vector3(0, -9.81f * dt, 0);
				t.position = t.position + body.velocity * dt;
				// The lowest of the body's pivot and its wheels' contacts rests on the ground.
				float lowest = t.position.y;
				foreach (WheelCollider w in body.GetComponentsInChildren<WheelCollider>())
					lowest = Mathf.Min(lowest, w.contact.y);
				if (lowest < 0) {
					t.position = t.position + Vector3.up * -lowest;
					if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
				}
			}
			List<BoxCollider> boxes = Scene.All<BoxCollider>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if (a.rigidbody == null && b.rigidbody == null) continue;
					bool trigger = a.isTrigger || b.isTrigger, was = touching.Contains((a, b));
					if (Overlap(a, b)) {
						if (!was) touching.Add((a, b));
						if (!was || trigger) Report(a, b, trigger ? (was ? "OnTriggerStay" : "OnTriggerEnter") : "OnCollisionEnter");
					} else if (was) {
						touching.Remove((a, b));
						Report(a, b, trigger ? "OnTriggerExit" : "OnCollisionExit");
					}
				}
		}

		static bool Overlap(BoxCollider a, BoxCollider b) {
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
			return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y && Mathf.Abs(d.z) < s.z;
		}

		// Each object's scripts hear of the other's collider.
		static void Report(Collider a, Collider b, string message) {
			foreach (Component c in a.gameObject.components.ToArray())
				Scene.Send(c, message, message.StartsWith("OnTrigger") ? (object)b : new Collision { collider = b });
			foreach (Component c in b.gameObject.components.ToArray())
				Scene.Send(c, message, message.StartsWith("OnTrigger") ? (object)a : new Collision { collider = a });
		}
	}
}
