/*
 * Holds static app-wide settings, store links, glove data, ad and notification state, and
 * promotion flags shared across scenes. InitializeSettings sets the glove defaults and then has
 * SaveManager load every saved group in turn, so it must run before code that reads those values.
 * AdjustGraphicsQuality maps the chosen quality onto engine settings, and ApplyImmersiveMode
 * registers immersive mode only where the device supports it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Globals {
	#region URL Schemes
	/// <summary>
	/// Store-page and deep-link addresses for this app and two related apps, one per store
	/// platform.
	/// </summary>
	public static string googlePlayMarketLink = "market://details?id=com.quadelor.trafficrider";
	public static string googlePlayLink = "https://play.google.com/store/apps/details?id=com.quadelor.trafficrider";
	public static string itunesLink = "https://itunes.apple.com/us/app/traffic-rider/idTRAFFIC_RIDER_APP_ID";
	public static string amazonLink = "amzn://apps/android?p=com.quadelor.trafficrider";
	public static string amazonWebLink = "http://www.amazon.com/gp/mas/dl/android?p=com.quadelor.trafficrider";
	public static string wp8Link = "https://www.microsoft.com/store/apps/TRAFFIC_RIDER_STORE_ID";
	
	public static string googlePlayLinkTrafficRacer = "market://details?id=com.quadelor.trafficracer";
	public static string itunesLinkTrafficRacer = "https://itunes.apple.com/us/app/traffic-racer/idTRAFFIC_RACER_APP_ID";
	public static string amazonLinkTrafficRacer = "amzn://apps/android?p=com.quadelor.amazon.trafficracer";
	public static string wp8LinkTrafficRacer = "https://www.microsoft.com/store/apps/TRAFFIC_RACER_STORE_ID";
	
	public static string googlePlayLinkWingsOnFire = "market://details?id=com.quadelor.wingsonfiregame";
	public static string itunesLinkWingsOnFire = "https://itunes.apple.com/us/app/wings-on-fire/idWINGS_ON_FIRE_APP_ID";
	public static string amazonLinkWingsOnFire = "amzn://apps/android?p=com.quadelor.wingsonfiregame.sm";
	public static string wp8LinkWingsOnFire = "https://www.microsoft.com/store/apps/WINGS_ON_FIRE_STORE_ID";
	#endregion

	public static bool hasNotch = false;
	public static float notchShiftValue = 50f;
	
	public static GraphicsQuality graphicsQuality = GraphicsQuality.Medium;
	public static SpeedUnit speedUnit = SpeedUnit.Kmh;
	public static bool isCriticallyLowDevice = false;
	public static bool driveOnLeft = false;
	public static bool showBloodEffects = false;
	public static bool showWeatherEffects = true;
	
	/// <summary>
	/// gloveCount, the length of glovePrices and the number of entries InitializeSettings adds to
	/// gloveOwningList all have to stay at 10 together; index 0 costs 0 and is owned by default.
	/// </summary>
	public static int gloveCount = 10;
	public static int selectedGloveIndex = 0;
	public static List<bool> gloveOwningList = new List<bool>();
	public static int[] glovePrices = new int[] {0, 1000, 1500, 2000, 2500, 3500, 5000, 5000, 5000, 5000};
	
	public static string sceneToBeLoaded = string.Empty;
	
	public static bool showDriveSafelyLabel = true;
	
	public static int gamesPlayed = 0;
	
	public static float timeElapsedSinceLastMenuAd = 0f;
	
	public static VideoAdLocation videoAdLocation = VideoAdLocation.Menu;
	
	public static bool needToShowTutorialTimeLeft = false;
	public static bool needToShowTutorialBrake = false;
	
	public static bool hasNotificationsHandled = false;
	public static int notificationDailyBonusId = -9999;
	public static int notificationGettingRustyId = -9999;
	public static int notificationMissedYouId = -9999;
	
	public static bool starterKitAvailable = false;
	public static bool cashPromAvailable = false;
	public static bool goldPromAvailable = false;
	public static bool bikePromAvailable = false;

	public static bool isIOSControllerConnected = false;

	/// <summary>
	/// The glove list is appended to without clearing, so each call adds another gloveCount
	/// entries: the first owned, the rest not.
	/// </summary>
	public static void InitializeSettings() {
		//initialize glove owning list
		gloveOwningList.Add(true);
		for(int i=0; i<gloveCount-1; i++) {
			gloveOwningList.Add(false);
		}
			
		// Keeps the screen from dimming or sleeping while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		SaveManager.LoadSettings ();

		SaveManager.LoadControllerStates ();
		SaveManager.LoadPlayerStats ();
		SaveManager.LoadPlayerActions ();
		SaveManager.LoadSelectedMotorIndex ();
		SaveManager.LoadSelections ();
		SaveManager.LoadLockInfo ();
		SaveManager.LoadGloves ();
		SaveManager.LoadAdStats ();
		SaveManager.LoadTutorials ();

		SaveManager.LoadStarterKitTime ();
		SaveManager.LoadCashPromTime ();
		SaveManager.LoadGoldPromTime ();
		SaveManager.LoadBikePromTime ();

		// The player starts as a guest avatar with a localized guest name.
		TPGameServicesManager.isAvatarGuest = true;
		
		TPGameServicesManager.avatarName = LanguageHelper.GetGuestText();
		
		ApplyImmersiveMode();
	}

	/// <summary>
	/// Each listed quality sets quality level 1 and a 60 fps target. Low and Medium also turn
	/// weather effects off, while High leaves showWeatherEffects as it was, and any other value
	/// changes nothing.
	/// </summary>
	public static void AdjustGraphicsQuality() {
		switch(Globals.graphicsQuality) {
			case GraphicsQuality.Low:
				QualitySettings.SetQualityLevel (1);
				Application.targetFrameRate = 60;
				Globals.showWeatherEffects = false;
				break;
			case GraphicsQuality.Medium:
				QualitySettings.SetQualityLevel(1);
				Application.targetFrameRate = 60;
				Globals.showWeatherEffects = false;
				break;
			case GraphicsQuality.High:
				QualitySettings.SetQualityLevel(1);
				Application.targetFrameRate = 60;
				break;
		}
	}
	
	public static void ApplyImmersiveMode() {
		// On devices without immersive support, this returns without touching the current
		// activity.
		if(!ImmersiveMode.SupportsImmersive()) {
			return;
		}

		ImmersiveMode.AddCurrentActivity ();
	}
}
