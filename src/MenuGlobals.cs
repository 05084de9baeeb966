using UnityEngine;

public class MenuGlobals {
	public static float animationDuration = 0.5f;
	/// <summary>
	/// Menu buttons ignore presses until this unscaled time.
	/// </summary>
	public static float buttonsUnblockTime = 0f;

	public static void BlockButtons() {
		buttonsUnblockTime = Time.unscaledTime + animationDuration;
	}
}
