using UnityEngine;

/// <summary>
/// Loads and saves on PlayerPrefs. Each Load keeps the field's current value where nothing is
/// saved yet.
/// </summary>
public class SaveManager {
	public static void LoadSettings() {
		Globals.graphicsQuality = (GraphicsQuality)PlayerPrefs.GetInt("graphicsQuality", (int)Globals.graphicsQuality);
		Globals.speedUnit = (SpeedUnit)PlayerPrefs.GetInt("speedUnit", (int)Globals.speedUnit);
		Globals.driveOnLeft = GetBool("driveOnLeft", Globals.driveOnLeft);
		Globals.showBloodEffects = GetBool("showBloodEffects", Globals.showBloodEffects);
		Globals.showWeatherEffects = GetBool("showWeatherEffects", Globals.showWeatherEffects);
	}

	public static void LoadControllerStates() {
		ControllerStates.steeringType = (SteeringType)PlayerPrefs.GetInt("steeringType", (int)ControllerStates.steeringType);
		ControllerStates.throttleType = (ThrottleType)PlayerPrefs.GetInt("throttleType", (int)ControllerStates.throttleType);
		ControllerStates.invertControls = GetBool("invertControls", ControllerStates.invertControls);
		ControllerStates.detachBrakes = GetBool("detachBrakes", ControllerStates.detachBrakes);
		ControllerStates.sensitivity = PlayerPrefs.GetFloat("sensitivity", ControllerStates.sensitivity);
		ControllerStates.calibrationOffset = PlayerPrefs.GetFloat("calibrationOffset", ControllerStates.calibrationOffset);
	}

	public static void LoadPlayerStats() {
		PlayerStats.extraLifeCount = PlayerPrefs.GetFloat("extraLifeCount", PlayerStats.extraLifeCount);
		PlayerStats.hasPermanentDoubleCash = GetBool("hasPermanentDoubleCash", PlayerStats.hasPermanentDoubleCash);
	}

	public static void LoadPlayerActions() {
		Globals.gamesPlayed = PlayerPrefs.GetInt("gamesPlayed", Globals.gamesPlayed);
	}

	public static void LoadSelectedMotorIndex() {
		GameStateManager.selectedMotorIndex = PlayerPrefs.GetInt("selectedMotorIndex", GameStateManager.selectedMotorIndex);
	}

	public static void LoadSelections() {
		GameStateManager.gameMode = (GameMode)PlayerPrefs.GetInt("gameMode", (int)GameStateManager.gameMode);
		GameStateManager.difficultyMode = (DifficultyMode)PlayerPrefs.GetInt("difficultyMode", (int)GameStateManager.difficultyMode);
		GameStateManager.location = (Location)PlayerPrefs.GetInt("location", (int)GameStateManager.location);
		GameStateManager.timeOfDay = (TimeOfDay)PlayerPrefs.GetInt("timeOfDay", (int)GameStateManager.timeOfDay);
	}

	public static void LoadLockInfo() {
		GameStateManager.leftHandTrafficEnabled = GetBool("leftHandTrafficEnabled", GameStateManager.leftHandTrafficEnabled);
	}

	public static void LoadGloves() {
		Globals.selectedGloveIndex = PlayerPrefs.GetInt("selectedGloveIndex", Globals.selectedGloveIndex);
		for(int i = 0; i < Globals.gloveOwningList.Count; i++) {
			Globals.gloveOwningList[i] = GetBool("gloveOwned" + i, Globals.gloveOwningList[i]);
		}
	}

	public static void LoadAdStats() {
		PlayerStats.gamesPlayedAfterLastAd = PlayerPrefs.GetInt("gamesPlayedAfterLastAd", PlayerStats.gamesPlayedAfterLastAd);
	}

	public static void SaveAdStats() {
		PlayerPrefs.SetInt("gamesPlayedAfterLastAd", PlayerStats.gamesPlayedAfterLastAd);
	}

	public static void LoadTutorials() {
		Globals.needToShowTutorialBrake = GetBool("needToShowTutorialBrake", Globals.needToShowTutorialBrake);
		Globals.needToShowTutorialTimeLeft = GetBool("needToShowTutorialTimeLeft", Globals.needToShowTutorialTimeLeft);
	}

	public static void LoadStarterKitTime() {
		PlayerStats.starterKitTime = PlayerPrefs.GetFloat("starterKitTime", PlayerStats.starterKitTime);
	}

	public static void LoadCashPromTime() {
		PlayerStats.cashPromTime = PlayerPrefs.GetFloat("cashPromTime", PlayerStats.cashPromTime);
	}

	public static void LoadGoldPromTime() {
		PlayerStats.goldPromTime = PlayerPrefs.GetFloat("goldPromTime", PlayerStats.goldPromTime);
	}

	public static void LoadBikePromTime() {
		PlayerStats.bikePromTime = PlayerPrefs.GetFloat("bikePromTime", PlayerStats.bikePromTime);
	}

	private static bool GetBool(string key, bool defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}
}
