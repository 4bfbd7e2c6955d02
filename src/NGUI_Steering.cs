/*
 * Turns an NGUI widget into an on-screen steering wheel. The touch point is read each frame from
 * Tend on the HUD_CameraScript of UI Root. OnPress records the starting angle, and OnDrag adds
 * each angle change to wheelAngle, clamped to plus or minus wheelAngleMax. The widget is rotated
 * to match and wheelAngleScaledToOne is published in the range -1 to 1. After release, Update
 * turns the wheel back toward zero at speedRotateBack degrees per second until resetWheel flags it
 * as reset.
 */
using UnityEngine;

public class NGUI_Steering : MonoBehaviour {
	public Camera camera;
	public float wheelAngleMax = 500;
	public float wheelAngleScaledToOne;

	public float speedRotateBack = 1000;
	
	private UIWidget uiWidget;
	private Vector3 wheelCenter;
	
	
	private float wheelAngle = 0;
	private float wheelOldAngle = 0;
	private bool isReset = false;
	private Vector3 Tend = new Vector3(0,0,0);
	
	private GameObject HUD;
	private bool isPressed = false;
	public bool Pressing;
	
	// Use this for initialization
	void Start () {
		
		HUD = GameObject.Find("UI Root");
		
		uiWidget = GetComponent<UIWidget>();
		wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);

		log("Widget Center: "+wheelCenter.ToString());
	}
	
	// Update is called once per frame
	void Update () {
		Tend = HUD.GetComponent<HUD_CameraScript>().Tend;
		
		if(!isPressed && !isReset){
			resetWheel();	
		}
		
	}
	
	void OnPress(bool isPressed) {
		this.isPressed = isPressed;
		wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));
		isReset = false;
	}
	
	void OnDrag (Vector2 delta) {
		
		if(isPressed){
		doSteeringCalculations();
		doSteeringWidgetRotation();
		}
		
	}
	
	void doSteeringCalculations(){
		
		float wheelRawAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));	
		// Touches within 10 pixels of the centre change no angle, because tiny moves there swing
		// the direction from the centre widely. wheelOldAngle is still updated below.
		if( Vector2.Distance(new Vector2(Tend.x,Tend.y) , new Vector2(wheelCenter.x,wheelCenter.y))>10)
		{ 
		// Vector2.Angle is unsigned (0 to 180 from straight up), so the side of the touch gives
		// the sign. For example, a touch right of centre moving from 30 to 50 degrees subtracts 20
		// from wheelAngle.
		if(Tend.x > wheelCenter.x){
			wheelAngle -= (wheelRawAngle - wheelOldAngle);	
		}
		else{
			wheelAngle += (wheelRawAngle - wheelOldAngle);
		}
		}		
		
		

		
		if(wheelAngle > wheelAngleMax) {
			wheelAngle = wheelAngleMax;
		}
		else if (wheelAngle < -wheelAngleMax) {
			wheelAngle = -wheelAngleMax;
		}
		
		wheelOldAngle = wheelRawAngle;
		

		log("Wheel Angle: "+wheelAngle);
	}
	
	void doSteeringWidgetRotation(){		
		transform.rotation = Quaternion.Euler(0, 0, wheelAngle);	
		// The output is inverted and normalised: wheelAngle 250 with a maximum of 500 gives -0.5.
		if(wheelAngle!=0)
			wheelAngleScaledToOne = -wheelAngle/wheelAngleMax;
		else
			wheelAngleScaledToOne = 0;

		log("Wheel Angle Scale To One: "+wheelAngleScaledToOne);
	}
	
	void resetWheel(){
		if(!Mathf.Approximately(0,wheelAngle)) {
			log("Resetting wheel angle: "+wheelAngle);
			doSteeringWidgetRotation();
			float angleV = speedRotateBack*Time.deltaTime;
			// The angle snaps to zero when this frame's step would overshoot it. The next Update
			// then takes the else branch and sets isReset.
			if(Mathf.Abs(angleV) > Mathf.Abs(wheelAngle)){
				wheelAngle = 0;
				return;
			}
			if(wheelAngle>0){
				wheelAngle -= angleV;
			} else if(wheelAngle<0){
				wheelAngle += angleV;
			}
		}
		else {
			wheelAngle = 0;
			wheelAngleScaledToOne = 0;
			doSteeringWidgetRotation();
			isReset = true;
		}
	}
	
	public void reset(){
		wheelAngleScaledToOne = 0;
		wheelAngle = 0;
		wheelOldAngle = 0;
		isReset = false;
		isPressed = false;

	}

	private void log(string info){
	}
}
