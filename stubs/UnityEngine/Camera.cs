// A stand-in for the Unity engine: an orthographic camera on a fixed screen, and 2D box colliders hit by a ray along the view.
namespace UnityEngine {

	public class Camera : Component {
		// The screen, in pixels.
		const float screenWidth = 1280, screenHeight = 720;
		public bool orthographic;
		public float orthographicSize = 5;

		// The camera on the object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject obj in GameObject.FindGameObjectsWithTag("MainCamera")) {
					return obj.GetComponent<Camera>();
				}
				return null;
			}
		}

		public float aspect {
			get { return screenWidth / screenHeight; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 center = transform.position;
			return new Vector3(center.x + (position.x * 2 / screenWidth - 1) * orthographicSize * aspect,
				center.y + (position.y * 2 / screenHeight - 1) * orthographicSize,
				center.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 center = transform.position;
			return new Vector3(((position.x - center.x) / (orthographicSize * aspect) + 1) * screenWidth / 2,
				((position.y - center.y) / orthographicSize + 1) * screenHeight / 2,
				position.z - center.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1));
		}
	}

	public class BoxCollider2D : Component {
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D {
		public Transform transform;

		public static implicit operator bool(RaycastHit2D hit) {
			return hit.transform != null;
		}
	}

	public static class Physics2D {
		// The ray runs along the view, so it hits the first active box that holds its origin.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>()) {
				Vector3 center = box.transform.position;
				if (hit.transform == null && Mathf.Abs(origin.x - center.x) <= box.size.x / 2 && Mathf.Abs(origin.y - center.y) <= box.size.y / 2) {
					hit.transform = box.transform;
				}
			}
			return hit;
		}
	}
}
