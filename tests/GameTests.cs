/*
 * Every test here drives the game through the stub engine and reads its effects back, so all
 * shared state is static, which is why parallel runs are turned off above the class. The
 * constructor clears that state and points Console at log before starting the splash scene. Each
 * test then advances time with Engine.Run, calls button methods directly, and checks the active
 * object names, PlayerPrefs and the Debug.Log lines counted by Logged.
 */
using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the start does, from a clean engine, with Debug.Log lines in log.
public class GameTests {
	StringWriter log = new StringWriter ();

	/// <summary>
	/// Engine.Reset runs first so the last test's objects are gone before Scenes.Start builds new
	/// ones. Chartboost.cached and PluginManager.instance are static and Reset leaves them alone,
	/// so they are cleared here. SetOut comes before Start so that lines logged from Awake and
	/// OnEnable at startup land in log.
	/// </summary>
	public GameTests () {
		Engine.Reset ();
		Chartboost.cached.Clear ();
		PluginManager.instance = null;
		Console.SetOut (log);
		Scenes.Start ();
	}

	/// <summary>
	/// Loading destroys every object not marked kept, and Build makes a fresh picker with only Car1
	/// and car1Dark active.
	/// </summary>
	static VehicleSelection Picker () {
		Application.LoadLevel ("VehicleSelection");
		return Scenes.Find<VehicleSelection> ();
	}

	static bool Shown (string name) {
		return Scenes.Active ().Contains (name);
	}

	/// <summary>
	/// Only whole lines count, so a line carrying extra text is not matched.
	/// </summary>
	int Logged (string line) {
		return log.ToString ().Split (Environment.NewLine).Count (l => l == line);
	}

	[Fact]
	public void SplashFillsTheBarThenLoadsMainMenu () {
		var bar = Scenes.Find<Image> ();
		// 1.5 s is 90 frames, which leaves the bar half full. After 3 s MainMenu has loaded and
		// Splash is gone, but PluginManager survived the load.
		Engine.Run (1.5f);
		Assert.Equal (0.5f, bar.fillAmount, 0.02f);
		Assert.Equal ("Splash", Application.loadedLevelName);
		Engine.Run (1.5f);
		Assert.Equal (1f, bar.fillAmount, 0.001f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Null (Scenes.Find<Splash> ());
		Assert.NotNull (Scenes.Find<PluginManager> ());
	}

	[Fact]
	public void LightCarShowsThatCarAndItsLock () {
		var picker = Picker ();
		// Each light call must leave exactly that car's pair active. lockpic shows for every car
		// but the first.
		Action[] light = { picker.LightCar1, picker.LightCar2, picker.LightCar3, picker.LightCar4 };
		for (int car = 1; car <= 4; car++) {
			light[car - 1] ();
			var cars = Scenes.Active ().Where (name => name.StartsWith ("Car") || name.StartsWith ("car"));
			Assert.Equal (new[] { "Car" + car, "car" + car + "Dark" }, cars);
			Assert.Equal (car != 1, Shown ("lockpic"));
		}
		// Setting Car2lock unlocks car 3, not car 2: the lock still shows for cars 2 and 4.
		PlayerPrefs.SetInt ("Car2lock", 1);
		picker.LightCar2 ();
		Assert.True (Shown ("lockpic"));
		picker.LightCar3 ();
		Assert.False (Shown ("lockpic"));
		picker.LightCar4 ();
		Assert.True (Shown ("lockpic"));
	}

	[Fact]
	public void SelectbuttonLoadsAnUnlockedCarOrAsksToUnlock () {
		Picker ().selectbutton ();
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("playerCar"));

		var picker = Picker ();
		// With 600, car 2 opens the unlock dialog but car 3 shows insufficient cash. The next test
		// shows that car 3 costs 800.
		PlayerPrefs.SetInt ("earning", 600);
		picker.LightCar2 ();
		picker.selectbutton ();
		Assert.True (Shown ("VehicleUnlockDialog"));
		Assert.False (Shown ("insuficientCash"));
		picker.unlockVehicleNo ();
		picker.LightCar3 ();
		picker.selectbutton ();
		Assert.True (Shown ("insuficientCash"));
		Assert.False (Shown ("VehicleUnlockDialog"));
		picker.insuficientOk ();
		Assert.False (Shown ("insuficientCash"));

		// Car3lock unlocks car 4, so select loads LevelSelection at once and stores playerCar 4.
		PlayerPrefs.SetInt ("Car3lock", 1);
		picker.LightCar4 ();
		picker.selectbutton ();
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Assert.Equal (4, PlayerPrefs.GetInt ("playerCar"));
	}

	[Fact]
	public void UnlockVehicleYesPaysAndUnlocksNoPaysNothing () {
		var picker = Picker ();
		// 900 minus 800 leaves 100. Paying for car 3 sets Car2lock, the same shifted key as above.
		PlayerPrefs.SetInt ("earning", 900);
		picker.LightCar3 ();
		picker.selectbutton ();
		picker.unlockVehicleNo ();
		Assert.False (Shown ("VehicleUnlockDialog"));
		Assert.Equal (900, PlayerPrefs.GetInt ("earning"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Car2lock"));

		picker.selectbutton ();
		picker.unlockVehicleYes ();
		Assert.Equal (100, PlayerPrefs.GetInt ("earning"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Car2lock"));
		Assert.False (Shown ("lockpic"));
		Assert.False (Shown ("VehicleUnlockDialog"));
	}

	[Fact]
	public void BackEscapeExitAndEarning () {
		Picker ().back ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);

		var picker = Picker ();
		PlayerPrefs.SetInt ("earning", 250);
		// Holding escape for 1/60 s is one frame of Update. That frame opens the exit dialog and
		// writes the earning as "250 $".
		Engine.keys.Add ("escape");
		Engine.Run (1 / 60f);
		Assert.True (Shown ("exit"));
		Assert.Equal ("250 $", Scenes.Find<Text> ().text);
		picker.exitNo ();
		Assert.False (Shown ("exit"));
		picker.exitYes ();
		Assert.True (Engine.quit);
	}

	[Fact]
	public void PluginManagerKeepsTheFirstInstanceAcrossLoads () {
		var first = PluginManager.instance;
		// 3 s passes the splash into MainMenu. Picker's Build then adds a second PluginManager,
		// yet only the first one remains and the banner was shown once. The extra cache line
		// proves the handlers are still subscribed.
		Engine.Run (3);
		Picker ();
		Assert.Same (first, PluginManager.instance);
		Assert.Single (Engine.objects.SelectMany (o => o.components).OfType<PluginManager> ());
		Assert.Equal (1, Logged ("Banner shown: YOUR_BANNER_AD_UNIT_ID"));
		int cached = Logged ("didCacheInterstitial: Default");
		Chartboost.cacheInterstitial (CBLocation.Default);
		Assert.Equal (cached + 1, Logged ("didCacheInterstitial: Default"));
	}

	[Fact]
	public void TimedInterstitialsAt15ThenEvery180Seconds () {
		// 14.9 s is 894 frames and 15 s is 900. The first timed ad is the Google interstitial, the
		// one at 195 s is Chartboost's, and the one at 375 s is Google again, with no failure
		// line.
		Engine.Run (14.9f);
		Assert.Equal (0, Logged ("Interstitial shown: YOUR_INTERSTITIAL_AD_UNIT_ID"));
		Assert.Equal (0, Logged ("didDisplayInterstitial: Default"));
		Engine.Run (0.1f);
		Assert.Equal (1, Logged ("Interstitial shown: YOUR_INTERSTITIAL_AD_UNIT_ID"));
		Assert.Equal (0, Logged ("didDisplayInterstitial: Default"));
		Engine.Run (179.9f);
		Assert.Equal (0, Logged ("didDisplayInterstitial: Default"));
		Engine.Run (0.1f);
		Assert.Equal (1, Logged ("didDisplayInterstitial: Default"));
		Assert.Equal (1, Logged ("Interstitial shown: YOUR_INTERSTITIAL_AD_UNIT_ID"));
		Engine.Run (180);
		Assert.Equal (2, Logged ("Interstitial shown: YOUR_INTERSTITIAL_AD_UNIT_ID"));
		Assert.Equal (0, Logged ("Add not shown"));
	}

	[Fact]
	public void ShowVideoAdAlternatesAndShowChartboostAdUsesDefault () {
		// The first call only caches GameScreen and HomeScreen. After a frame, the next two calls
		// display them in that order. Two ShowChartboostAd calls yield one Default display.
		PluginManager.instance.ShowVideoAd ();
		Assert.Equal (1, Logged ("didCacheInterstitial: GameScreen"));
		Assert.Equal (1, Logged ("didCacheInterstitial: HomeScreen"));
		Engine.Run (1 / 60f);
		PluginManager.instance.ShowVideoAd ();
		PluginManager.instance.ShowVideoAd ();
		var shown = log.ToString ().Split (Environment.NewLine).Where (l => l.StartsWith ("didDisplay"));
		Assert.Equal (new[] { "didDisplayInterstitial: GameScreen", "didDisplayInterstitial: HomeScreen" }, shown);
		PluginManager.instance.ShowChartboostAd ();
		PluginManager.instance.ShowChartboostAd ();
		Assert.Equal (1, Logged ("didDisplayInterstitial: Default"));
	}

	[Fact]
	public void BannerShowsAndHides () {
		// Send is true because a live script has each method, and the log ends with hidden then
		// shown.
		Assert.True (Engine.Send ("hideBanner"));
		Assert.True (Engine.Send ("showBanner"));
		Assert.EndsWith ("Banner hidden: YOUR_BANNER_AD_UNIT_ID" + Environment.NewLine + "Banner shown: YOUR_BANNER_AD_UNIT_ID" + Environment.NewLine, log.ToString ());
	}

	[Fact]
	public void ShowUnityadsShowsAnAd () {
		PluginManager.instance.ShowUnityads ();
		Assert.Equal (1, Logged ("Unity ad shown"));
	}

	[Fact]
	public void ChartboostHandlersStopLoggingOnceDisabled () {
		Chartboost.cacheInterstitial (CBLocation.Default);
		// Destroy calls OnDisable. After that, a second cache still raises the event but nothing
		// logs it.
		GameObject.Destroy (PluginManager.instance.gameObject);
		Chartboost.cacheInterstitial (CBLocation.Default);
		Assert.Equal (1, Logged ("didCacheInterstitial: Default"));
	}
}
