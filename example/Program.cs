// The start: plays the engine's part. It places the assets, builds the game scene as the editor
// would hold it, runs frames and prints what the run does.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameScene {
	private static List<GameObject> Control(string name) {
		return new List<GameObject> { new GameObject(name) };
	}

	private static UILabel Label(string name) {
		return new GameObject(name).AddComponent<UILabel>();
	}

	private static Weather Sky(string name, bool effects) {
		return new Weather { weatherName = name, hasWeatherEffects = effects };
	}

	private static TrafficSegment Segment(string name, float[] lanes, float[] oppositeLanes) {
		return new TrafficSegment { name = name, lanes = new List<float>(lanes), oppositeLanes = new List<float>(oppositeLanes) };
	}

	/// <summary>
	/// Loads the game scene: the start class, every manager with its Inspector fields, and the
	/// handlebar widget. GameManager wakes last, as it reads the others in its Awake.
	/// </summary>
	public static void Build() {
		Application.LoadLevel("gameScene");
		Screen.width = 1280;
		Screen.height = 720;
		GameObject bike = new GameObject("Bike");
		bike.AddComponent<MotorMover>();
		Resources.Place("_Bikes/Ingame/Bike", bike);
		Resources.Place("CheckPoint", new GameObject("CheckPoint"));
		Resources.Place("FinishLine", new GameObject("FinishLine"));
		foreach(string sky in new string[] { "Clear", "Sunset", "Stars" }) {
			Resources.Place("_Skybox/SkyboxMat_" + sky, new Material());
		}

		new GameObject("Startup").AddComponent<StartupManager>();
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<MotorManager>().motorProperties.Add(new MotorProperties { prefabName = "Bike", lifeCount = 3 });
		managers.AddComponent<MissionManager>().missions.Add(new Mission { missionType = MissionType.Finish_in_Time, duration = 60f, totalDistanceInMeters = 1200, cpCount = 2, timeForGold = 20f });
		TrafficManager traffic = managers.AddComponent<TrafficManager>();
		traffic.trafficSegments.Add(Segment("City_OneWay", new float[] { 1.48f, 4.44f }, new float[0]));
		traffic.trafficSegments.Add(Segment("City_TwoWay", new float[] { 1.48f, 4.44f }, new float[] { -1.48f, -4.44f }));
		traffic.trafficSegments.Add(Segment("Generic_OneWay", new float[] { 1.48f, 4.44f, 7.4f }, new float[0]));
		traffic.trafficSegments.Add(Segment("Generic_TwoWay", new float[] { 1.48f, 4.44f }, new float[] { -1.48f, -4.44f }));

		AudioManager audio = managers.AddComponent<AudioManager>();
		audio.musicSource = new GameObject("Music").AddComponent<AudioSource>();
		audio.sfxSources.Add(new GameObject("Engine Sound").AddComponent<AudioSource>());

		SceneObjectHolder holder = managers.AddComponent<SceneObjectHolder>();
		holder.skyCamera = new GameObject("Sky Camera");
		holder.skyCamera.AddComponent<Camera>();
		holder.skyObject = new GameObject("Sky");
		holder.skyObject.AddComponent<Renderer>();
		holder.directionalLight = new GameObject("Directional Light");
		holder.lensFlare = new GameObject("Lens Flare");

		WeatherManager weather = managers.AddComponent<WeatherManager>();
		weather.weatherList.Add(Sky("Clear", true));
		weather.eveningWeatherList.Add(Sky("Sunset", true));
		weather.nightWeatherList.Add(Sky("Stars", false));
		weather.nightWeatherList[0].hasLensFlare = false;
		weather.affectedMaterialsCars.Add(new Material());
		weather.affectedMaterialsCommon.Add(new Material());

		InGameHUDManager hud = managers.AddComponent<InGameHUDManager>();
		hud.countdownLabel = Label("Countdown");
		hud.comboLabel = Label("Combo");
		hud.closeCallLeftLabel = Label("Close Call Left");
		hud.closeCallRightLabel = Label("Close Call Right");
		hud.closeCallCenterLabel = Label("Close Call Center");
		hud.gameOverPanel = new GameObject("Game Over Panel");
		hud.gameOverPanel.SetActive(false);

		managers.AddComponent<InputController>();
		ControllerGUIManager controls = managers.AddComponent<ControllerGUIManager>();
		controls.goTiltList = Control("Tilt Hint");
		controls.goGamepadList = Control("Gamepad Hint");
		controls.goLeftHandleList = Control("Left Handlebar");
		controls.goLeftArrowLeftList = Control("Left Arrow Left");
		controls.goLeftArrowRightList = Control("Left Arrow Right");
		controls.goLeftThrottleBrakeList = Control("Left Pads");
		controls.goLeftBigBrakeList = Control("Left Big Brake");
		controls.goLeftBrakeList = Control("Left Brake");
		controls.goLeftBigThrottleList = Control("Left Big Throttle");
		controls.goLeftThrottleList = Control("Left Throttle");
		controls.goRightHandleList = Control("Right Handlebar");
		controls.goRightArrowLeftList = Control("Right Arrow Left");
		controls.goRightArrowRightList = Control("Right Arrow Right");
		controls.goRightThrottleBrakeList = Control("Right Pads");
		controls.goRightBigBrakeList = Control("Right Big Brake");
		controls.goRightBrakeList = Control("Right Brake");
		controls.goRightBigThrottleList = Control("Right Big Throttle");
		controls.goRightThrottleList = Control("Right Throttle");
		controls.goBottomBrakeList = Control("Bottom Brake");

		GameObject handlebar = controls.goLeftHandleList[0];
		handlebar.AddComponent<UIWidget>().width = 200;
		UIHandlebar bar = handlebar.AddComponent<UIHandlebar>();
		bar.thumbParentTrans = new GameObject("Thumb Parent").transform;
		bar.thumbTrans = new GameObject("Thumb").transform;
		bar.thumbTrans.parent = bar.thumbParentTrans;
		UICamera.currentCamera = new GameObject("UI Camera").AddComponent<Camera>();

		GameObject game = new GameObject("Game");
		game.SetActive(false);
		GameManager gameManager = game.AddComponent<GameManager>();
		gameManager.checkPointPrefab = (GameObject)Resources.Load("CheckPoint");
		gameManager.finishLinePrefab = (GameObject)Resources.Load("FinishLine");
		game.SetActive(true);
	}

	public static void Main() {
		Time.fixedDeltaTime = 0.02f;
		Input.acceleration = new Vector3(0.02f, 0f, -1f);
		Build();
		Console.WriteLine("Run: " + GameStateManager.gameMode + ", " + GameStateManager.location + " at " + GameStateManager.timeOfDay + ", " + GameStateManager.difficultyMode + " traffic");
		GameManager game = GameManager.Instance;
		for(int frame = 1; frame <= 60 * 20; frame++) {
			Engine.RunFrame(1f / 60f);
			if(frame % 60 != 0) continue;
			MotorMover bike = UnityEngine.Object.FindObjectOfType<MotorMover>();
			Console.WriteLine(string.Format("{0,3} s  speed {1,5:0} km/h  distance {2,6:0} m  score {3,7}  combo {4}  time left {5:0.0} s{6}",
				frame / 60, bike.GetSpeedKmh(), game.distanceInMeters, Utility.IntToStr((int)game.GetScore()), game.combo, game.timeLeft,
				game.isOnFirstCountdown ? "  (countdown " + InGameHUDManager.Instance.countdownLabel.text + ")" : ""));
		}
		Console.WriteLine(string.Format("Summary: {0:0} m in {1:0} s, top speed {2:0} km/h, score {3}, lives {4}, weather {5}",
			game.distanceInMeters, game.gamePlayTime, game.maxSpeedAchieved, Utility.IntToStr((int)game.GetScore()), GameStateManager.lifeCount,
			WeatherManager.Instance.GetActiveWeather().weatherName));
	}
}
