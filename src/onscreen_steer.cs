/*
 * Draws a touch-driven steering wheel in the bottom-right corner and turns finger motion around
 * its centre into a clamped wheel angle. Update either tracks the finger that grabbed the wheel
 * or, when released, springs the angle back toward zero. At the end of each Update the result is
 * published through the static fields haxis (normalised) and steer_angle (degrees). OnGUI rotates
 * the wheel texture by that same angle.
 */
using UnityEngine;

[System.Serializable]
public class onscreen_steer : MonoBehaviour {
	
	private float native_width = 1280;
	private float native_height= 800;
	
	public float maximumAngle = 500;
	public float wheelSize = 256;
	public Vector2 deltaPivot = Vector2.zero;
	
	public float wheelFreeSpeed = 200;
	
	public Texture2D wheelTexture;
	public Texture2D wheelTexture2;

	private float wheelAngle;
	private bool wheelBeingHeld;
	
	Rect wheelPosition;
	
	Vector2 wheelCenter;
	
	float wheelTempAngle;
	
	int touchId = -1;
	
	[System.NonSerialized]
	public static float haxis;
	[System.NonSerialized]
	public static float steer_angle;
	
	void Start () 
	{
		wheelBeingHeld = false;
		print(Screen.width);
		// The square side scales with screen width. At width 2000 and height 1000 it is 500,
		// placed at x 1500, y 500 in GUI coordinates, where y grows downward.
		wheelPosition = new Rect(Screen.width-500*(Screen.width/2000f), Screen.height-500*(Screen.width/2000f), 500*(Screen.width/2000f), 500*(Screen.width/2000f));
			
		// The y value is flipped into touch coordinates, where y grows upward. In the example the
		// GUI centre y of 750 becomes 1000 - 750 = 250.
		wheelCenter = new Vector2(wheelPosition.x+wheelPosition.width*0.5f, Screen.height-wheelPosition.y-wheelPosition.height*0.5f);
		
		wheelAngle = 0.0f;
		
		haxis = 0.0f;
	}
	
	float GetAngle()
	{
		return wheelAngle/maximumAngle;
	}
	
	void OnGUI()
	{
		
        GUIUtility.RotateAroundPivot(wheelAngle, wheelPosition.center + deltaPivot);
        
        if (Time.timeScale == 1)
            if(wheelBeingHeld)
                GUI.DrawTexture(wheelPosition, wheelTexture);
            else
                GUI.DrawTexture(wheelPosition, wheelTexture2);
	}
	
	void Update()
	{
		if(wheelBeingHeld)
		{
			Vector2 touchPosition = new Vector2();
			
			foreach(Touch touch in Input.touches)
			{
				if(touch.fingerId == touchId)
				{
					touchPosition = touch.position;
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						wheelBeingHeld = false;
				}
			}
			
			// Vector2.Angle is unsigned (0 to 180), so the side of the centre the finger is on
			// decides whether the change is added or subtracted. Within 20 pixels of the centre,
			// the angle is left unchanged.
			float touchAngle = Vector2.Angle(Vector2.up, touchPosition-wheelCenter);
			
			if(Vector2.Distance(touchPosition, wheelCenter) > 20)
				if(touchPosition.x > wheelCenter.x)
					wheelAngle += (touchAngle-wheelTempAngle);
				else
					wheelAngle -= (touchAngle-wheelTempAngle);
			
			if(wheelAngle > maximumAngle)
				wheelAngle = maximumAngle;
			else if(wheelAngle < -maximumAngle)
				wheelAngle = -maximumAngle;
			
			wheelTempAngle = touchAngle;
		}
		else
		{
			foreach(Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began)
				{
					// Touch y is flipped back to GUI coordinates before testing against the rect.
					if(wheelPosition.Contains(new Vector2(touch.position.x, Screen.height-touch.position.y)))
					{
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, touch.position-wheelCenter);
						touchId = touch.fingerId;
					}
				}
			}
			
			if(!Mathf.Approximately(0.0f, wheelAngle)){
				float freeSpeed=wheelFreeSpeed*Time.deltaTime;
				// If this frame's return step would overshoot zero, the angle snaps to 0. The
				// early return skips publishing, so the statics update on the next frame.
				if (Mathf.Abs(freeSpeed)>Mathf.Abs(wheelAngle)){
					wheelAngle=0.0f;
					return;
				}
				else if(wheelAngle>0){
					wheelAngle-=freeSpeed;
				}
				else{
					wheelAngle+=freeSpeed;
				}
			}
		}
		// After clamping, haxis lies in -1..1. For example, 250 / 500 gives 0.5.
		haxis = wheelAngle/maximumAngle;
		steer_angle = wheelAngle;
	}
	
	public static void AutoResize(int screenWidth, int screenHeight) 
	{
        var resizeRatio = new Vector2(
            (float)Screen.width / screenWidth,
            (float)Screen.height / screenHeight
            );
        
        // Scales all later GUI drawing by the ratio of the actual screen size to the given
        // reference size.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1f));
    }
	
}
