/*
 * Links a waypoint to its successor in the same parent by the numbers at the end of object names,
 * then turns it to face that successor on the ground plane. GetWaypointSettings does this work and
 * runs from OnDrawGizmos, so it repeats whenever the editor draws gizmos; Start only copies the
 * serialized UseInLevel settings into the hidden public fields.
 */
using UnityEngine;
using System;

public class Waypoint : MonoBehaviour {
	public Transform next;
	public GameObject ParentGO;
	public int WaypointID;
	public Transform FirstWaypoint;

	[SerializeField]
	private UIL UseInLevel;
	[HideInInspector]
	public bool ObstacleAvoider;
	[HideInInspector]
	public Vector3 avoider;
	
	private bool EditorGizmosVar;
	private Color Colors;
	private int EditorGizmosParentID = 1;
	
	void Start() {
		ObstacleAvoider = UseInLevel.ObstacleAvoider;
		avoider = UseInLevel.avoider;
	}
	
	public void GetWaypointSettings() {
		int Number = 0;
		ParentGO = transform.parent.gameObject;
		// The last two characters are tried first, then the last one: Waypoint12 gives 12, and
		// Waypoint7 gives 7 because "t7" fails to parse. Names need at least two characters and a
		// final digit, or Substring or int.Parse throws.
		if (int.TryParse(ParentGO.name.Substring(ParentGO.name.Length - 2), out Number)) {
			EditorGizmosParentID = Number;
		} else {
			EditorGizmosParentID = int.Parse(ParentGO.name.Substring(ParentGO.name.Length - 1));
		}
		if (int.TryParse(transform.name.Substring(transform.name.Length - 2), out Number)) {
			WaypointID = Number;
		} else {
			WaypointID = int.Parse(transform.name.Substring(transform.name.Length - 1));
		}
		for (int x = 0; x < ParentGO.transform.childCount; x++) {
			Number = 0;
			if (int.TryParse(ParentGO.transform.GetChild(x).name.Substring(ParentGO.transform.GetChild(x).name.Length - 2), out Number)) {

			} else {
				Number = int.Parse(ParentGO.transform.GetChild(x).name.Substring(ParentGO.transform.GetChild(x).name.Length - 1));
			}
			// If no sibling is numbered WaypointID + 1, next wraps to child 0, which closes the
			// loop.
			if (Number == WaypointID + 1) {
				next = ParentGO.transform.GetChild(x).transform;
				break;
			} else {
				if (x == 0) {
					FirstWaypoint = ParentGO.transform.GetChild(x).transform;
				}
				if (x == ParentGO.transform.childCount - 1) {
					next = FirstWaypoint;
				}
			}
		}
		// The height difference is zeroed so the waypoint only yaws toward its successor.
		Vector3 vectorToTarget = next.transform.position - transform.position;
		vectorToTarget.y = 0;
		Quaternion q = Quaternion.LookRotation(vectorToTarget);
		transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 90.0f);
	}

	[Serializable]
	public class UIL {
		public bool ObstacleAvoider;
		public Vector3 avoider;
	}

	public void OnDrawGizmos() {
		GetWaypointSettings();
	}
}
