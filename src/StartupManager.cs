using UnityEngine;

/// <summary>
/// Sits in the first scene and loads the saved settings once at launch.
/// </summary>
public class StartupManager : MonoBehaviour {
	void Awake() {
		Globals.InitializeSettings();
		Globals.AdjustGraphicsQuality();
	}
}
