public class LanguageHelper {
	public static string GetGuestText() {
		return "Guest";
	}
}
