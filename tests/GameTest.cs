using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the static settings back to their defaults before each test, builds the example's game
/// scene and runs frames of one physics step each.
/// </summary>
public class GameTest {
	public GameTest() {
		GameStateManager.gameMode = GameMode.Endless;
		GameStateManager.difficultyMode = DifficultyMode.Easy;
		GameStateManager.location = Location.Highway;
		GameStateManager.timeOfDay = TimeOfDay.Noon;
		ControllerStates.steeringType = SteeringType.Tilt;
		ControllerStates.throttleType = ThrottleType.Auto;
		ControllerStates.invertControls = false;
		ControllerStates.detachBrakes = false;
		Globals.driveOnLeft = false;
		Globals.showWeatherEffects = true;
		Globals.starterKitAvailable = Globals.cashPromAvailable = Globals.goldPromAvailable = false;
		PlayerStats.extraLifeCount = 0f;
		Time.timeScale = 1f;
		Input.axes.Clear();
		Input.buttons.Clear();
		Input.acceleration = Vector3.zero;
	}

	protected static GameManager Build() {
		GameScene.Build();
		return GameManager.Instance;
	}

	protected static MotorMover Bike {
		get { return UnityEngine.Object.FindObjectOfType<MotorMover>(); }
	}

	protected static void Run(float seconds) {
		for(int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Engine.RunFrame(0.02f);
	}
}
