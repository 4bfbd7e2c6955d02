/*
 * Stand-ins for Unity's standard car and camera assets: CarController, CarAudio and Wheel (the
 * vehicle's driving, engine sound and visual wheels), AutoCam and ProtectCameraFromWallClip (the
 * camera rig) and GrayscaleEffect (an image effect). No driving or rendering: each holds the state
 * the game's scripts set.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	// 1 drive, 2 reverse.
	public int GearMode = 1;
}

public class CarAudio : MonoBehaviour {
}

public class Wheel : MonoBehaviour {
}

public class AutoCam : MonoBehaviour {
	public Transform Target;

	public void SetTarget (Transform newTransform)
	{
		Target = newTransform;
	}
}

public class ProtectCameraFromWallClip : MonoBehaviour {
	public float originalDist = 25;
}

public class GrayscaleEffect : MonoBehaviour {
}
