/*
 * Runs a single ride. Awake spawns the selected bike, resets the per-run stats, lays out mission
 * checkpoints and picks the traffic segment and terrain borders. Each physics step, FixedUpdate
 * then builds up score, timers and combo from the bike's speed and lane, and ends the run when
 * time runs out or a mission target is met. CloseCall is invoked from outside on each near miss to
 * grow the combo and add bonus points. Score is stored offset by a random negative base, so reads
 * must go through GetScore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : SingleMonoBehaviour<GameManager> {

	public GameObject checkPointPrefab;
	public GameObject finishLinePrefab;

	#region HideInInspector

	[HideInInspector]
	public bool isOnFirstCountdown = true;

	//
	// score calculation related fields
	//
	private float scoreCheckTimer = 0f;
	/// <summary>
	/// Score sampled at the previous half-second check in FixedUpdate, used to detect an
	/// implausibly large jump.
	/// </summary>
	private float oldScore = 0f;
	/// <summary>
	/// Holds the real score minus scoreBase; it starts at -scoreBase, so GetScore returns 0 at the
	/// start of a run.
	/// </summary>
	private float score;
	private int scoreBase;

	[HideInInspector]
	public float distanceInMeters = 0f;

	[HideInInspector]
	public int combo = 0;

	[HideInInspector]
	public int maxCombo = 0;

	[HideInInspector]
	public int overtakeCount = 0;

	[HideInInspector]
	public int overtakeCountOver200 = 0;

	[HideInInspector]
	public float maxSpeedAchieved = 0f;
	
	[HideInInspector]
	public float speedOnCrash = -1f;
	
	/// <summary>
	/// Unlike totalWheelieTimer, this only counts wheelie time at 150 km/h or more.
	/// </summary>
	[HideInInspector]
	public float catwalkerTimer = 0f;
	
	[HideInInspector]
	public float totalWheelieTimer = 0f;

	[HideInInspector]
	public ScoreBoostState scoreBoostState = ScoreBoostState.None;

	/// <summary>
	/// The cur* timers restart at zero whenever their condition breaks, while the matching total*
	/// timers keep accumulating for the whole run.
	/// </summary>
	[HideInInspector]
	public float curHighSpeedTimer = 0f;

	[HideInInspector]
	public float totalHighSpeedTimer = 0f;
	
	[HideInInspector]
	public float curOpposingLaneTimer = 0f;
	
	[HideInInspector]
	public float totalOpposingLaneTimer = 0f;
	
	/// <summary>
	/// Seconds left for another close call to extend the combo; CloseCall refills it to 3.5 and
	/// FixedUpdate counts it down, clearing combo once it reaches zero.
	/// </summary>
	[HideInInspector]
	public float comboTimer = 3.5f;

	/// <summary>
	/// Remaining seconds, counted down only in TimeTrial and Mission; set to -1 when a mission
	/// target is reached.
	/// </summary>
	[HideInInspector]
	public float timeLeft = 0f;

	[HideInInspector]
	public float gamePlayTime = 0f;
	
	[HideInInspector]
	public bool isMissionCompleted = false;

	[HideInInspector]
	public bool isMissionCompletedWithStar = false;

	[HideInInspector]
	public bool isMissionAlreadyCompletedBefore = false;

	[HideInInspector]
	public float endlessNonThrottleTime = 0f;
	#endregion

	#region private fields
	private MotorMover motorMover;
	private Mission currentMission;
	/// <summary>
	/// Parallel lists sharing an index, filled in increasing Z order, so checkpoint i is passed
	/// before checkpoint i+1.
	/// </summary>
	private List<float> checkPointZList = new List<float>();
	private List<bool> checkPointPassedList = new List<bool>();
	#endregion
	
	#region private methods
	private void Awake() {
		isOnFirstCountdown = true;
		// The integer Range excludes its upper bound, so scoreBase falls in 5000..149999.
		scoreBase = UnityEngine.Random.Range(5000, 150000);
		score = -scoreBase;
		oldScore = -scoreBase;
		distanceInMeters = 0f;
		combo = 0;
		maxCombo = 0;
		overtakeCount = 0;
		overtakeCountOver200 = 0;
		maxSpeedAchieved = 0f;
		speedOnCrash = -1f;
		catwalkerTimer = 0f;
		totalWheelieTimer = 0f;
		curHighSpeedTimer = 0f;
		totalHighSpeedTimer = 0f;
		curOpposingLaneTimer = 0f;
		totalOpposingLaneTimer = 0f;
		gamePlayTime = 0f;
		isMissionCompleted = false;
		isMissionCompletedWithStar = false;
		scoreBoostState = ScoreBoostState.None;
		endlessNonThrottleTime = 0f;

		// The bike spawns at x = -1.48092 when driving on the left and +1.48092 otherwise.
		GameObject bikeObject = (GameObject)Instantiate(Resources.Load("_Bikes/Ingame/" + MotorManager.Instance.motorProperties[GameStateManager.selectedMotorIndex].prefabName), 
		                                                 new Vector3(Globals.driveOnLeft ? -1.48092f : 1.48092f, 0f, 0f), 
		                                                 Quaternion.identity);
		motorMover = bikeObject.GetComponent<MotorMover>();

		// Reset reads the selected motor's lifeCount, so it needs MotorManager and
		// selectedMotorIndex in place.
		GameStateManager.Reset ();
		AudioManager.Instance.FadeIn ();

		currentMission = MissionManager.Instance.GetSelectedMission ();
		
		if(GameStateManager.gameMode == GameMode.Mission) {
			timeLeft = currentMission.duration;
			isMissionAlreadyCompletedBefore = currentMission.IsCompleted();

			if(currentMission.missionType == MissionType.Finish_in_Time) {
				// Checkpoints split the distance evenly, with the finish line at the end; for
				// example 3000 m and cpCount 2 give an interval of 1000 and checkpoints at Z 1000
				// and 2000, with the finish at 3000.
				float checkPointInterval = (float)currentMission.totalDistanceInMeters / (currentMission.cpCount + 1);
				for(int i = 0; i < currentMission.cpCount; i++) {
					GameObject cp = (GameObject)Instantiate (checkPointPrefab);
					
					float cpZ = (i + 1) * checkPointInterval;
					cp.transform.localPosition = new Vector3(0f, 0.01f, cpZ);

					checkPointZList.Add(cpZ);
					checkPointPassedList.Add(false);
				}
				
				GameObject fl = (GameObject)Instantiate (finishLinePrefab);
				fl.transform.localPosition = new Vector3 (0f, 0.2f, currentMission.totalDistanceInMeters);
			}
		}
		else {
			// Modes other than Mission start with 100 seconds, but only TimeTrial counts them
			// down.
			timeLeft = 100f;
		}
		
		// Easy difficulty uses a one-way segment and other difficulties use a two-way one, in both
		// City and generic locations.
		if(GameStateManager.location == Location.City) {
			if(GameStateManager.difficultyMode == DifficultyMode.Easy) {
				TrafficManager.Instance.SetTrafficSegment("City_OneWay");
			}
			else {
				TrafficManager.Instance.SetTrafficSegment("City_TwoWay");
			}
		}
		else {
			if(GameStateManager.difficultyMode == DifficultyMode.Easy) 
				TrafficManager.Instance.SetTrafficSegment("Generic_OneWay");
			else
				TrafficManager.Instance.SetTrafficSegment("Generic_TwoWay");
		}
		
		//calculate terrain borders
		TrafficSegment trafficSegment = TrafficManager.Instance.GetTrafficSegment();
		//maximum left and right of traffic lanes
		
		float terrainOffset = 0.2f;

		// The right border is the centre of the last lane plus half a lane width plus a 0.2
		// margin; a last lane at 3 with width 2 gives 3 + 1 + 0.2 = 4.2.
		GameStateManager.terrainRightBorder = trafficSegment.lanes[trafficSegment.lanes.Count-1] + trafficSegment.laneWidth * 0.5f + terrainOffset;
		// In Hard, the left border extends past the last opposite lane; otherwise it sits beside
		// the first lane.
		if(GameStateManager.difficultyMode == DifficultyMode.Hard) {
			GameStateManager.terrainLeftBorder = trafficSegment.oppositeLanes[trafficSegment.oppositeLanes.Count-1] - trafficSegment.laneWidth * 0.5f - terrainOffset;
		}
		else {
			GameStateManager.terrainLeftBorder = trafficSegment.lanes[0] - trafficSegment.laneWidth * 0.5f - terrainOffset;
		}
		
		// Both counters are persisted straight away through SaveAdStats.
		Globals.gamesPlayed++;
		PlayerStats.gamesPlayedAfterLastAd++;
		SaveManager.SaveAdStats ();

		// The coroutine waits 4 seconds, then caches an interstitial ad.
		StartCoroutine (PopupAdCacher ());
	}

	private void Start() {
		WeatherManager.Instance.SetRandomWeather ();
	}

	/// <summary>
	/// Adds the random base back; for example, scoreBase 20000 and stored score -19500 give 500.
	/// </summary>
	public float GetScore() {
		return score + scoreBase;
	}

	IEnumerator PopupAdCacher() {
		yield return new WaitForSeconds (4f);
		PopupAddManager.CacheAdmobInterstitial ();
	}

	private void FixedUpdate() {
        // Every half second of physics time, a rise of more than 500000 since the last sample
        // sends the player to the menu scene before the new sample is stored.
        scoreCheckTimer += Time.fixedDeltaTime;
        if (scoreCheckTimer > 0.5f)
        {
            if (score > oldScore + 500000f)
            {
                Utility.LoadScene("menuScene");
            }
            oldScore = score;
            scoreCheckTimer = 0f;
        }
		
		// The promotion countdowns run in every game state, because they sit outside the Running
		// check; each is decremented while positive and may end slightly below zero.
		if(Globals.starterKitAvailable && PlayerStats.starterKitTime > 0f) {
			PlayerStats.starterKitTime -= Time.fixedDeltaTime;
		}
		
		if(Globals.cashPromAvailable && PlayerStats.cashPromTime > 0f) {
			PlayerStats.cashPromTime -= Time.fixedDeltaTime;
		}
		
		if(Globals.goldPromAvailable && PlayerStats.goldPromTime > 0f) {
			PlayerStats.goldPromTime -= Time.fixedDeltaTime;
		}
		
		if(Globals.bikePromAvailable && PlayerStats.bikePromTime > 0f) {
			PlayerStats.bikePromTime -= Time.fixedDeltaTime;
		}
		
		if(GameStateManager.gameState == GameState.Running) {
			float speedKmh = motorMover.GetSpeedKmh();

			// Any reading above 450 km/h ends the run and loads the menu; the return skips all the
			// tracking below.
			if(speedKmh > 450f) { //speed hacking detected
				GameStateManager.gameState = GameState.Finished;
				Utility.LoadScene("menuScene");
				return;
			}
			
			bool isOvertakeSpeedAchieved = speedKmh >= GameStateManager.minOvertakeSpeed;
			bool isOnOppositeLane = motorMover.isOnOppositeLane;

			gamePlayTime += Time.fixedDeltaTime;
			
			// Checked in priority order: Relax never boosts, a wheelie beats lane and speed, both
			// lane and speed give Two, and either one alone gives One.
			if(GameStateManager.gameMode == GameMode.Relax) {
				scoreBoostState = ScoreBoostState.None;
			}
			else if(motorMover.wheelieState == WheelieState.Wheeling) {
				scoreBoostState = ScoreBoostState.Wheelie;
			}
			else if(isOnOppositeLane && isOvertakeSpeedAchieved) {
				scoreBoostState = ScoreBoostState.Two;
			}
			else if(isOnOppositeLane || isOvertakeSpeedAchieved) {
				scoreBoostState = ScoreBoostState.One;
			}
			else {
				scoreBoostState = ScoreBoostState.None;
			}
			
			// Below 40 km/h no score is added. Otherwise each step adds speed cubed times a mode
			// constant times the boost factor: at 200 km/h with factor 1, Endless adds 8,000,000 ×
			// 0.0000004 = 3.2 and other modes add 5.6. A wheelie gives 8, 2.8 or 1.4 depending on
			// how many of lane and speed also hold.
			if(speedKmh > 40f) {
				float scoreFactor = 1f;
				switch(scoreBoostState) {
					case ScoreBoostState.Wheelie:
						if(isOnOppositeLane && isOvertakeSpeedAchieved) scoreFactor = 8f;
						else if (isOnOppositeLane || isOvertakeSpeedAchieved) scoreFactor = 2.8f;
						else scoreFactor = 1.4f;
						break;
					case ScoreBoostState.Two:
						scoreFactor = 1.8f;
						break;
					case ScoreBoostState.One:
						scoreFactor = 1.4f;
						break;
				}

				if(GameStateManager.gameMode == GameMode.Endless) {
					score += (speedKmh * speedKmh * speedKmh) * 0.0000004f * scoreFactor;
				}
				else {
					score += (speedKmh * speedKmh * speedKmh) * 0.0000007f * scoreFactor;
				}

				if(speedKmh > maxSpeedAchieved) maxSpeedAchieved = speedKmh;
			}
			
			if(motorMover.wheelieState == WheelieState.Wheeling) {
				if(speedKmh >= 150f) catwalkerTimer += Time.fixedDeltaTime;
				totalWheelieTimer += Time.fixedDeltaTime;
			}
			
			// Distance is taken directly from the bike's Z position, not summed from speed.
			distanceInMeters = motorMover.GetPosZ ();
			
			// A combo is lost on any step below overtake speed, and also when comboTimer runs out.
			if(!isOvertakeSpeedAchieved) {
				combo = 0; //reset combo only if overtake speed is not met
			}
			
			if(comboTimer > 0f) {
				comboTimer -= Time.fixedDeltaTime;
			}
			else {
				if(combo > 0) combo = 0;
			}
			
			if(isOvertakeSpeedAchieved) {
				curHighSpeedTimer += Time.fixedDeltaTime;
				totalHighSpeedTimer += Time.fixedDeltaTime;
			}
			else {
				curHighSpeedTimer = 0f;
			}
			
			//track if motor is running at opposing lanes
			if(isOnOppositeLane && speedKmh >= 30f) {
				curOpposingLaneTimer += Time.fixedDeltaTime;
				totalOpposingLaneTimer += Time.fixedDeltaTime;
			}
			else {
				curOpposingLaneTimer = 0f;
			}
		}
		
		// During the first countdown, the time limit and mission checks below are skipped, though
		// scoring above still runs whenever the state is Running.
		if(isOnFirstCountdown) return;
		
		if(GameStateManager.gameMode == GameMode.TimeTrial) {
			timeLeft = Mathf.Max(0f, timeLeft - Time.fixedDeltaTime);
			
			if(timeLeft < 0.01f) {
				Globals.needToShowTutorialTimeLeft = true;
				InGameHUDManager.Instance.HandleGameOver();
			}
		}
		else if(GameStateManager.gameMode == GameMode.Mission) {
			timeLeft = Mathf.Max(0f, timeLeft - Time.fixedDeltaTime);
			
			// The time-left tutorial flag is raised only if the run was still Running when time
			// ran out.
			if(timeLeft < 0.01f) { //time is up
				if(GameStateManager.gameState == GameState.Running) {
					Globals.needToShowTutorialTimeLeft = true;
				}
				InGameHUDManager.Instance.HandleGameOver();
			}
			else {
				switch(currentMission.missionType) {
					case MissionType.Finish_in_Time:
						// On completion the mission is marked done, the star is granted if at
						// least timeForGold seconds remain, timeLeft is set to -1 and the run
						// ends.
						float diffZ = currentMission.totalDistanceInMeters - distanceInMeters;
						if(diffZ <= 0f) {
							isMissionCompleted = true;
							if(timeLeft >= currentMission.timeForGold) isMissionCompletedWithStar = true;
							timeLeft = -1f;
							InGameHUDManager.Instance.HandleGameOver();
						}
						else {
							// Only the first unpassed checkpoint is tested before the loop breaks,
							// so at most one checkpoint is credited per step, each adding
							// cpTimeIncrement seconds.
							for(int i = 0; i < checkPointPassedList.Count; i++) {
								if(!checkPointPassedList[i]) {
									if(checkPointZList[i] <= distanceInMeters) { //passing check point
										checkPointPassedList[i] = true;
										timeLeft += currentMission.cpTimeIncrement;
										InGameHUDManager.Instance.AnimateCloseCall(InGameHUDManager.Instance.textGreenColor, "+" + currentMission.cpTimeIncrement.ToString(), CloseCallLocation.Center);
									}
									break;
								}
							}
						}
						break;
					case MissionType.Y_Distance_in_X_Secs:
						float diffZ2 = currentMission.totalDistanceInMeters - distanceInMeters;
						if(diffZ2 <= 0f) {
							isMissionCompleted = true;
							if(timeLeft >= currentMission.timeForGold) isMissionCompletedWithStar = true;
							timeLeft = -1f;
							InGameHUDManager.Instance.HandleGameOver();
						}
						break;
					case MissionType.Y_MaxCombo_in_X_Secs:
						// Uses the current combo, not maxCombo, so the target must be reached
						// within a single unbroken combo.
						int diffCombo = currentMission.targetCount - combo;
						if(diffCombo <= 0) {
							isMissionCompleted = true;
							if(timeLeft >= currentMission.timeForGold) isMissionCompletedWithStar = true;
							timeLeft = -1f;
							InGameHUDManager.Instance.HandleGameOver();
						}
						break;
					case MissionType.Y_Overtakes_in_X_Secs:
						int diffOvertakeCount = currentMission.targetCount - overtakeCount;
						if(diffOvertakeCount <= 0) {
							isMissionCompleted = true;
							if(timeLeft >= currentMission.timeForGold) isMissionCompletedWithStar = true;
							timeLeft = -1f;
							InGameHUDManager.Instance.HandleGameOver();
						}
						break;
				}
			}
		}
		else if(GameStateManager.gameMode == GameMode.Endless && ControllerStates.throttleType == ThrottleType.Manual && GameStateManager.gameState == GameState.Running) {
			// With manual throttle in Endless, 180 seconds without pressing gas ends the run;
			// pressing gas resets the count, and setting it to 200 keeps it above the limit
			// afterwards.
			if(!InputController.Instance.gasPressed) {
				endlessNonThrottleTime += Time.deltaTime;
				if(endlessNonThrottleTime > 180f) {
					InGameHUDManager.Instance.HandleGameOver();
					endlessNonThrottleTime = 200f; //waiting to go to menu scene
				}
			}
			else {
				endlessNonThrottleTime = 0f;
			}
		}
	}

	/// <summary>
	/// Handles one near miss. Relax mode ignores it; otherwise it refills the combo window, bumps
	/// the counters, adds points and shows feedback according to the mode.
	/// </summary>
	public void CloseCall(bool isLeft) {
		if(GameStateManager.gameMode == GameMode.Relax) return;
		
		// Converts curSpeed using GameStateManager.msToKmhFactor, the same factor used elsewhere
		// for this conversion.
		float speedKmh = motorMover.curSpeed * GameStateManager.msToKmhFactor;
		comboTimer = 3.5f;
		combo++;
		overtakeCount++;
		if(speedKmh >= 200f) overtakeCountOver200++;
		
		if(combo > maxCombo) maxCombo = combo;
		
		InGameHUDManager.Instance.SetComboText(combo.ToString());
		
		// Base points are (speed - 100) × 20 + 500, capped at 100 × combo and truncated to tens,
		// then doubled in a wheelie and tripled on the opposite lane. For example, 150 km/h with
		// combo 3 gives min(1500, 300) = 300, or 1800 with both bonuses. Below 75 km/h the base
		// points are negative.
		float speedScore = Mathf.Min((int)((speedKmh - 100) * 20 + 500), 100 * combo);
		speedScore = ((int) (speedScore / 10)) * 10;
		
		if(motorMover.wheelieState == WheelieState.Wheeling) speedScore *= 2; //doubling points if wheelie
		
		if(motorMover.isOnOppositeLane) speedScore *= 3;
		
		score += speedScore;
		
		// TimeTrial rewards time instead of showing points (0.3 s in a wheelie, else 0.1 s),
		// Mission shows nothing, and the remaining modes show the points coloured by
		// scoreBoostState.
		if(GameStateManager.gameMode == GameMode.TimeTrial) {
			if(motorMover.wheelieState == WheelieState.Wheeling) {
				timeLeft += 0.3f;
				InGameHUDManager.Instance.AnimateCloseCall(InGameHUDManager.Instance.textWheelieColor, "+0.3", 
				               isLeft ? CloseCallLocation.Left : CloseCallLocation.Right, true);
			}
			else {
				timeLeft += 0.1f;
				InGameHUDManager.Instance.AnimateCloseCall(InGameHUDManager.Instance.textGreenColor, "+0.1", 
				                                           isLeft ? CloseCallLocation.Left : CloseCallLocation.Right, false);
			}
		}
		else if(GameStateManager.gameMode == GameMode.Mission) {

		}
		else { //endless
			switch(scoreBoostState) {
				case ScoreBoostState.Wheelie:
					InGameHUDManager.Instance.AnimateCloseCall(InGameHUDManager.Instance.textWheelieColor, "+" + speedScore.ToString(), isLeft ? CloseCallLocation.Left : CloseCallLocation.Right, true);
					break;
				case ScoreBoostState.Two:
					InGameHUDManager.Instance.AnimateCloseCall(InGameHUDManager.Instance.textGreenColor, "+" + speedScore.ToString(), isLeft ? CloseCallLocation.Left : CloseCallLocation.Right, false);
					break;
				default:
					InGameHUDManager.Instance.AnimateCloseCall(InGameHUDManager.Instance.textOrangeColor, "+" + speedScore.ToString(), isLeft ? CloseCallLocation.Left : CloseCallLocation.Right, false);
					break;
			}
			
		}
	}
	#endregion
}
