/*
 * Turns gamepad axes, mouse or on-screen touch state into a steering value, tilt, plus the
 * gasPressed and brakePressed flags that other components read. UI widgets call the On...Pressed
 * and On...Released methods to set private flags, and the touch branch of Update combines these
 * according to ControllerStates. After any branch, the pedals are forced off during the first
 * countdown and tilt is blended with the previous frame's value. The small classes above only
 * carry input data.
 */
using UnityEngine;

public enum _InputType {BRAKE, THROTTLE, LEFT, RIGHT, NONE};
public enum _InputState {OFF, PUSH, STAY, RELEASE};
public class InputEvent
{
	public _InputType inputType;
	public _InputState inputState;
	/// <summary>
	/// The -999,-999 default lies off any screen, so an event built without a position can be told
	/// apart.
	/// </summary>
	public Vector2 pos = new Vector2(-999,-999);
	public InputEvent(){}
	public InputEvent(Vector3 p, _InputType type, _InputState state){pos = p; inputType = type; inputState = state;}
}

public class ChargedInfo
{
	public float percent;
	public Vector2 pos;
	public Vector2 pos1;
	public Vector2 pos2;
	
	public ChargedInfo(Vector2 p, float val)							{pos = p; percent = val;}
	public ChargedInfo(Vector2 p, float val, Vector2 p1, Vector2 p2)	{pos = p; percent = val; pos1=p1; pos2=p2;}
}

public class DragInfo
{
	public int type = -1;
	public Vector2 pos;
	public Vector2 delta;
	public DragInfo(int t, Vector2 p, Vector2 dir)
	{
		type = t;
		pos = p;
		delta = dir;
	}
}
			
public class SwipeInfo
{
	public Vector2 startPoint;
	public Vector2 endPoint;
	public Vector2 direction;
	public float angle;
	public float duration;
	public float speed;
	public SwipeInfo(Vector2 p1, Vector2 p2, Vector2 dir, float startT){startPoint = p1; endPoint = p2; direction = dir;
		// duration is the time since startT, and speed is the direction's length per second. If
		// startT equals the current Time.time, duration is 0 and the division gives infinity, or
		// NaN for a zero direction.
		angle = Gesture.VectorToAngle(dir); duration = Time.time - startT; speed = dir.magnitude/duration;}
}

public class InputController : SingleMonoBehaviour<InputController> {
	// hidden variables
	[HideInInspector]
	public float tilt = 0f;
	[HideInInspector]
	public bool gasPressed = true;
	[HideInInspector]
	public bool brakePressed = false;
	private bool leftBrakePressed = false;
	private bool rightBrakePressed = false;
	private bool leftThrottlePressed = false;
	private bool rightThrottlePressed = false;
	private bool leftButtonPressed = false;
	private bool rightButtonPressed = false;
	private float oldTilt = 0f;
	
	// controller-specific hidden variables
	private float tiltDamping = 30.0f;
	private bool useMouse = false;
	/// <summary>
	/// Appended to every gamepad axis and button name that Update reads, so the input manager must
	/// define the names with this suffix.
	/// </summary>
	private string extentionStr = "_Android";
	
	[HideInInspector]
	public bool isHandlebarPressed = false;	// handlebar specific variables
	[HideInInspector]
	public float handlebarTilt = 0;
	[HideInInspector]
	public bool everBrakePressedInGame = false;
	
	void Start () {
		tilt = 0f;
		oldTilt = 0f;
		// Overrides the field's true default, so gas starts released until Update sets it.
		gasPressed = false;
		brakePressed = false;
	}
	
	void Update () {
		// gamepad mode is entered if
		// 		steeringType = GAMEPAD (selected in options)
		//	or	Gamepad controller is connected to iOS device
		if(ControllerStates.steeringType == SteeringType.Gamepad || Globals.isIOSControllerConnected == true){
			// reset
			tilt = 0f;
			float dpad_threshold = 0.1f;
			
			// steer with DPad has a priority over analog stick
			float dpad_value = Input.GetAxis("HorizontalDpad"+extentionStr);
			// Beyond a dead zone of 0.1 the D-pad value is used unscaled. Otherwise the stick is
			// scaled by (4*sensitivity+3)*0.175 and clamped to -1..1; for example, sensitivity 0.5
			// gives a factor of 0.875, so a stick value of 0.8 becomes 0.7.
			if(dpad_value < -dpad_threshold || dpad_value > dpad_threshold){
				tilt = dpad_value;
			}else{// analog stick input
				tilt = Input.GetAxis("HorizontalStick"+extentionStr);
				tilt = Mathf.Clamp(tilt*(4*ControllerStates.sensitivity+3)*0.175f, -1, 1);
			}
			
			if(GameStateManager.gameState == GameState.Running){
				brakePressed = Input.GetButton("Brake"+extentionStr);
				// With auto throttle the gas is held whenever the brake is not.
				gasPressed = (ControllerStates.throttleType == ThrottleType.Auto ? (brakePressed ? false: true) : Input.GetButton("Throttle"+extentionStr));
			}else{
				tilt = 0f;
			}
		}
		else if(useMouse)	// mouse mode not used
		{
			if(ControllerStates.steeringType == SteeringType.Tilt)
			{
				float mouseX = Mathf.Clamp(Input.mousePosition.x, 0, Screen.width);
				// Maps the cursor's x from the left edge to the right edge onto -1..1, with the
				// screen centre at 0.
				tilt = 2*(mouseX/Screen.width)-1;
			}
			
			if(GameStateManager.gameState == GameState.Running)
			{
				brakePressed = Input.GetMouseButton(0);
				gasPressed = !Input.GetMouseButton(1);
			}
			else
			{
				tilt = 0;
			}
			
		}
		else // mobile screen mode
		{
			switch(ControllerStates.steeringType)
			{
				// tilt mode selected
				case SteeringType.Tilt:
					tilt = Input.acceleration.x - (ControllerStates.steeringType == SteeringType.Tilt ? ControllerStates.calibrationOffset : 0);
					// Subtracting the calibration offset sets the neutral holding angle. With
					// sensitivity 0.5 the factor is 5, so 0.2 of extra acceleration.x already
					// gives full lock.
					tilt = Mathf.Clamp(tilt * (4*ControllerStates.sensitivity+3), -1, 1);
					break;
				// handlebar mode selected
				case SteeringType.Handlebar:
					tilt = isHandlebarPressed ? handlebarTilt : 0f;
					break;
				// buttons (left and right panel arrows) mode selected
				case SteeringType.Buttons:
					// no buttons or both pressed or no action
					if((leftButtonPressed && rightButtonPressed) || 
						(!leftButtonPressed && !rightButtonPressed))
					{
						// Tilt moves at 6 units per second, so centre to full lock takes about 1/6
						// s. The Max and Min against 0 stop the return to centre from
						// overshooting.
						if(tilt > 0)
							tilt = Mathf.Max(0, tilt - Time.deltaTime*6f);
						else if(tilt<0)
							tilt = Mathf.Min(0, tilt + Time.deltaTime*6f);
					}
					else
					{
						if(leftButtonPressed)
							tilt = Mathf.Max(-1, tilt-Time.deltaTime*6f);
						else if(rightButtonPressed)
							tilt = Mathf.Min(1, tilt+Time.deltaTime*6f);
					}
					break;
			}
	
			if(GameStateManager.gameState == GameState.Running)
			{
				// anyone pressed
				brakePressed = leftBrakePressed || rightBrakePressed;
				gasPressed = ControllerStates.throttleType == ThrottleType.Auto ? 
							 (brakePressed ? false : true) : 
					         (leftThrottlePressed || rightThrottlePressed);
			}
			else
			{
				// Outside the running state only the steering is zeroed, and gas and brake keep
				// their last values.
				tilt = 0;
			}
		}

		// This check runs after every branch, so it overrides any pedal input during the first
		// countdown.
		if(GameManager.Instance.isOnFirstCountdown)
		{
			brakePressed = false;
			gasPressed = false;
		}
		
		// Mathf.Lerp clamps its factor to 1. With a damping of 30 the value moves halfway per
		// frame at 60 fps, and follows the input with no smoothing at about 30 fps or lower.
		tilt = Mathf.Lerp(oldTilt, tilt, tiltDamping*Time.deltaTime);

		oldTilt = tilt;
	}

	public void OnLeftBrakePressed()
	{
		// Records that a brake was used at some point; nothing in this class clears it.
		everBrakePressedInGame = true;
		leftBrakePressed = true;
	}
	public void OnLeftBrakeReleased()
	{
		leftBrakePressed = false;
	}
	public void OnRightBrakePressed()
	{
		everBrakePressedInGame = true;
		rightBrakePressed = true;
	}
	public void OnRightBrakeReleased()
	{
		rightBrakePressed = false;
	}
	public void OnLeftThrottlePressed()
	{
		leftThrottlePressed = true;
	}
	public void OnLeftThrottleReleased()
	{
		leftThrottlePressed = false;
	}
	public void OnRightThrottlePressed()
	{
		rightThrottlePressed = true;
	}
	public void OnRightThrottleReleased()
	{
		rightThrottlePressed = false;
	}
	public void OnLeftButtonPressed()
	{
		leftButtonPressed = true;
	}
	public void OnLeftButtonReleased()
	{
		leftButtonPressed = false;
	}
	public void OnRightButtonPressed()
	{
		rightButtonPressed = true;
	}
	public void OnRightButtonReleased()
	{
		rightButtonPressed = false;
	}
}
