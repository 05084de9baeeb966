// Stand-in for the Android immersive-mode plug-in. This is no Android device, so immersive mode
// is never supported.
public class ImmersiveMode {
	public static bool SupportsImmersive() { return false; }
	public static void AddCurrentActivity() {}
}
