// Stand-in for Unity's camera and physics queries: an orthographic camera looking straight
// down, and a vertical raycast against sphere and box colliders.
namespace UnityEngine {
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public abstract class Collider : Component {
		public bool enabled = true;

		// The collider's top over world x z, or null when its footprint does not hold that point.
		internal abstract float? TopAt(float x, float z);
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal override float? TopAt(float x, float z) {
			Vector3 c = transform.position;
			float dx = x - c.x;
			float dz = z - c.z;
			return dx * dx + dz * dz <= radius * radius ? c.y + radius : (float?)null;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override float? TopAt(float x, float z) {
			Vector3 c = transform.position;
			bool inside = System.Math.Abs(x - c.x) <= size.x / 2 && System.Math.Abs(z - c.z) <= size.z / 2;
			return inside ? c.y + size.y / 2 : (float?)null;
		}
	}

	public static class Physics {
		/// <summary>
		/// The ray is taken as a vertical line through origin x and z, and the highest collider top
		/// there is hit whatever origin.y is, unlike Unity, which casts along the ray's direction.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.NegativeInfinity;
			foreach(GameObject go in Player.objects) {
				Collider collider = go.GetComponent<Collider>();
				if(collider == null || !collider.enabled || !go.activeInHierarchy) {
					continue;
				}
				float? top = collider.TopAt(ray.origin.x, ray.origin.z);
				if(top.HasValue && top.Value > best) {
					best = top.Value;
					hitInfo.point = new Vector3(ray.origin.x, top.Value, ray.origin.z);
					hitInfo.transform = go.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		/// <summary>
		/// The camera's enabled flag is not checked here, unlike Unity.
		/// </summary>
		public static Camera main {
			get {
				foreach(GameObject go in Player.objects) {
					Camera camera = go.GetComponent<Camera>();
					if(camera != null && go.tag == "MainCamera" && go.activeInHierarchy) {
						return camera;
					}
				}
				return null;
			}
		}

		float UnitsPerPixel {
			get { return 2f * orthographicSize / Screen.height; }
		}

		public Ray ScreenPointToRay(Vector3 pos) {
			Ray ray = new Ray();
			ray.origin = ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
			return ray;
		}

		// pos.z is the distance below the camera.
		public Vector3 ScreenToWorldPoint(Vector3 pos) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (pos.x - Screen.width / 2f) * UnitsPerPixel, c.y - pos.z, c.z + (pos.y - Screen.height / 2f) * UnitsPerPixel);
		}

		public Vector3 WorldToScreenPoint(Vector3 pos) {
			Vector3 c = transform.position;
			return new Vector3((pos.x - c.x) / UnitsPerPixel + Screen.width / 2f, (pos.z - c.z) / UnitsPerPixel + Screen.height / 2f, c.y - pos.y);
		}
	}
}
