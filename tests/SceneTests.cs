/*
 * Checks behaviour around the runs: the menu camera tween, the screen fade, weather and lighting,
 * scene changes, pausing with audio fades, the Utility helpers, settings read at launch and two
 * rotators. Some tests build the game scene. Others load a level by name and add one component to
 * a new GameObject.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest {
	[Fact]
	public void MenuCameraMoveQueuedBeforeTheFirstFrameRunsWithButtonsBlocked() {
		Application.LoadLevel("menuScene");
		CameraTweener cam = new GameObject("Menu Camera").AddComponent<CameraTweener>();
		cam.farPosition = new Vector3(0f, 0f, -10f);
		cam.normalPosition = new Vector3(0f, 0f, -6f);
		cam.closePosition = new Vector3(0f, 0f, -2f);
		// Both moves are queued before the first frame. The camera stays at −10 through that frame
		// and the 0.2-second delay, is between −9 and −3 at 0.5 seconds, and reaches −2 by 0.8
		// seconds. Buttons stay blocked for one animationDuration of unscaled time.
		cam.MoveToNormal(0f, false);
		cam.MoveToClose(0.2f, true);
		Engine.RunFrame(0.02f);
		Assert.Equal(-10f, cam.transform.localPosition.z);
		Assert.Equal(Time.unscaledTime + MenuGlobals.animationDuration, MenuGlobals.buttonsUnblockTime, 3);
		Run(0.2f);
		Assert.Equal(-10f, cam.transform.localPosition.z, 2);
		Run(0.3f);
		Assert.InRange(cam.transform.localPosition.z, -9f, -3f);
		Run(0.3f);
		Assert.Equal(-2f, cam.transform.localPosition.z, 3);
		// At timeScale 0 the move to far still ends within 0.6 seconds, so the tween runs on
		// unscaled time.
		Time.timeScale = 0f;
		cam.MoveToFar(0f, false);
		Run(0.6f);
		Assert.Equal(-10f, cam.transform.localPosition.z, 3);
	}

	[Fact]
	public void FadeRunsToTheEndColourThenItsObjectIsDestroyed() {
		Application.LoadLevel("gameScene");
		GUIDrawer fade = new GameObject("Fade").AddComponent<GUIDrawer>();
		fade.duration = 1f;
		// With a one-second duration, alpha is 0.5 at half a second and 0 by 1.9 seconds. The
		// object is destroyed between 1.9 and 2.1 seconds.
		Run(0.5f);
		Assert.Equal(0.5f, GUI.color.a, 2);
		Run(1.4f);
		Assert.Equal(0f, GUI.color.a);
		Assert.True(fade != null);
		Run(0.2f);
		Assert.True(fade == null);
	}

	[Theory]
	[InlineData(TimeOfDay.Noon, Location.Highway, "Clear", 0.85f, true, SunOrientation.Left, -10f)]
	[InlineData(TimeOfDay.Evening, Location.City, "Sunset", 0.55f, false, SunOrientation.Right, 10f)]
	[InlineData(TimeOfDay.Night, Location.Desert, "Stars", 0.35f, false, SunOrientation.Middle, 0f)]
	public void WeatherFollowsTimeOfDayAndLocation(TimeOfDay time, Location location, string sky, float carGrey, bool flare, SunOrientation sun, float sunYaw) {
		GameStateManager.timeOfDay = time;
		GameStateManager.location = location;
		Build();
		WeatherManager weather = WeatherManager.Instance;
		SceneObjectHolder holder = SceneObjectHolder.Instance;
		// Only the list at index (int)location gets the diffuse colour, and the others stay white,
		// so this order has to match the Location values.
		List<Material>[] byLocation = { weather.affectedMaterialsForHighway, weather.affectedMaterialsForDesert, weather.affectedMaterialsForCity, weather.affectedMaterialsForWinter };
		foreach(List<Material> materials in byLocation) materials.Add(new Material());
		Material echo = new Material();
		weather.affectedMaterialsEchoLogin.Add(echo);
		// The light's yaw follows the first weather's sun orientation: Left gives −10, Right 10
		// and Middle 0 degrees.
		weather.weatherList[0].sunOrientation = weather.eveningWeatherList[0].sunOrientation = weather.nightWeatherList[0].sunOrientation = sun;
		Run(0.02f);

		Weather active = weather.GetActiveWeather();
		Assert.Equal(sky, active.weatherName);
		Assert.Same(Resources.Load("_Skybox/SkyboxMat_" + sky), holder.skyObject.GetComponent<Renderer>().material);
		Assert.Equal(active.bottomColor, holder.skyCamera.GetComponent<Camera>().backgroundColor);
		Assert.Equal(active.fogColor, RenderSettings.fogColor);
		Assert.Equal(active.ambientColor, RenderSettings.ambientLight);
		Assert.Equal(Quaternion.Euler(0f, sunYaw, 0f).y, holder.directionalLight.transform.localRotation.y, 3);
		Assert.Equal(carGrey, weather.affectedMaterialsCars[0].color.r, 3);
		Assert.Equal(active.diffuseColor, weather.affectedMaterialsCommon[0].color);
		// The echo vector is the diffuse colour times 0.4 with w at 1. The car grey is 0.85 at
		// noon, 0.55 in the evening and 0.35 at night.
		Assert.Equal(new Vector4(active.diffuseColor.r * 0.4f, active.diffuseColor.g * 0.4f, active.diffuseColor.b * 0.4f, 1f), echo.vectors["_echoRGBA"]);
		for(int i = 0; i < byLocation.Length; i++) Assert.Equal(i == (int)location ? active.diffuseColor : Color.white, byLocation[i][0].color);
		Assert.Equal(flare, holder.lensFlare.activeSelf);
		Assert.Equal(flare, GameStateManager.isLensFlareActive);
	}

	[Fact]
	public void WeatherEffectsBringRainOrInWinterSnow() {
		GameStateManager.location = Location.Winter;
		Build();
		Globals.showWeatherEffects = true;
		bool snowed = false, rained = false;
		// Over 100 draws, Winter gives snow and never rain, and the highway gives rain and never
		// snow. rained carries over from the first loop, which left it false.
		for(int i = 0; i < 100; i++) {
			WeatherManager.Instance.SetRandomWeather();
			snowed |= GameStateManager.isSnowing;
			rained |= GameStateManager.isRaining;
		}
		Assert.True(snowed && !rained);
		GameStateManager.location = Location.Highway;
		snowed = false;
		for(int i = 0; i < 100; i++) {
			WeatherManager.Instance.SetRandomWeather();
			snowed |= GameStateManager.isSnowing;
			rained |= GameStateManager.isRaining;
		}
		Assert.True(rained && !snowed);
		Globals.showWeatherEffects = false;
		WeatherManager.Instance.SetRandomWeather();
		Assert.False(GameStateManager.isRaining || GameStateManager.isSnowing);
	}

	[Theory]
	[InlineData(Location.Highway, TimeOfDay.Noon, "gameHighwayDay")]
	[InlineData(Location.Desert, TimeOfDay.Night, "gameDesertNight")]
	[InlineData(Location.City, TimeOfDay.Evening, "gameCityDay")]
	[InlineData(Location.Winter, TimeOfDay.Night, "gameWinterNight")]
	public void StartGameGoesThroughTheLoadingSceneToTheRightGameScene(Location location, TimeOfDay time, string scene) {
		Build();
		AudioSource music = AudioManager.Instance.musicSource;
		GameStateManager.location = location;
		GameStateManager.timeOfDay = time;
		// The scene name comes from location and time, though the City in the evening maps to
		// gameCityDay. The music stops and the loading scene comes first.
		Utility.StartGame();
		Assert.False(music.isPlaying);
		Assert.Equal(scene, Globals.sceneToBeLoaded);
		Assert.Equal("loadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void PauseHoldsTheRunAndFadesTheAudioResumeBringsThemBack() {
		Build();
		AudioManager audio = AudioManager.Instance;
		Run(4f);
		float z = Bike.GetPosZ();
		// A full pause holds the bike and fades music and effects to 0 within a second.
		// PauseGame(false) fades only the effects.
		Utility.PauseGame();
		Assert.True(Utility.IsGamePaused());
		Run(1f);
		Assert.Equal(z, Bike.GetPosZ(), 2);
		Assert.Equal(0f, audio.musicSource.volume, 3);
		Assert.Equal(0f, audio.sfxSources[0].volume, 3);
		Utility.ResumeGame();
		Run(1f);
		Assert.True(Bike.GetPosZ() > z + 10f);
		Assert.Equal(1f, audio.musicSource.volume, 3);
		Utility.PauseGame(false);
		Run(1f);
		Assert.Equal(1f, audio.musicSource.volume, 3);
		Assert.Equal(0f, audio.sfxSources[0].volume, 3);
		Utility.ResumeGame();
		Run(1f);
		Assert.Equal(1f, audio.sfxSources[0].volume, 3);
	}

	[Fact]
	public void NumberHelpersGiveTheValuesTheirCommentsGive() {
		// The invariant culture fixes the comma group separator that the IntToStr strings expect.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal(62.1371f, Utility.KmhToMph(100f), 3);
		Assert.Equal("1,234,567", Utility.IntToStr(1234567));
		Assert.Equal("0", Utility.IntToStr(0));
		// Hours do not wrap at 24: 360000 seconds gives 100:00:00.
		Assert.Equal("01:02:05", Utility.SecondsToStr(3725));
		Assert.Equal("100:00:00", Utility.SecondsToStr(360000));
		Assert.True(Utility.CompareColorEquality(new Color(0.5f, 0.5f, 0.5f), Color.gray));
		Assert.False(Utility.CompareColorEquality(Color.white, new Color(1f, 1f, 1f, 0f)));
		GameStateManager.usedLifeCount = 2;
		Assert.Equal(5, Utility.GetContinuePrice());
		PlayerStats.hasPermanentDoubleCash = true;
		Assert.Equal(600, Utility.CalculateLevelAwardCash(3));
		PlayerStats.hasPermanentDoubleCash = false;
		Assert.Equal(300, Utility.CalculateLevelAwardCash(3));
		Assert.Equal(1, Utility.CalculateLevelAwardGold(9));
		Assert.Equal(2, Utility.CalculateLevelAwardGold(10));
		Assert.Equal(8020, Utility.CalculateExpToNextLevel(2));
		Assert.Equal(5650, Utility.CalculateExpRewardForMission(0, 0));
		// An argument of 0 gives 5650 = 4500 + 1 × 1050 + 1 × 100, the same form with 1 where the
		// next line has 43.
		Assert.Equal(4500 + 43 * 1050 + 43 * 43 * 100, Utility.CalculateExpRewardForMission(1, 0));
		Globals.graphicsQuality = GraphicsQuality.Medium;
		Assert.False(Utility.IsGfxQualityAllowed(GraphicsQuality.High));
		Assert.True(Utility.IsGfxQualityAllowed(GraphicsQuality.Low));
	}

	[Fact]
	public void LaunchLoadsTheSavedSettingsGlovesGuestAvatarAndQuality() {
		PlayerPrefs.SetInt("steeringType", (int)SteeringType.Buttons);
		PlayerPrefs.SetInt("gloveOwned2", 1);
		Build();
		// Changing the saved steering after Build leaves the value read at launch. Gloves 0 and
		// the saved 2 are owned, and glove 1 is not.
		PlayerPrefs.SetInt("steeringType", (int)SteeringType.Tilt);
		Assert.Equal(SteeringType.Buttons, ControllerStates.steeringType);
		Assert.True(Globals.gloveOwningList[0] && !Globals.gloveOwningList[1] && Globals.gloveOwningList[2]);
		Assert.True(TPGameServicesManager.isAvatarGuest);
		Assert.Equal("Guest", TPGameServicesManager.avatarName);
		Assert.Equal(1, QualitySettings.qualityLevel);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.False(Globals.showWeatherEffects);
	}

	[Fact]
	public void WindmillAndExampleRotatorTurnWithTime() {
		Application.LoadLevel("gameDesertDay");
		GameObject mill = new GameObject("Windmill");
		mill.AddComponent<WindMillRotator>().rotatorTrans = mill.transform;
		CodeStage.AntiCheat.Examples.ActRotatorExample rotator = new GameObject("Rotator").AddComponent<CodeStage.AntiCheat.Examples.ActRotatorExample>();
		// After one second the windmill has turned 150 degrees about y and the example rotator 5
		// degrees. Only the y components are compared.
		Run(1f);
		Assert.Equal(Quaternion.Euler(0f, 150f, 0f).y, mill.transform.localRotation.y, 3);
		Assert.Equal(Quaternion.Euler(0f, 5f, 0f).y, rotator.transform.localRotation.y, 3);
	}
}
