/// <summary>
/// The player's saved stats and promotion timers.
/// </summary>
public class PlayerStats {
	public static int gamesPlayedAfterLastAd = 0;
	// Bought lives may come in parts; GameStateManager.Reset truncates to whole lives.
	public static float extraLifeCount = 0f;
	public static bool hasPermanentDoubleCash = false;
	
	public static float starterKitTime = 0f;
	public static float cashPromTime = 0f;
	public static float goldPromTime = 0f;
	public static float bikePromTime = 0f;
}
