/*
 * Stand-in for Unity's built-in components and assets that the scripts touch: cameras with the
 * screen mapping of an orthographic UI camera, renderers, materials and textures, animation,
 * audio, text meshes, rigidbodies and joints, and colliders. No rendering, sound or simulation:
 * each holds the state the scripts set and read.
 */
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float aspect = 16f / 9f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		// The enabled camera tagged MainCamera on an active object.
		public static Camera main {
			get {
				foreach (GameObject go in Engine.Objects) {
					Camera c = go.GetComponent<Camera> ();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) {
						return c;
					}
				}
				return null;
			}
		}

		// A screen point (x, y) maps to world (x, y) straight ahead of the camera.
		public Ray ScreenPointToRay (Vector3 position)
		{
			// Unlike Unity, the camera's rotation, field of view and orthographic size play no
			// part. A collider is hit only where its box covers the pointer's x and y in world
			// units.
			return new Ray (new Vector3 (position.x, position.y, transform.position.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			return new Vector3 (position.x, position.y, position.z - transform.position.z);
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		/// <summary>
		/// Width and height are ignored and the texture holds no pixels, unlike Unity's
		/// constructor, which allocates them.
		/// </summary>
		public Texture2D (int width, int height)
		{
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material sharedMaterial;

		public Material material {
			get {
				// Unity's getter clones the shared material and names the copy with " (Instance)".
				// Here the first read makes a fresh white Material named after the object.
				if (sharedMaterial == null) {
					sharedMaterial = new Material ();
					sharedMaterial.name = name;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		// A unit mesh at the object's position, scaled by its local scale.
		public Bounds bounds {
			get { return new Bounds (transform.position, transform.localScale); }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			// Any name is stored, whereas Unity's Animator warns about a parameter its controller
			// lacks and keeps nothing.
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] {
			get {
				AnimationState state;
				// A name with no state gets a new one at speed 1 here, whereas Unity's indexer
				// gives null for a clip the Animation lacks.
				if (!states.TryGetValue (name, out state)) {
					state = new AnimationState ();
					states [name] = state;
				}
				return state;
			}
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool mute;
		public float minDistance = 1;
		public float dopplerLevel = 1;

		/// <summary>
		/// Both play methods are empty here, so no sound plays, unlike Unity.
		/// </summary>
		public void Play ()
		{
		}

		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	[System.Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeAll = 126
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct JointSpring {
		public float spring;
		public float damper;
	}

	public struct JointLimits {
		public float min;
		public float max;
	}

	public class HingeJoint : Component {
		public Rigidbody connectedBody;
		public Vector3 axis;
		public bool useSpring;
		public JointSpring spring;
		public bool useLimits;
		public JointLimits limits;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider {
	}

	public class Collision {
		internal Collider otherCollider;

		public GameObject gameObject { get { return otherCollider.gameObject; } }
	}

	public struct RaycastHit {
		public Transform transform;
		public float distance;
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			return Raycast (ray, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast (new Ray (origin, direction), out hitInfo, maxDistance);
		}

		// The nearest enabled collider of an active object along the ray: a BoxCollider's box at
		// its object's world position and size, any other collider a unit box. A box that holds
		// the ray's origin is not hit.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			bool found = false;
			foreach (GameObject go in Engine.Objects) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					Collider collider = c as Collider;
					if (collider == null || !collider.enabled) {
						continue;
					}
					// Each box is axis-aligned and ignores the object's rotation and scale, unlike
					// Unity's colliders.
					Vector3 half = (collider is BoxCollider ? ((BoxCollider)collider).size : Vector3.one) / 2;
					float distance;
					if (Slab (ray, go.transform.position - half, go.transform.position + half, out distance) && distance <= maxDistance && (!found || distance < hitInfo.distance)) {
						found = true;
						hitInfo.transform = go.transform;
						hitInfo.distance = distance;
					}
				}
			}
			return found;
		}

		static bool Slab (Ray ray, Vector3 min, Vector3 max, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (System.Math.Abs (d [i]) < 1e-9f) {
					if (o [i] < lo [i] || o [i] > hi [i]) {
						distance = 0;
						return false;
					}
					continue;
				}
				float t1 = (lo [i] - o [i]) / d [i], t2 = (hi [i] - o [i]) / d [i];
				near = System.Math.Max (near, System.Math.Min (t1, t2));
				far = System.Math.Min (far, System.Math.Max (t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}
	}

	public static class GeometryUtility {
		// Left, right, bottom, top, near and far planes with normals pointing inwards.
		public static Plane[] CalculateFrustumPlanes (Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position;
			Quaternion r = t.rotation;
			Vector3 forward = r * Vector3.forward, up = r * Vector3.up, right = r * Vector3.right;
			float hh = (float)System.Math.Tan (camera.fieldOfView * Mathf.Deg2Rad / 2), hw = hh * camera.aspect;
			return new Plane[] {
				new Plane (Vector3.Cross (up, forward - right * hw), p),
				new Plane (Vector3.Cross (forward + right * hw, up), p),
				new Plane (Vector3.Cross (forward - up * hh, right), p),
				new Plane (Vector3.Cross (right, forward + up * hh), p),
				new Plane (forward, p + forward * camera.nearClipPlane),
				new Plane (-forward, p + forward * camera.farClipPlane)
			};
		}

		public static bool TestPlanesAABB (Plane[] planes, Bounds bounds)
		{
			foreach (Plane plane in planes) {
				Vector3 n = plane.normal, c = bounds.center, e = bounds.extents;
				float reach = System.Math.Abs (n.x) * e.x + System.Math.Abs (n.y) * e.y + System.Math.Abs (n.z) * e.z;
				if (plane.GetDistanceToPoint (c) + reach < 0) {
					return false;
				}
			}
			return true;
		}
	}
}
