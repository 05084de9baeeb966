using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Mission {
	public MissionType missionType;
	public float duration = 60f;
	public int totalDistanceInMeters = 3000;
	public int cpCount = 0;
	public float cpTimeIncrement = 10f;
	public float timeForGold = 0f;
	public int targetCount = 0;

	/// <summary>
	/// True once a run of this mission ended completed; InGameHUDManager.HandleGameOver saves it.
	/// </summary>
	public bool IsCompleted() {
		return PlayerPrefs.GetInt("missionCompleted_" + MissionManager.Instance.missions.IndexOf(this), 0) == 1;
	}
}

public class MissionManager : SingleMonoBehaviour<MissionManager> {
	public List<Mission> missions = new List<Mission>();
	// Set by the menu's mission selection.
	public int selectedMissionIndex = 0;

	public Mission GetSelectedMission() {
		return missions[selectedMissionIndex];
	}
}
