// Stand-in for the game-services sign-in: no one signs in; only the avatar that the game shows is kept.
public class TPGameServicesManager {
	public static bool isAvatarGuest;
	public static string avatarName;
}
