using UnityEngine;

/// <summary>
/// Sits on the bike prefab and rides it on InputController's output each physics step of a run.
/// </summary>
public class MotorMover : MonoBehaviour {
	// in m/s; times GameStateManager.msToKmhFactor gives km/h
	[HideInInspector]
	public float curSpeed = 0f;

	[HideInInspector]
	public bool isOnOppositeLane = false;

	[HideInInspector]
	public WheelieState wheelieState = WheelieState.None;

	public float GetSpeedKmh() {
		return curSpeed * GameStateManager.msToKmhFactor;
	}

	public float GetPosZ() {
		return transform.position.z;
	}

	void FixedUpdate() {
		if(GameStateManager.gameState != GameState.Running) return;
		InputController input = InputController.Instance;

		// Gas pulls the speed toward power * 0.8 m/s (200 km/h at power 100), brake takes off
		// braking * 0.3 m/s per second, and rolling without either loses 5% a second.
		if(input.brakePressed) {
			curSpeed = Mathf.Max(0f, curSpeed - GameStateManager.braking * 0.3f * Time.deltaTime);
		}
		else if(input.gasPressed) {
			curSpeed += (GameStateManager.power * 0.8f - curSpeed) * 0.25f * Time.deltaTime;
		}
		else {
			curSpeed -= curSpeed * 0.05f * Time.deltaTime;
		}

		// Full tilt moves handling * 0.06 m/s sideways. The borders are laid out for driving on the
		// right; driving on the left mirrors them, as it mirrors the spawn point.
		float side = Globals.driveOnLeft ? -1f : 1f;
		Vector3 pos = transform.position;
		float roadX = Mathf.Clamp(side * (pos.x + input.tilt * GameStateManager.handling * 0.06f * Time.deltaTime),
		                          GameStateManager.terrainLeftBorder, GameStateManager.terrainRightBorder);
		pos.x = side * roadX;
		pos.z += curSpeed * Time.deltaTime;
		transform.position = pos;

		isOnOppositeLane = roadX < 0f;
	}
}
