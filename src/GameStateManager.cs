/// <summary>
/// Holds static state for the current ride: mode, difficulty, location, tuning constants, terrain
/// borders, and motor and game state, mostly set before a race and read during gameplay. Reset
/// restores gameState, motorState and the crossroad and lens-flare flags, and sets lifeCount to the
/// selected motor's lifeCount plus PlayerStats.extraLifeCount, so MotorManager and
/// selectedMotorIndex must be ready first. oneOverMsToKmhFactor is computed once at type
/// initialization, so later changes to msToKmhFactor do not update it.
/// </summary>
public class GameStateManager {
	//SET BEFORE GAME START ROUTINE
	public static GameMode gameMode = GameMode.Endless;
	public static DifficultyMode difficultyMode;
	public static Location location;
	public static TimeOfDay timeOfDay;
	
	public static int trafficDensityForRelaxMode = 30;
	public static float msToKmhFactor = 2.5f;
	public static float oneOverMsToKmhFactor = 1f/msToKmhFactor;
	public static float minOvertakeSpeed = 100f;
	
	public static bool isLensFlareActive = false;
	public static bool isRaining = false;
	public static bool isSnowing = false;
	
	public static float terrainLeftBorder = -9f;
	public static float terrainRightBorder = 9f;

	//-----motor related fields-----//
	public static float power = 100f;
	public static float braking = 100f;
	public static float handling = 100f;
	
	public static MotorState motorState = MotorState.Going;
	
	public static bool trafficWarmedUp = false;
	
	//-----improvement related fields-----//
	public static bool leftHandTrafficEnabled = false;
	
	public static int selectedMotorIndex = 0;
	
	public static GameState gameState = GameState.Running;
	public static int lifeCount;
	public static int usedLifeCount;
	public static bool isInCrossroad = false;

	public static void Reset() {
		gameState = GameState.Running;
		motorState = MotorState.Going;
		lifeCount = MotorManager.Instance.motorProperties[selectedMotorIndex].lifeCount + (int) PlayerStats.extraLifeCount;
		usedLifeCount = 0;
		isInCrossroad = false;
		isLensFlareActive = false;
	}
}
