/*
 * A traffic car ("AI_Car", tag AI). While not crashed and the game is not paused it drives at a
 * steady speed along the waypoint chain: it takes the nearest waypoint first, turns toward each
 * waypoint (plus its avoider where set), and takes the waypoint's next one once within reach.
 * MainCarScript.CheckTraffic places it and resets these fields; ParkingSpot sets Crashed.
 */
using UnityEngine;

public class CarAI_Basic : MonoBehaviour {
	public bool Crashed;
	public bool Turning;
	public bool TakeWP;
	public float TurnedAmmount;
	public int dirNum;
	public Vector3 WaypointRotation;

	private Transform WP;
	private float Speed = 8;
	private float TurnSpeed = 180;
	private float Reach = 3;

	void Update () {
		if (Crashed || Save_score.Instance.Pause) {
			return;
		}

		if (!TakeWP) {
			float Nearest = Mathf.Infinity;
			foreach (GameObject Point in GameObject.FindGameObjectsWithTag("Waypoint")) {
				if (Vector3.Distance(Point.transform.position, transform.position) < Nearest) {
					Nearest = Vector3.Distance(Point.transform.position, transform.position);
					WP = Point.transform;
				}
			}
			TakeWP = true;
		}
		if (WP == null) {
			return;
		}

		Waypoint Point1 = WP.GetComponent<Waypoint>();
		Vector3 Target = WP.position;
		if (Point1.ObstacleAvoider) {
			Target += Point1.avoider;
		}
		Vector3 Direction = Target - transform.position;
		Direction.y = 0;

		float Angle = Mathf.DeltaAngle(transform.eulerAngles.y, Quaternion.LookRotation(Direction).eulerAngles.y);
		Turning = Mathf.Abs(Angle) > 5;
		float Turn = Mathf.Clamp(Angle, -TurnSpeed * Time.deltaTime, TurnSpeed * Time.deltaTime);
		transform.Rotate(0, Turn, 0);
		TurnedAmmount += Mathf.Abs(Turn);
		transform.position += transform.forward * Speed * Time.deltaTime;

		if (Direction.magnitude < Reach && Point1.next != null) {
			WP = Point1.next;
			dirNum++;
		}
	}
}
