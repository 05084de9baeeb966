using System.Collections;
using UnityEngine;

/// <summary>
/// The run's HUD: the first countdown, the combo, the close-call popups and the game-over panel.
/// </summary>
public class InGameHUDManager : SingleMonoBehaviour<InGameHUDManager> {
	public Color textGreenColor = new Color(0.4f, 1f, 0.2f);
	public Color textWheelieColor = new Color(0.2f, 0.8f, 1f);
	public Color textOrangeColor = new Color(1f, 0.6f, 0f);

	public UILabel countdownLabel;
	public UILabel comboLabel;
	public UILabel closeCallLeftLabel;
	public UILabel closeCallRightLabel;
	public UILabel closeCallCenterLabel;
	public GameObject gameOverPanel;
	public int countdownSeconds = 3;

	void Start() {
		StartCoroutine(FirstCountdown());
	}

	// Input and the mode timers wait until this clears GameManager.isOnFirstCountdown.
	IEnumerator FirstCountdown() {
		for(int i = countdownSeconds; i > 0; i--) {
			countdownLabel.text = i.ToString();
			yield return new WaitForSeconds(1f);
		}
		countdownLabel.text = string.Empty;
		GameManager.Instance.isOnFirstCountdown = false;
	}

	public void SetComboText(string text) {
		comboLabel.text = text;
	}

	public void AnimateCloseCall(Color color, string text, CloseCallLocation location, bool isWheelie = false) {
		UILabel label = closeCallCenterLabel;
		if(location == CloseCallLocation.Left) label = closeCallLeftLabel;
		else if(location == CloseCallLocation.Right) label = closeCallRightLabel;
		label.text = text;
		label.color = color;
		label.gameObject.SetActive(true);
	}

	/// <summary>
	/// Ends the run once; later calls, one per physics step while time is up, change nothing.
	/// </summary>
	public void HandleGameOver() {
		if(GameStateManager.gameState == GameState.Finished) return;
		GameStateManager.gameState = GameState.Finished;
		gameOverPanel.SetActive(true);
		if(GameManager.Instance.isMissionCompleted) {
			PlayerPrefs.SetInt("missionCompleted_" + MissionManager.Instance.selectedMissionIndex, 1);
		}
	}
}
