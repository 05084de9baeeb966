/*
 * Follows a run in the game scene: the countdown, the start lane and road borders, score per
 * physics step, combos, close-call bonuses, promotion timers and how each game mode ends. Each
 * test sets static mode, location, difficulty or player values before Build, which reads them. It
 * then runs 0.02-second frames and checks the game manager, the bike and the HUD.
 */
using System;
using UnityEngine;
using Xunit;

public class RunTests : GameTest {
	[Fact]
	public void RunStartsAndRidesAfterTheCountdown() {
		GameStateManager.gameMode = GameMode.Mission;
		PlayerStats.extraLifeCount = 2.7f;
		// These counters are statics kept across tests, so the checks compare against values read
		// before Build.
		int played = Globals.gamesPlayed, adRequests = PopupAddManager.interstitialRequests;
		GameManager game = Build();

		Assert.Equal(1.48092f, Bike.transform.position.x);
		Assert.Equal(5, GameStateManager.lifeCount);
		Assert.Equal(60f, game.timeLeft);
		Assert.Equal(played + 1, Globals.gamesPlayed);
		Assert.Equal(PlayerStats.gamesPlayedAfterLastAd, PlayerPrefs.GetInt("gamesPlayedAfterLastAd", -1));
		// At 2.9 seconds the countdown still holds the bike and the clock. By 4.1 seconds the bike
		// is riding, the weather is Clear and one more interstitial ad has been requested.
		Run(2.9f);
		Assert.Equal(0f, Bike.curSpeed);
		Assert.Equal(60f, game.timeLeft);
		Run(1.2f);
		Assert.False(game.isOnFirstCountdown);
		Assert.True(Bike.curSpeed > 10f && game.distanceInMeters > 0f && game.timeLeft < 60f);
		Assert.Equal("Clear", WeatherManager.Instance.GetActiveWeather().weatherName);
		Assert.Equal(adRequests + 1, PopupAddManager.interstitialRequests);
		Assert.Equal("gameScene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(Location.City, DifficultyMode.Easy, "City_OneWay", -0.2f, 6.12f)]
	[InlineData(Location.City, DifficultyMode.Hard, "City_TwoWay", -6.12f, 6.12f)]
	[InlineData(Location.Highway, DifficultyMode.Normal, "Generic_TwoWay", -0.2f, 6.12f)]
	[InlineData(Location.Winter, DifficultyMode.Easy, "Generic_OneWay", -0.2f, 9.08f)]
	public void TrafficSegmentAndBordersFollowLocationAndDifficulty(Location location, DifficultyMode difficulty, string segment, float left, float right) {
		// Easy difficulty, and Normal on the highway, put the left border at −0.2, while Hard puts
		// it at −6.12. Winter moves the right border out to 9.08.
		GameStateManager.location = location;
		GameStateManager.difficultyMode = difficulty;
		Build();
		Assert.Equal(segment, TrafficManager.Instance.GetTrafficSegment().name);
		Assert.Equal(left, GameStateManager.terrainLeftBorder, 3);
		Assert.Equal(right, GameStateManager.terrainRightBorder, 3);
	}

	[Theory]
	[InlineData(false, -6.12f)]
	[InlineData(true, 6.12f)]
	public void BikeSteersIntoTheOppositeLanesUpToTheBorder(bool driveOnLeft, float borderX) {
		GameStateManager.difficultyMode = DifficultyMode.Hard;
		Globals.driveOnLeft = driveOnLeft;
		Build();
		// The start x mirrors with the driving side: 1.48092 with the border at −6.12, and
		// −1.48092 with it at 6.12.
		Assert.Equal(-borderX / 6.12f * 1.48092f, Bike.transform.position.x, 3);
		Input.acceleration = new Vector3(driveOnLeft ? 0.5f : -0.5f, 0f, 0f);
		Run(5f);
		Assert.Equal(borderX, Bike.transform.position.x, 3);
		Assert.True(Bike.isOnOppositeLane);
	}

	[Theory]
	[InlineData(GameMode.Endless, 30f, false, false, ScoreBoostState.None, 0f)]
	[InlineData(GameMode.Endless, 80f, false, false, ScoreBoostState.None, 1f)]
	[InlineData(GameMode.Endless, 150f, false, false, ScoreBoostState.One, 1.4f)]
	[InlineData(GameMode.Endless, 150f, true, false, ScoreBoostState.Two, 1.8f)]
	[InlineData(GameMode.Endless, 80f, false, true, ScoreBoostState.Wheelie, 1.4f)]
	[InlineData(GameMode.Endless, 150f, false, true, ScoreBoostState.Wheelie, 2.8f)]
	[InlineData(GameMode.Endless, 150f, true, true, ScoreBoostState.Wheelie, 8f)]
	[InlineData(GameMode.Relax, 150f, true, false, ScoreBoostState.None, 1f)]
	public void EachStepScoresBySpeedAndBoost(GameMode mode, float kmh, bool opposite, bool wheelie, ScoreBoostState state, float factor) {
		// The expected gain per step is kmh³ × 4e-7 in Endless, or 7e-7 in other modes, times the
		// factor, within 10% or 0.04. At 150 km/h on the opposite lane: 3,375,000 × 4e-7 × 1.8 =
		// 2.43. Relax keeps the boost at None and the factor at 1.
		GameStateManager.gameMode = mode;
		GameManager game = Build();
		// One curSpeed unit is 2.5 km/h, so 150 km/h is 60, and the curSpeed of 100 used below is
		// 250 km/h.
		Bike.curSpeed = kmh / 2.5f;
		Bike.isOnOppositeLane = opposite;
		Bike.wheelieState = wheelie ? WheelieState.Wheeling : WheelieState.None;
		float score = game.GetScore();
		Run(0.02f);

		Assert.Equal(state, game.scoreBoostState);
		double perStep = Math.Pow(kmh, 3) * (mode == GameMode.Endless ? 0.0000004 : 0.0000007) * factor;
		Assert.Equal(perStep, game.GetScore() - score, Math.Max(perStep * 0.1, 0.04));
		// The maximum speed keeps only speeds above 40 km/h. The high-speed timer starts at 100
		// km/h, and the catwalker timer needs a wheelie at 150 km/h or more.
		Assert.Equal(kmh > 40f ? kmh : 0f, game.maxSpeedAchieved, 3);
		Assert.Equal(kmh >= 100f ? 0.02f : 0f, game.curHighSpeedTimer, 4);
		Assert.Equal(opposite ? 0.02f : 0f, game.curOpposingLaneTimer, 4);
		Assert.Equal(wheelie ? 0.02f : 0f, game.totalWheelieTimer, 4);
		Assert.Equal(wheelie && kmh >= 150f ? 0.02f : 0f, game.catwalkerTimer, 4);
	}

	[Fact]
	public void ComboDropsAfterThreeAndAHalfSecondsOrBelowOvertakeSpeed() {
		GameManager game = Build();
		Bike.curSpeed = 60f;
		game.CloseCall(true);
		game.CloseCall(true);
		// Combo 2 holds through 3.4 seconds and is gone by 3.6. At curSpeed 30 a new close call is
		// dropped within one step, while maxCombo keeps 2.
		Run(3.4f);
		Assert.Equal(2, game.combo);
		Run(0.2f);
		Assert.Equal(0, game.combo);
		game.CloseCall(true);
		Bike.curSpeed = 30f;
		Run(0.02f);
		Assert.Equal(0, game.combo);
		Assert.Equal(2, game.maxCombo);
	}

	[Fact]
	public void ScoreJumpAndOverSpeedSendTheGameToTheMenu() {
		GameManager game = Build();
		Bike.curSpeed = 100f;
		// Three hundred close calls at 250 km/h send the game to the loading scene, bound for the
		// menu, within 0.6 seconds.
		for(int i = 0; i < 300; i++) game.CloseCall(false);
		Run(0.6f);
		Assert.Equal("loadingScene", Application.loadedLevelName);
		Assert.Equal("menuScene", Globals.sceneToBeLoaded);

		Build();
		// A second Build at curSpeed 190 ends the run in one step.
		Bike.curSpeed = 190f;
		Run(0.02f);
		Assert.Equal(GameState.Finished, GameStateManager.gameState);
		Assert.Equal("loadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void PromotionTimersCountDownWhileAvailableUntilZero() {
		Globals.starterKitAvailable = Globals.goldPromAvailable = true;
		// Only available promotions count down. The starter kit goes from 10 to 9, the unavailable
		// cash promotion stays at 10, and gold goes from 0.01 to −0.01 in the first step and stops
		// there.
		PlayerStats.starterKitTime = 10f;
		PlayerStats.cashPromTime = 10f;
		PlayerStats.goldPromTime = 0.01f;
		Build();
		Run(1f);
		Assert.Equal(9f, PlayerStats.starterKitTime, 3);
		Assert.Equal(10f, PlayerStats.cashPromTime);
		Assert.Equal(-0.01f, PlayerStats.goldPromTime, 4);
	}

	[Fact]
	public void CloseCallsRaiseComboOvertakesAndScoreAndShowThePopup() {
		GameManager game = Build();
		InGameHUDManager hud = InGameHUDManager.Instance;
		Bike.curSpeed = 60f;
		float score = game.GetScore();
		// Three close calls at curSpeed 60 give combo 3, three overtakes and 600 more score, with
		// +300 in orange on the left popup. In Relax, a close call leaves the combo alone.
		for(int i = 0; i < 3; i++) game.CloseCall(true);

		Assert.Equal(3, game.combo);
		Assert.Equal(3, game.overtakeCount);
		Assert.Equal(0, game.overtakeCountOver200);
		Assert.Equal(600f, game.GetScore() - score, 0);
		Assert.Equal("3", hud.comboLabel.text);
		Assert.Equal("+300", hud.closeCallLeftLabel.text);
		Assert.Equal(hud.textOrangeColor, hud.closeCallLeftLabel.color);
		GameStateManager.gameMode = GameMode.Relax;
		game.CloseCall(true);
		Assert.Equal(3, game.combo);
	}

	[Theory]
	[InlineData(GameMode.Endless, true, false, 300f, "+300", false, 0f)]
	[InlineData(GameMode.Endless, true, true, 600f, "+600", true, 0f)]
	[InlineData(GameMode.TimeTrial, false, false, 100f, "+0.1", false, 0.1f)]
	[InlineData(GameMode.TimeTrial, false, true, 200f, "+0.3", true, 0.3f)]
	public void CloseCallBonusTimeAndPopupFollowLaneWheelieAndMode(GameMode mode, bool opposite, bool wheelie, float bonus, string text, bool wheelieColor, float timeAdded) {
		GameStateManager.gameMode = mode;
		GameManager game = Build();
		InGameHUDManager hud = InGameHUDManager.Instance;
		Bike.curSpeed = 100f;
		Bike.isOnOppositeLane = opposite;
		Bike.wheelieState = wheelie ? WheelieState.Wheeling : WheelieState.None;
		game.scoreBoostState = wheelie ? ScoreBoostState.Wheelie : ScoreBoostState.Two;
		float score = game.GetScore(), timeLeft = game.timeLeft;
		// At 250 km/h the close call counts as over 200. Endless adds 300 score on the opposite
		// lane, or 600 in a wheelie. Time Trial adds 100 or 200 score with 0.1 or 0.3 seconds,
		// shown in the wheelie colour or in green.
		game.CloseCall(false);

		Assert.Equal(bonus, game.GetScore() - score, 0);
		Assert.Equal(timeAdded, game.timeLeft - timeLeft, 3);
		Assert.Equal(text, hud.closeCallRightLabel.text);
		Assert.Equal(wheelieColor ? hud.textWheelieColor : hud.textGreenColor, hud.closeCallRightLabel.color);
		Assert.Equal(1, game.overtakeCountOver200);
	}

	[Fact]
	public void TimeTrialEndsOnceWhenTimeRunsOut() {
		GameStateManager.gameMode = GameMode.TimeTrial;
		Globals.needToShowTutorialTimeLeft = false;
		GameManager game = Build();
		Run(3.1f);
		// With 0.05 seconds left, the run finishes within 0.1 seconds, shows the game-over panel
		// and sets the tutorial flag. The bike's z stays put afterwards.
		game.timeLeft = 0.05f;
		Run(0.1f);
		Assert.Equal(GameState.Finished, GameStateManager.gameState);
		Assert.True(InGameHUDManager.Instance.gameOverPanel.activeSelf);
		Assert.True(Globals.needToShowTutorialTimeLeft);
		float z = Bike.GetPosZ();
		Run(0.5f);
		Assert.Equal(z, Bike.GetPosZ());
	}

	[Theory]
	[InlineData(MissionType.Finish_in_Time, 50f, true)]
	[InlineData(MissionType.Y_Distance_in_X_Secs, 70f, false)]
	[InlineData(MissionType.Y_MaxCombo_in_X_Secs, 50f, true)]
	[InlineData(MissionType.Y_Overtakes_in_X_Secs, 70f, false)]
	public void EachMissionTypeCompletesWithOrWithoutTheStar(MissionType type, float timeForGold, bool star) {
		GameStateManager.gameMode = GameMode.Mission;
		GameManager game = Build();
		Mission mission = MissionManager.Instance.GetSelectedMission();
		// The selected mission is edited in place with a target of 2. The target is then met by
		// combo, by overtakes or, for the other two types, by moving the bike to z 1200. A fresh
		// Build then reports the mission as completed before.
		mission.missionType = type;
		mission.timeForGold = timeForGold;
		mission.targetCount = 2;
		game.isOnFirstCountdown = false;
		Run(0.1f);
		Assert.False(game.isMissionCompleted);
		Bike.curSpeed = 60f;
		if(type == MissionType.Y_MaxCombo_in_X_Secs) game.combo = 2;
		else if(type == MissionType.Y_Overtakes_in_X_Secs) game.overtakeCount = 2;
		else Bike.transform.position = new Vector3(1.48f, 0f, 1200f);
		Run(0.1f);

		Assert.True(game.isMissionCompleted);
		Assert.Equal(star, game.isMissionCompletedWithStar);
		Assert.Equal(GameState.Finished, GameStateManager.gameState);
		Assert.True(Build().isMissionAlreadyCompletedBefore);
	}

	[Fact]
	public void CheckpointsAddTimeOnePerStepAndMissionTimeRunsOut() {
		GameStateManager.gameMode = GameMode.Mission;
		GameManager game = Build();
		game.isOnFirstCountdown = false;
		// At z 900 a checkpoint is passed in each of the first two steps: 60 + 10 − 0.02 = 69.98,
		// then 79.96, then 79.94 with no checkpoint. Running out of time afterwards ends the
		// mission uncompleted.
		Bike.transform.position = new Vector3(1.48f, 0f, 900f);
		Run(0.02f);
		Assert.Equal(69.98f, game.timeLeft, 3);
		Assert.Equal("+10", InGameHUDManager.Instance.closeCallCenterLabel.text);
		Run(0.02f);
		Assert.Equal(79.96f, game.timeLeft, 3);
		Run(0.02f);
		Assert.Equal(79.94f, game.timeLeft, 3);
		game.timeLeft = 0.01f;
		Run(0.02f);
		Assert.Equal(GameState.Finished, GameStateManager.gameState);
		Assert.False(game.isMissionCompleted);
	}

	[Fact]
	public void EndlessWithManualThrottleEndsAfter180SecondsWithoutGas() {
		GameManager game = Build();
		ControllerStates.throttleType = ThrottleType.Manual;
		game.isOnFirstCountdown = false;
		Run(1f);
		Assert.Equal(1f, game.endlessNonThrottleTime, 2);
		InputController.Instance.OnRightThrottlePressed();
		Run(0.1f);
		Assert.Equal(0f, game.endlessNonThrottleTime);
		InputController.Instance.OnRightThrottleReleased();
		Run(0.02f);
		// Without gas, endlessNonThrottleTime grows by one second per second and resets to 0 while
		// the throttle is held. From 179.95 it passes 180 within 0.1 seconds, which ends the run,
		// and the value then reads 200.
		game.endlessNonThrottleTime = 179.95f;
		Run(0.1f);
		Assert.Equal(GameState.Finished, GameStateManager.gameState);
		Assert.Equal(200f, game.endlessNonThrottleTime);
	}
}
