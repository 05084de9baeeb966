/*
 * Checks how the input controller turns the d-pad, stick, buttons, handlebar and device tilt into
 * its tilt, gas and brake fields, and which control objects the GUI manager shows for each set of
 * options. Each test builds the game scene, then sets the static ControllerStates options and the
 * stub Input values. Options changed after Build take effect once frames run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlsTests : GameTest {
	/// <summary>
	/// Every source gets a different value at the same time, so the tilt shows which one is read. A
	/// d-pad of −0.5 passes through. A zero d-pad leaves the stick's 0.8 to give 0.7. An x
	/// acceleration of 0.1 gives 0.5, the handlebar copies 0.4, and the right button gives 1.
	/// </summary>
	[Theory]
	[InlineData(SteeringType.Gamepad, 0f, 0.7f)]
	[InlineData(SteeringType.Gamepad, -0.5f, -0.5f)]
	[InlineData(SteeringType.Tilt, 0f, 0.5f)]
	[InlineData(SteeringType.Handlebar, 0f, 0.4f)]
	[InlineData(SteeringType.Buttons, 0f, 1f)]
	public void SteeringFollowsTheChosenControl(SteeringType steering, float dpad, float tilt) {
		Build();
		InputController input = InputController.Instance;
		ControllerStates.steeringType = steering;
		Input.axes["HorizontalDpad_Android"] = dpad;
		Input.axes["HorizontalStick_Android"] = 0.8f;
		Input.acceleration = new Vector3(0.1f, 0f, 0f);
		input.isHandlebarPressed = true;
		input.handlebarTilt = 0.4f;
		input.OnRightButtonPressed();
		Run(1f);
		Assert.Equal(tilt, input.tilt, 3);
	}

	[Fact]
	public void ThrottleWaitsForTheCountdownThenFollowsTheThrottleType() {
		Build();
		InputController input = InputController.Instance;
		Run(1f);
		Assert.False(input.gasPressed);
		// Under Auto throttle, gas stays off during the countdown and is on at 3.1 seconds.
		Run(2.1f);
		Assert.True(input.gasPressed);
		input.OnLeftBrakePressed();
		Run(0.02f);
		Assert.True(input.brakePressed);
		Assert.False(input.gasPressed);
		input.OnLeftBrakeReleased();
		ControllerStates.throttleType = ThrottleType.Manual;
		Run(0.02f);
		Assert.False(input.gasPressed);
		input.OnLeftThrottlePressed();
		Run(0.02f);
		Assert.True(input.gasPressed);
		// With Gamepad steering the on-screen throttle no longer counts, and only the
		// Throttle_Android button gives gas.
		ControllerStates.steeringType = SteeringType.Gamepad;
		Run(0.02f);
		Assert.False(input.gasPressed);
		Input.buttons["Throttle_Android"] = true;
		Run(0.02f);
		Assert.True(input.gasPressed);
	}

	[Fact]
	public void HandlebarPressAndDragSetTheTiltAndTheBarTurns() {
		Build();
		ControllerStates.steeringType = SteeringType.Handlebar;
		GameObject bar = ControllerGUIManager.Instance.goLeftHandleList[0];
		InputController input = InputController.Instance;
		Run(0.02f);
		// An x offset of +25 from 640 gives tilt 0.5, and −100 gives −1, the end of the range. At
		// −1 the bar turns 15 degrees about z.
		UICamera.lastEventPosition = new Vector2(640f + 25f, 360f);
		bar.SendMessage("OnPress", true);
		Assert.Equal(0.5f, input.handlebarTilt, 3);
		UICamera.lastEventPosition = new Vector2(640f - 100f, 360f);
		bar.SendMessage("OnDrag", new Vector2(-125f, 0f));
		Assert.Equal(-1f, input.handlebarTilt);
		Run(1f);
		Assert.Equal(-1f, input.tilt, 3);
		Assert.Equal(Quaternion.Euler(0f, 0f, 15f).z, bar.transform.localRotation.z, 3);
		bar.SendMessage("OnPress", false);
		Run(1f);
		Assert.Equal(0f, input.tilt, 3);
	}

	[Theory]
	[InlineData(SteeringType.Buttons, ThrottleType.Auto, false, false, "Left Arrow Left,Right Arrow Right,Bottom Brake")]
	[InlineData(SteeringType.Tilt, ThrottleType.Manual, false, true, "Tilt Hint,Left Pads,Left Big Brake,Right Pads,Right Big Throttle")]
	[InlineData(SteeringType.Tilt, ThrottleType.Manual, true, true, "Tilt Hint,Left Pads,Left Big Throttle,Right Pads,Right Big Brake")]
	[InlineData(SteeringType.Handlebar, ThrottleType.Manual, false, false, "Left Handlebar,Right Pads,Right Brake,Right Throttle")]
	[InlineData(SteeringType.Buttons, ThrottleType.Manual, true, false, "Left Pads,Left Brake,Left Throttle,Right Arrow Left,Right Arrow Right")]
	[InlineData(SteeringType.Gamepad, ThrottleType.Auto, false, false, "Gamepad Hint")]
	public void ControlsLayoutMatchesTheOptionsWhenTheSceneStarts(SteeringType steering, ThrottleType throttle, bool invert, bool detach, string shown) {
		Build();
		ControllerStates.steeringType = steering;
		ControllerStates.throttleType = throttle;
		ControllerStates.invertControls = invert;
		ControllerStates.detachBrakes = detach;
		Run(0.02f);
		// Takes the first object of each public List<GameObject> field, in the order GetFields
		// returns them, and joins the names of the active ones. Adding such a field therefore
		// changes every expected string.
		IEnumerable<GameObject> controls = typeof(ControllerGUIManager).GetFields()
			.Where(field => field.FieldType == typeof(List<GameObject>)).Select(field => ((List<GameObject>)field.GetValue(ControllerGUIManager.Instance))[0]);
		Assert.Equal(shown, string.Join(",", controls.Where(go => go.activeSelf).Select(go => go.name)));
	}
}
