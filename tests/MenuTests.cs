/*
 * Checks the menu level's scripts against the stub engine. Each test builds components with
 * SceneTest's helpers and wires the fields a scene would. It then drives time with frames, presses
 * buttons by calling their handlers and asserts on PlayerPrefs, widget alpha, tween factors and
 * which objects are active. Where a test calls Launch partway through, the second pass relies on
 * keys the first pass wrote to PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu: the start, the tutorials, the notices, silver coins, fuel and the affordable
/// item notice.
/// </summary>
public class MenuTests : SceneTest
{
	[Fact]
	public void FirstLaunchAsksForTutorialAndMenuOnce()
	{
		// No FirstStart key yet, so the tutorial is asked for and level 1 is loaded.
		Make<FirstStartScene>();
		Engine.Frame(0.02f);
		Assert.True(FirstStartScene.showTutorial);
		Assert.Equal(1, Application.loadedLevel);

		// The FirstStart key written above stays, so this launch loads level 1 without asking for
		// the tutorial.
		Launch();
		Make<FirstStartScene>();
		Engine.Frame(0.02f);
		Assert.False(FirstStartScene.showTutorial);
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// Builds the menu tutorial with its panel hidden, four steps and a notifications object, then
	/// runs one frame so its Awake and Start read FirstStartScene.showTutorial.
	/// </summary>
	GUI_Tutorial01 MenuTutorial()
	{
		GUI_Tutorial01 tutorial = Make<GUI_Tutorial01>();
		tutorial.thisPanel = Make<UIPanel>();
		tutorial.thisPanel.alpha = 0;
		tutorial.steps = Hidden(4);
		tutorial.secondStepRot = Make<TweenRotation>();
		tutorial.thirdStepRot = Make<TweenRotation>();
		tutorial.lastStepPosition = Make<TweenPosition>();
		tutorial.notifications = Hidden(1)[0];
		Engine.Frame(0.02f);
		return tutorial;
	}

	[Fact]
	public void MenuTutorialShowsOnceAndClicksReachLastStep()
	{
		// Set by hand, as FirstStartScene does on a first launch.
		FirstStartScene.showTutorial = true;
		GUI_Tutorial01 tutorial = MenuTutorial();
		Assert.True(tutorial.steps[0].activeSelf);
		Assert.False(tutorial.notifications.activeSelf);
		Assert.False(FirstStartScene.showTutorial);
		Assert.Equal(1, tutorial.thisPanel.alpha);

		tutorial.ClickQuickStart();
		tutorial.ClickFreeMode();
		tutorial.ClickEnv01();
		// After the three clicks only the last step is active, and its position tween has been
		// played forward.
		Assert.Equal(new[] { false, false, false, true }, tutorial.steps.Select(s => s.activeSelf));
		Assert.Equal(1, tutorial.lastStepPosition.tweenFactor);

		// Engine.Reset keeps static fields, and showTutorial was cleared above, so this build
		// takes the path without the tutorial: notifications shown and the panel left at alpha 0.
		Engine.Reset();
		tutorial = MenuTutorial();
		Assert.True(tutorial.notifications.activeSelf);
		Assert.False(tutorial.steps[0].activeSelf);
		Assert.Equal(0, tutorial.thisPanel.alpha);
	}

	[Fact]
	public void SecondTutorialHidesPanelWhenFinishedOrCancelled()
	{
		// No frame is run, so only the button handlers act on these objects.
		GUI_Tutorial02 tutorial = Make<GUI_Tutorial02>();
		tutorial.thisPanel = Make<UIPanel>();
		GameObject[] tweens = Hidden(3);
		tutorial.introductionTween = tweens[0];
		tutorial.mainMenuTween = tweens[1];
		tutorial.modeSelectionTween = tweens[2];
		// The introduction object is active, as it is while the introduction shows.
		tweens[0].SetActive(true);
		tutorial.ContinueTutorial();
		tutorial.ClickQuickStart();
		// Continue and then Quick Start leave only the mode selection object active.
		Assert.Equal(new[] { false, false, true }, tweens.Select(t => t.activeSelf));
		tutorial.ClickChallengeMode();
		Assert.False(tweens[2].activeSelf);
		Assert.Equal(0, tutorial.thisPanel.alpha);

		// Restores a mid-tutorial state so Cancel is seen hiding both the panel and the
		// introduction.
		tutorial.thisPanel.alpha = 1;
		tweens[0].SetActive(true);
		tutorial.CancelTutorial();
		Assert.False(tweens[0].activeSelf);
		Assert.Equal(0, tutorial.thisPanel.alpha);
	}

	// The menu's notices with GUI_Notify's request sent to server
	GUI_Notify Notify(string server, int memory, float seconds, int updatedVersion = 0)
	{
		// GUI_Notify reads this as the device's memory in MB.
		SystemInfo.systemMemorySize = memory;
		// WWW reads WWW_SERVER when it is built, so a request made during these frames goes to
		// server; null leaves the URL unchanged.
		Environment.SetEnvironmentVariable("WWW_SERVER", server);
		Make<GUI_FirstTimePanel>();
		GUI_Notify notify = Make<GUI_Notify>();
		notify.notificationsPanel = Make<TweenAlpha>();
		notify.childrens = Make<UIWidget>(9);
		Array.ForEach(notify.childrens, w => w.alpha = 0);
		notify.notificationShowSound = Make<AudioSource>();
		notify.updatedVersion = updatedVersion;
		// seconds is turned into frames of 0.1 s: 1.5 gives 15 frames and 3 gives 30.
		Frames((int)(seconds * 10), 0.1f);
		Environment.SetEnvironmentVariable("WWW_SERVER", null);
		return notify;
	}

	static int[] Shown(GUI_Notify notify)
	{
		// Indices of the nine notices at alpha 1, in order.
		return Enumerable.Range(0, 9).Where(i => notify.childrens[i].alpha == 1).ToArray();
	}

	[Fact]
	public void NoticesForLowMemoryAndOfflineOncePerSession()
	{
		// With 1024 MB only notice 1 is expected.
		Assert.Equal(new[] { 1 }, Shown(Notify(null, 1024, 1)));

		// Nothing listens on port 1, so the request fails
		Launch();
		// With 4096 MB and a failing request, notice 0 shows and the panel is tweened in.
		GUI_Notify notify = Notify("http://127.0.0.1:1", 4096, 1);
		Assert.Equal(new[] { 0 }, Shown(notify));
		Assert.Equal(1, notify.notificationsPanel.tweenFactor);
		// A third build without Launch expects no notice, so notice 0 shows once per session.
		Assert.Empty(Shown(Notify("http://127.0.0.1:1", 4096, 1)));
	}

	[Fact]
	public void OnlineMenuShowsFirstPlayThenControlsFromSecondLaterLaunch()
	{
		// Binds port 0 to get a free port number, then releases it so HttpListener can take it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string server = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(server + "/");
		listener.Start();
		// Answers each request with an empty 200 response while the listener runs.
		Task.Run(() =>
		{
			while (listener.IsListening)
			{
				listener.GetContext().Response.Close();
			}
		});
		try
		{
			Application.loadedLevel = 1;
			GUI_Notify notify = Notify(server, 4096, 1.5f);
			// Nothing shows after 1.5 s, but notice 7 shows one second later.
			Assert.Empty(Shown(notify));
			Frames(10, 0.1f);
			Assert.Equal(new[] { 7 }, Shown(notify));
			Assert.False(GUI_Notify.noInternet);

			Launch();
			Application.loadedLevel = 1;
			// The second launch expects no notice and saves SkipOnce; the third expects notice 8
			// with its sound playing.
			Assert.Empty(Shown(Notify(server, 4096, 3)));
			Assert.True(PlayerPrefs.HasKey("SkipOnce"));
			Launch();
			Application.loadedLevel = 1;
			notify = Notify(server, 4096, 3);
			Assert.Equal(new[] { 8 }, Shown(notify));
			Assert.True(notify.notificationShowSound.isPlaying);
		}
		finally
		{
			// Stops the listener even when an assertion fails.
			listener.Stop();
		}
	}

	[Fact]
	public void UpdateNoticeLeadsToControlsAndButtonsAskTheApplication()
	{
		// With 1024 MB and updatedVersion 1, notices 1 and 6 are expected after a single frame.
		GUI_Notify notify = Notify(null, 1024, 0.1f, 1);
		Assert.Equal(new[] { 1, 6 }, Shown(notify));
		// Closing leaves only notice 8, with the panel still tweened in.
		notify.CloseNotification();
		Assert.Equal(new[] { 8 }, Shown(notify));
		Assert.Equal(1, notify.notificationsPanel.tweenFactor);

		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Captures what the Application stub prints, and restores the console before asserting.
		Console.SetOut(output);
		notify.UpdateButton();
		notify.CloseGame();
		Console.SetOut(console);
		Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=", output.ToString());
		Assert.Contains("Application.Quit", output.ToString());
	}

	[Fact]
	public void SilverIsSavedAtOnceAndLabelCountsInAboutTwoSecondsWhilePaused()
	{
		PlayerPrefs.SetInt("AWARDPOINTS", 500);
		CoinsManagerSilver coins = Make<CoinsManagerSilver>();
		coins.coinsLabel = Make<UILabel>();
		coins.countingAudioSource = Make<AudioSource>();
		Engine.Frame(0.02f);
		// timeScale 0 stops scaled time, so the label is expected to count on unscaled time.
		Time.timeScale = 0;
		coins.IncreaseCoins(1000);
		// The total is saved at once: 500 + 1000 = 1500.
		Assert.Equal(1500, PlayerPrefs.GetInt("AWARDPOINTS"));
		// 90 frames of 0.02 s are 1.8 s, still counting; 15 more bring it to 2.1 s, when the count
		// has ended and the sound has stopped.
		Frames(90, 0.02f);
		Assert.False(coins.endedAnimation);
		Assert.True(coins.countingAudioSource.isPlaying);
		Frames(15, 0.02f);
		Assert.True(coins.endedAnimation);
		// The label is expected in the current culture's N0 form.
		Assert.Equal(1500.ToString("N0"), coins.coinsLabel.text);
		Assert.False(coins.countingAudioSource.isPlaying);

		// Counting down takes the same time: 1500 − 1000 = 500.
		coins.DecreaseCoins(1000);
		Assert.Equal(500, PlayerPrefs.GetInt("AWARDPOINTS"));
		Frames(90, 0.02f);
		Assert.False(coins.endedAnimation);
		Frames(15, 0.02f);
		Assert.Equal(500.ToString("N0"), coins.coinsLabel.text);
	}

	// Runs Fuel_Refill's first check with FuelTime that many seconds back
	Fuel_Refill Refill(int fuel, int secondsAgo)
	{
		PlayerPrefs.SetInt("FUEL", fuel);
		// Written with Convert.ToString, the same form the test reads back with
		// Convert.ToDateTime.
		PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now.AddSeconds(-secondsAgo)));
		Fuel_Refill refill = Make<Fuel_Refill>();
		refill.refillTimer = Make<UILabel>();
		// Preset, so an empty text shows the script cleared it.
		refill.refillTimer.text = "shown";
		Frames(2, 0.2f);
		return refill;
	}

	/// <summary>
	/// Twelve minutes from 3 units expects 5; a full day from 3 expects the cap of 10.
	/// </summary>
	[Theory]
	[InlineData(3, 12 * 60, 5)]
	[InlineData(3, 24 * 3600, 10)]
	public void FuelRefillsOneUnitPerFiveMinutesUpToTheCap(int fuel, int secondsAgo, int expected)
	{
		Refill(fuel, secondsAgo);
		Assert.Equal(expected, PlayerPrefs.GetInt("FUEL"));
		// FuelTime is expected to be moved to within 5 s of now.
		Assert.True((DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("FuelTime"))).TotalSeconds < 5);
	}

	[Fact]
	public void FuelCountdownShowsTimeToNextUnitAndHidesWhenFull()
	{
		// 80 s after FuelTime no unit is added and the countdown reads 03 : 39.
		Assert.Equal("03 : 39", Refill(3, 80).refillTimer.text);
		Assert.Equal(3, PlayerPrefs.GetInt("FUEL"));
		// At 10 units the countdown label is emptied.
		Assert.Equal("", Refill(10, 80).refillTimer.text);

		// Without FuelTime nothing refuels
		Launch();
		// Removes FuelTime along with every other key.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("FUEL", 3);
		Make<Fuel_Refill>().refillTimer = Make<UILabel>();
		Frames(3, 1);
		Assert.Equal(3, PlayerPrefs.GetInt("FUEL"));
	}

	GUI_Notifications Affordable(int gold, int silver)
	{
		PlayerPrefs.SetInt("Currency", gold);
		PlayerPrefs.SetInt("AWARDPOINTS", silver);
		// Car0 is marked owned under its own name.
		PlayerPrefs.SetInt("Car0", 1);
		GUI_Notifications notifications = Make<GUI_Notifications>();
		// At 60 gold and 60 silver, Car3 and Mode1 are the only unowned items within both prices;
		// the others are owned or cost 100 in one currency.
		notifications.carsPrices = new[] { Price(0, 0, "Car0"), Price(100, 0, "Car1"), Price(0, 100, "Car2"), Price(50, 50, "Car3") };
		notifications.gameModePrices = new[] { Price(100, 0, "Mode0"), Price(50, 50, "Mode1") };
		notifications.notificationPanelTween = Make<TweenAlpha>();
		notifications.notificationChildrens = Make<UIWidget>(2);
		Array.ForEach(notifications.notificationChildrens, w => w.alpha = 0);
		// One frame runs the script's Awake and Start.
		Engine.Frame(0.02f);
		return notifications;
	}

	static GUI_Notifications.Prices Price(int gold, int silver, string item)
	{
		return new GUI_Notifications.Prices { goldPrice = gold, silverPrice = silver, itemName = item };
	}

	[Fact]
	public void AffordableItemBehindOwnedOrCostlierOnesShowsTheNoticeOnce()
	{
		GUI_Notifications notifications = Affordable(60, 60);
		Assert.True(notifications.CheckForCars());
		Assert.True(notifications.CheckForLocations());
		Assert.Equal(1, notifications.notificationPanelTween.tweenFactor);
		Assert.All(notifications.notificationChildrens, w => Assert.Equal(1, w.alpha));

		// A second build on the same PlayerPrefs expects the panel to stay closed.
		Assert.Equal(0, Affordable(60, 60).notificationPanelTween.tweenFactor);
	}

	[Fact]
	public void TooLittleGoldOrSilverFindsNothing()
	{
		// 40 gold is below Car3's 50; below, 40 silver is below its 50 silver.
		GUI_Notifications notifications = Affordable(40, 60);
		Assert.False(notifications.CheckForCars());
		Assert.Equal(0, notifications.notificationPanelTween.tweenFactor);
		PlayerPrefs.SetInt("Currency", 60);
		PlayerPrefs.SetInt("AWARDPOINTS", 40);
		Assert.False(notifications.CheckForCars());
		Assert.False(notifications.CheckForLocations());
	}

	[Fact]
	public void NoticeButtonsSaveTheirFlags()
	{
		GUI_Notifications notifications = Affordable(60, 60);
		notifications.OkayButton();
		Assert.Equal(0, notifications.notificationPanelTween.tweenFactor);
		Assert.Equal(1, PlayerPrefs.GetInt("NotificationInteractCar"));
		Assert.Equal(1, PlayerPrefs.GetInt("NotificationInteractMode"));
		Assert.False(notifications.CheckForCars());

		// Starts from empty PlayerPrefs, so each button's own flags are seen.
		PlayerPrefs.DeleteAll();
		notifications.GarageButton();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("MainMenuGarage"));
		Assert.Equal(1, PlayerPrefs.GetInt("NotificationInteractCar"));
		// Cleared, so the level load from Mode Selection can be seen.
		Application.loadedLevel = 0;
		notifications.ModeSelectionButton();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("MainMenuModeSelection"));
		Assert.Equal(1, PlayerPrefs.GetInt("NotificationInteractMode"));
	}
}
