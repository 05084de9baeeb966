/// <summary>
/// Control options chosen in the menu. SaveManager.LoadControllerStates restores them.
/// </summary>
public class ControllerStates {
	public static SteeringType steeringType = SteeringType.Tilt;
	public static ThrottleType throttleType = ThrottleType.Auto;
	public static bool invertControls = false;
	public static bool detachBrakes = false;
	public static float sensitivity = 0.5f;
	public static float calibrationOffset = 0f;
}
