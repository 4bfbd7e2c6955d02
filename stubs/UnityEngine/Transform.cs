/*
 * Stand-in for UnityEngine.Transform: local position, rotation and scale under a parent, with
 * world values following the parents, child lookup by name or "a/b" path, and the Rotate,
 * Translate, LookAt and direction helpers the scripts call.
 */
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		Vector3 lossyScale {
			get { return parentTransform == null ? localScl : Vector3.Scale (parentTransform.lossyScale, localScl); }
		}

		public Vector3 position {
			get {
				if (parentTransform == null) {
					return localPos;
				}
				return parentTransform.position + parentTransform.rotation * Vector3.Scale (parentTransform.lossyScale, localPos);
			}
			set {
				if (parentTransform == null) {
					localPos = value;
				} else {
					Vector3 s = parentTransform.lossyScale;
					Vector3 p = Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position);
					localPos = new Vector3 (p.x / s.x, p.y / s.y, p.z / s.z);
				}
			}
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler (value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				// Only the world position and rotation are carried over to the new parent.
				// localScale is left as it was, so under a scaled parent the world scale changes.
				// Unity's parent setter also adjusts localScale to keep the world scale.
				position = p;
				rotation = r;
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		// Finds a child by name or by a "a/b" path below this transform, inactive ones included.
		public Transform Find (string name)
		{
			Transform current = this;
			foreach (string part in name.Split ('/')) {
				Transform next = null;
				foreach (Transform child in current.children) {
					if (!child.destroyed && child.name == part) {
						next = child;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild (string name)
		{
			return Find (name);
		}

		public void Rotate (Vector3 eulerAngles)
		{
			localRot = localRot * Quaternion.Euler (eulerAngles);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			Rotate (new Vector3 (xAngle, yAngle, zAngle));
		}

		public void Translate (Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero) {
				rotation = Quaternion.LookRotation (direction);
			}
		}

		public Vector3 InverseTransformDirection (Vector3 direction)
		{
			return Quaternion.Inverse (rotation) * direction;
		}
	}
}
