/*
 * Static helpers for scene loading, pausing and reward math. Scene loads always pass through the
 * loading scene, with the target left in Globals, and StartGame builds the game scene name from
 * location and time of day. Pausing sets a tiny timeScale that IsGamePaused detects.
 * hasFadeOutMusic carries the chosen fade mode from PauseGame to ResumeGame, so the two are meant
 * to be called in pairs.
 */
using System;
using UnityEngine;
using ch.sycoforge.Decal;

public class Utility {
	public static bool hasFadeOutMusic;

	public static void LoadScene (string scene)
	{
		if (scene.Equals ("menuScene"))
		{
			Debug.Log ("+++ Load Menu Scene !!!!! ");
		}
		Globals.sceneToBeLoaded = scene;
		// Only the loading scene is opened here; the real target is handed over through
		// Globals.sceneToBeLoaded, which is set just before.
		Application.LoadLevel ("loadingScene");
	}
		
	public static void StartGame ()
	{
		// Desert at Night yields "gameDesertNight"; Evening maps to the Day scene like Noon, and
		// unknown values fall back to Highway and Day.
		string gameSceneName = "game";
		// Location
		switch (GameStateManager.location) {
		case Location.Highway:
			gameSceneName += "Highway";
			break;
		case Location.Desert:
			gameSceneName += "Desert";
			break;
		case Location.City:
			gameSceneName += "City";
			break;
		case Location.Winter:
			gameSceneName += "Winter";
			break;
		default:
			gameSceneName += "Highway";
			break;
		}
		// TimeOfDay
		switch (GameStateManager.timeOfDay) {
		case TimeOfDay.Noon:
			gameSceneName += "Day";
			break;
		case TimeOfDay.Evening:
			gameSceneName += "Day";
			break;
		case TimeOfDay.Night:
			gameSceneName += "Night";
			break;
		default:
			gameSceneName += "Day";
			break;
		}
		AudioManager.Instance.StopAll (true, true);
		LoadScene (gameSceneName);
	}
		
	public static void PauseGame (bool fadeOutMusic = true)
	{
		// IsGamePaused treats any scale below 0.1 as paused.
		Time.timeScale = .0000001f;
		hasFadeOutMusic = fadeOutMusic;
		if (fadeOutMusic == true) {
			AudioManager.Instance.FadeOut ();
		} else {
			AudioManager.Instance.FadeOutOnlySfx ();
		}
	}

	public static void ResumeGame ()
	{
		Time.timeScale = 1f;
		if (hasFadeOutMusic == true) {
			AudioManager.Instance.FadeIn ();
			// Cleared so that a later pause without a music fade resumes only the sound effects.
			hasFadeOutMusic = false;
		} else {
			AudioManager.Instance.FadeInOnlySfx ();
		}
	}

	public static bool IsGamePaused()
	{
		return Time.timeScale < 0.1f;
	}

	public static float KmhToMph (float val)
	{
		return val * 0.621371f;
	}
	public static float KmToMiles (float val)
	{
		return val * 0.621371f;
	}

	public static string IntToStr (int val)
	{
		// Groups thousands with the current culture's separator, so 1234567 gives "1,234,567"
		// under en-US; zero gives "0".
		return System.String.Format ("{0:#,###0}", val);
	}

	public static string SecondsToStr(int totalSeconds)
	{
		// seconds
		int seconds = totalSeconds % 60; // Get the seconds
		// For 3725: seconds is 5 and 62 minutes remain, then minutes is 2 and hours is 1, giving
		// "01:02:05"; hours are not capped at 24.
		totalSeconds = (totalSeconds - seconds) / 60; // Remove the seconds

		// minutes
		int minutes = totalSeconds % 60;
		int rawhours = (totalSeconds - minutes) / 60;

		return System.String.Format("{0:00}", rawhours) + ":" + System.String.Format("{0:00}",minutes) + ":" + System.String.Format("{0:00}",seconds);
	}

	public static bool CompareColorEquality(Color color1, Color color2)
	{
		return 
				Mathf.Approximately(color1.r, color2.r) &&
				Mathf.Approximately(color1.g, color2.g) &&
				Mathf.Approximately(color1.b, color2.b) &&
				Mathf.Approximately(color1.a, color2.a);
	}

	public static int GetContinuePrice()
	{
		// Grows by 2 for each used life: with none used it costs 1, and with three used it costs
		// 7.
		return 2 * GameStateManager.usedLifeCount + 1;
	}

	public static int CalculateLevelAwardCash(int lvl)
	{
		// Level 5 awards 500, or 1000 with permanent double cash.
		return lvl * 100 * ((bool)PlayerStats.hasPermanentDoubleCash == true ? 2 : 1);
	}

	public static int CalculateLevelAwardGold(int lvl)
	{
		// Integer division adds one gold per full ten levels: level 9 gives 1, level 25 gives 3.
		return 1 + lvl / 10;
	}

	public static int CalculateExpToNextLevel (int level)
	{
		int x = 3600;
		// Level 2: 3600 + 2500 + 1920 = 8020.
		return x + level * 1250 + level * level * 480;
	}

	public static int CalculateExpRewardForMission (int worldIndex, int missionIndex)
	{
		// World 1 missions are shifted up by 42 levels; world 0 mission 0 is level 1, giving 4500
		// + 1050 + 100 = 5650.
		int level = (missionIndex + 1) + ((worldIndex == 1) ? 42 : 0);
		int x = 4500;
		return x + (level * 1050) + (level * level * 100);
	}
		
	public static bool IsGfxQualityAllowed (GraphicsQuality gfxQuality)
	{
		// Relies on enum order: a quality passes only if it is at or above the global setting.
		return gfxQuality >= Globals.graphicsQuality;
	}
}
