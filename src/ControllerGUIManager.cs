/*
 * Shows or hides on-screen control widgets to match the steering, throttle, invert and
 * detach-brakes settings in ControllerStates, setting every GameObject in each Inspector-assigned
 * list active or inactive. Start runs it once, and the same public method can be called again to
 * refresh. The left and right sides use mirrored rules in which invertControls swaps which side
 * holds the handle, arrows or pedals. A buttons-with-auto-throttle layout overrides all the other
 * rules.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerGUIManager : SingleMonoBehaviour<ControllerGUIManager> {
	// all control game objects
	public List<GameObject> goTiltList;
	public List<GameObject> goGamepadList;
	
	public List<GameObject> goLeftHandleList;
	public List<GameObject> goLeftArrowLeftList;
	public List<GameObject> goLeftArrowRightList;
	public List<GameObject> goLeftThrottleBrakeList;
	public List<GameObject> goLeftBigBrakeList;
	public List<GameObject> goLeftBrakeList;
	public List<GameObject> goLeftBigThrottleList;
	public List<GameObject> goLeftThrottleList;
	
	public List<GameObject> goRightHandleList;
	public List<GameObject> goRightArrowLeftList;
	public List<GameObject> goRightArrowRightList;
	public List<GameObject> goRightThrottleBrakeList;
	public List<GameObject> goRightBigBrakeList;
	public List<GameObject> goRightBrakeList;
	public List<GameObject> goRightBigThrottleList;
	public List<GameObject> goRightThrottleList;
	
	public List<GameObject> goBottomBrakeList;
	
	void Start () {
		AdjustControllerGUI();
	}

    public void AdjustControllerGUI()
    {
		// Buttons steering with auto throttle is a separate layout. Only the left panel's left
		// arrow, the right panel's right arrow and the bottom brake are shown, and every other
		// list is hidden.
		bool throttleAutoButtonsControl = ControllerStates.steeringType == SteeringType.Buttons && ControllerStates.throttleType == ThrottleType.Auto;

		// 1st state: controller selected from options
		foreach(GameObject go in goTiltList){go.SetActive(!throttleAutoButtonsControl && ControllerStates.steeringType == SteeringType.Tilt);}
		foreach(GameObject go in goGamepadList){go.SetActive(!throttleAutoButtonsControl && ControllerStates.steeringType == SteeringType.Gamepad);}
		
		// 2nd state: object when to be shown
		foreach(GameObject go in goLeftHandleList){go.SetActive(!throttleAutoButtonsControl && ControllerStates.steeringType == SteeringType.Handlebar && !ControllerStates.invertControls);}
		foreach(GameObject go in goLeftArrowLeftList){go.SetActive(throttleAutoButtonsControl || (ControllerStates.steeringType == SteeringType.Buttons && !ControllerStates.invertControls));}
		foreach(GameObject go in goLeftArrowRightList){go.SetActive(!throttleAutoButtonsControl && ControllerStates.steeringType == SteeringType.Buttons && !ControllerStates.invertControls);}
		
		// The left pedal area is used when controls are inverted, or on both sides with Tilt plus
		// detached brakes. Gamepad never shows it.
		bool condition = ControllerStates.steeringType != SteeringType.Gamepad && 
						(ControllerStates.invertControls || 
						(ControllerStates.steeringType == SteeringType.Tilt && ControllerStates.detachBrakes));
		foreach(GameObject go in goLeftThrottleBrakeList){go.SetActive(throttleAutoButtonsControl ? false : condition);}
		
		// A big brake fills the left pedal area when throttle is auto. It also does so with
		// detached tilt brakes when not inverted, in which case the brake sits left and the
		// throttle right.
		bool bigBrakeCondition = condition && (ControllerStates.throttleType == ThrottleType.Auto ||
								  (ControllerStates.steeringType == SteeringType.Tilt && ControllerStates.detachBrakes && !ControllerStates.invertControls));
		foreach(GameObject go in goLeftBigBrakeList){go.SetActive(throttleAutoButtonsControl ? false : bigBrakeCondition);}
		
		bool bigThrottleCondition = condition && ControllerStates.throttleType == ThrottleType.Manual && 
					(ControllerStates.steeringType == SteeringType.Tilt && ControllerStates.detachBrakes &&ControllerStates.invertControls); 
		foreach(GameObject go in goLeftBigThrottleList){go.SetActive(throttleAutoButtonsControl ? false : bigThrottleCondition);}
		
		// The small brake and throttle pair appears only with manual throttle when neither big
		// widget was chosen. For example, Handlebar, manual, inverted gives condition true and
		// both big conditions false, so both small buttons show on the left.
		foreach(GameObject go in goLeftBrakeList){go.SetActive(!throttleAutoButtonsControl && condition && !bigBrakeCondition && 
										!bigThrottleCondition && ControllerStates.throttleType == ThrottleType.Manual);}
		foreach(GameObject go in goLeftThrottleList){go.SetActive(!throttleAutoButtonsControl && condition && !bigBrakeCondition && 
										!bigThrottleCondition && ControllerStates.throttleType == ThrottleType.Manual);}
		
		
		
		
		foreach(GameObject go in goRightHandleList){go.SetActive(!throttleAutoButtonsControl && ControllerStates.steeringType == SteeringType.Handlebar && ControllerStates.invertControls);}
		foreach(GameObject go in goRightArrowLeftList){go.SetActive(!throttleAutoButtonsControl && ControllerStates.steeringType == SteeringType.Buttons && ControllerStates.invertControls);}
		foreach(GameObject go in goRightArrowRightList){go.SetActive(throttleAutoButtonsControl || (ControllerStates.steeringType == SteeringType.Buttons && ControllerStates.invertControls));}
		
		// condition, bigBrakeCondition and bigThrottleCondition are reused for the right side, so
		// every left list must be set before they are reassigned here.
		condition = ControllerStates.steeringType != SteeringType.Gamepad && 
					(!ControllerStates.invertControls || 
					(ControllerStates.steeringType == SteeringType.Tilt && ControllerStates.detachBrakes));
		foreach(GameObject go in goRightThrottleBrakeList){go.SetActive(throttleAutoButtonsControl ? false : condition);}
		
		bigBrakeCondition = condition && (ControllerStates.throttleType == ThrottleType.Auto ||
						(ControllerStates.steeringType == SteeringType.Tilt && ControllerStates.detachBrakes && ControllerStates.invertControls));
		foreach(GameObject go in goRightBigBrakeList){go.SetActive(throttleAutoButtonsControl ? false : bigBrakeCondition);}
		
		bigThrottleCondition = condition && ControllerStates.throttleType == ThrottleType.Manual && 
					(ControllerStates.steeringType == SteeringType.Tilt && ControllerStates.detachBrakes && !ControllerStates.invertControls);
		// Worked case: Tilt, detachBrakes, manual and not inverted gives a big brake on the left
		// and a big throttle on the right, with no small pedals. Setting invertControls swaps the
		// two.
		foreach(GameObject go in goRightBigThrottleList){go.SetActive(throttleAutoButtonsControl ? false : bigThrottleCondition);}
		foreach(GameObject go in goRightBrakeList){go.SetActive(!throttleAutoButtonsControl && condition && !bigBrakeCondition && 
										!bigThrottleCondition && ControllerStates.throttleType == ThrottleType.Manual);}
		foreach(GameObject go in goRightThrottleList){go.SetActive(!throttleAutoButtonsControl && condition && !bigBrakeCondition && 
										!bigThrottleCondition && ControllerStates.throttleType == ThrottleType.Manual);}
		
		
		// The bottom brake appears only in the buttons-with-auto-throttle layout.
		foreach(GameObject go in goBottomBrakeList){go.SetActive(throttleAutoButtonsControl);}	
	}
}
