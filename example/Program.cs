/*
 * Runs the game's scripts outside the engine as one scripted session and prints what they show.
 * Each level starts with Engine.Reset and builds GameObjects with the components and references a
 * scene would wire up. It then advances time with Engine.Frame, calls the button and trigger
 * handlers directly, and prints the resulting state. Engine.Reset drops objects, coroutines,
 * Invokes and time and restores timeScale, but it leaves PlayerPrefs and static fields alone. Keys
 * and flags written in one level therefore carry into the next.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the objects that the game's scenes would hold, runs frames,
/// presses the buttons and sends the triggers a player would, and prints what the scripts show.
/// </summary>
public static class Program
{
	//An object with one component, as a scene would hold it
	static T Make<T>(string name) where T : Component, new()
	{
		// The GameObject constructor adds the object to Engine.objects, and AddComponent sets the
		// component's gameObject, so the component takes part in the next Frame.
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Builds count separate objects named name0, name1 and so on, each with its own T;
	/// Make&lt;UIWidget&gt;("Notice", 9) gives Notice0 to Notice8.
	/// </summary>
	static T[] Make<T>(string name, int count) where T : Component, new()
	{
		return Enumerable.Range(0, count).Select(i => Make<T>(name + i)).ToArray();
	}

	/// <summary>
	/// Bare objects holding only a Transform, named the same way, for fields that take objects to
	/// show or hide.
	/// </summary>
	static GameObject[] Objects(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new GameObject(name + i)).ToArray();
	}

	/// <summary>
	/// Engine.Frame scales each step by timeScale, so Frames(25, 0.1f) adds 2.5 s to game time
	/// while timeScale is 1 and nothing while it is 0.
	/// </summary>
	static void Frames(int count, float seconds)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(seconds);
		}
	}

	public static void Main()
	{
		//Level 0, a first launch
		Make<FirstStartScene>("FirstStart");
		// One frame runs Awake and then Start; Start only records the level number in
		// Application.loadedLevel, so the menu below is built by hand after Engine.Reset.
		Engine.Frame(0.02f);
		// showTutorial is static, so Engine.Reset keeps it for the tutorial built next.
		Console.WriteLine("Level 0: FirstStartScene loads level " + Application.loadedLevel + ", tutorial asked for: " + FirstStartScene.showTutorial);

		//Level 1, the menu
		Engine.Reset();
		// Frame runs every Awake before any Start, so firstTimeCheck is set before GUI_Notify's
		// Start in the same first frame.
		Make<GUI_FirstTimePanel>("FirstTimePanel");
		GUI_Notify notify = Make<GUI_Notify>("Notify");
		notify.notificationsPanel = Make<TweenAlpha>("NotifyPanel");
		notify.childrens = Make<UIWidget>("Notice", 9);
		// UIWidget starts at alpha 1, so every notice is lowered here; FindIndex then finds only a
		// notice a script raises, or -1 if none.
		Array.ForEach(notify.childrens, w => w.alpha = 0);
		notify.notificationShowSound = Make<AudioSource>("NotifySound");
		GUI_Tutorial01 tutorial01 = Make<GUI_Tutorial01>("Tutorial");
		// Both tutorial scripts sit on one object and share one UIPanel, so the alpha printed
		// later is whatever the last of them wrote.
		GUI_Tutorial02 tutorial02 = tutorial01.gameObject.AddComponent<GUI_Tutorial02>();
		tutorial01.thisPanel = tutorial02.thisPanel = Make<UIPanel>("TutorialPanel");
		// UIPanel starts at alpha 1, so the panel starts hidden here.
		tutorial01.thisPanel.alpha = 0;
		GameObject[] steps = Objects("Step", 4);
		// All steps start inactive, so the printed step is one a script made active, or -1.
		Array.ForEach(steps, s => s.SetActive(false));
		tutorial01.steps = steps;
		tutorial01.secondStepRot = Make<TweenRotation>("SecondStep");
		tutorial01.thirdStepRot = Make<TweenRotation>("ThirdStep");
		tutorial01.lastStepPosition = Make<TweenPosition>("LastStep");
		tutorial01.notifications = new GameObject("Notifications");
		tutorial02.introductionTween = new GameObject("Introduction");
		tutorial02.mainMenuTween = new GameObject("MainMenu");
		tutorial02.modeSelectionTween = new GameObject("ModeSelection");
		// The first of these frames runs every Awake and Start; the rest give Update, coroutines
		// and Invokes up to 2.5 s of game time.
		Frames(25, 0.1f);
		Console.WriteLine("Level 1: first time " + GUI_FirstTimePanel.firstTimeCheck + ", notice shown: " + Array.FindIndex(notify.childrens, w => w.alpha == 1) + " (0 offline, 6 update, 7 first play, 8 controls)");
		Console.WriteLine("Tutorial: panel alpha " + tutorial01.thisPanel.alpha + ", step " + Array.FindIndex(steps, s => s.activeSelf) + ", notifications shown " + tutorial01.notifications.activeSelf);
		// Handlers are called directly, as the UI's click events would call them.
		tutorial01.ClickQuickStart();
		tutorial01.ClickFreeMode();
		tutorial01.ClickEnv01();
		Console.WriteLine("Tutorial: after quick start, free mode and environment, step " + Array.FindIndex(steps, s => s.activeSelf));
		tutorial02.ContinueTutorial();
		tutorial02.ClickQuickStart();
		tutorial02.ClickChallengeMode();
		Console.WriteLine("Tutorial: after continue, quick start and challenge mode, panel alpha " + tutorial01.thisPanel.alpha);

		PlayerPrefs.SetInt("AWARDPOINTS", 500);
		CoinsManagerSilver coins = Make<CoinsManagerSilver>("Coins");
		coins.coinsLabel = Make<UILabel>("CoinsLabel");
		coins.countingAudioSource = Make<AudioSource>("CoinsSound");
		// Lets the coin manager's Awake and Start run before IncreaseCoins.
		Engine.Frame(0.02f);
		coins.IncreaseCoins(1000);
		int frames = 0;
		// Steps 0.02 s frames until endedAnimation is set, at most 500 of them; frames ends as the
		// number of frames run, or 501 if the count never finishes.
		while (!coins.endedAnimation && frames++ < 500)
		{
			Engine.Frame(0.02f);
		}
		Console.WriteLine("Silver: +1000 on 500 saves " + PlayerPrefs.GetInt("AWARDPOINTS") + ", label " + coins.coinsLabel.text + " after " + frames + " frames of 0.02 s");

		PlayerPrefs.SetInt("FUEL", 3);
		// Stored in Convert.ToString's current-culture form, twelve minutes before now.
		PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now.AddMinutes(-12)));
		Fuel_Refill fuel = Make<Fuel_Refill>("Fuel");
		fuel.refillTimer = Make<UILabel>("FuelTimer");
		// Three frames of 1 s each.
		Frames(3, 1);
		Console.WriteLine("Fuel: 3 units and 12 minutes gone gives " + PlayerPrefs.GetInt("FUEL") + ", next unit in " + fuel.refillTimer.text);

		// Currency holds gold; AWARDPOINTS is still 1500 from the coin step, since nothing here
		// clears PlayerPrefs.
		PlayerPrefs.SetInt("Currency", 50);
		GUI_Notifications notifications = Make<GUI_Notifications>("Affordable");
		notifications.carsPrices = new GUI_Notifications.Prices[] { new GUI_Notifications.Prices { goldPrice = 10, silverPrice = 1000, itemName = "Car01" } };
		notifications.gameModePrices = new GUI_Notifications.Prices[] { new GUI_Notifications.Prices { goldPrice = 100, silverPrice = 0, itemName = "Mode01" } };
		notifications.notificationPanelTween = Make<TweenAlpha>("AffordablePanel");
		notifications.notificationChildrens = Make<UIWidget>("AffordableText", 2);
		Engine.Frame(0.02f);
		// The stub tween's tweenFactor is 1 only after PlayForward, so this shows whether the
		// notice was opened.
		Console.WriteLine("Affordable: notice shown " + (notifications.notificationPanelTween.tweenFactor == 1) + " for car " + notifications.CheckForCars() + ", mode " + notifications.CheckForLocations());
		notifications.OkayButton();
		Console.WriteLine("Affordable: OK saves NotificationInteractCar " + PlayerPrefs.GetInt("NotificationInteractCar") + ", car check now " + notifications.CheckForCars());

		//Free drive, a new player's first race
		Engine.Reset();
		// GameMode 6 is the mode in which Mode_Free stays active; under 4 RaceTests expects it to
		// deactivate itself.
		PlayerPrefs.SetInt("GameMode", 6);
		Make<GameplayHandler>("Gameplay");
		Make<PlayerHandler>("Player");
		Mode_Free free = Make<Mode_Free>("FreeMode");
		free.freeModeTimer = Make<UILabel>("FreeTimer");
		free.freeModeLength = 5;
		GUI_TutorialGameplay gameplay = Make<GUI_TutorialGameplay>("GameplayTutorial");
		gameplay.pauseMenuScript = Make<GUI_PauseMenu>("PauseMenu");
		gameplay.thisPanelTween = Make<TweenAlpha>("TutorialPanel");
		gameplay.mainmenu = Make<TweenAlpha>("MainMenu");
		gameplay.pausePanel = Make<TweenAlpha>("PausePanel");
		GameObject[] pages = Objects("Page", 4);
		// Pages start hidden, so the print shows whether the script opened the first one.
		Array.ForEach(pages, p => p.SetActive(false));
		gameplay.tutorial01 = pages[0];
		gameplay.tutorial02 = pages[1];
		gameplay.tutorial03 = pages[2];
		gameplay.tutorial04 = pages[3];
		gameplay.images = Objects("Image", 3);
		// One description per Controls value, in GUI_PauseMenu's order.
		gameplay.descriptions = new string[] { "Tilt the phone to steer", "Turn the wheel to steer", "Press the arrows to steer" };
		gameplay.descriptionLabel = Make<UILabel>("Description");
		gameplay.arrows = Objects("Arrow", 5);
		// Five arrows, five rotation tweens and five buttons, one per walkthrough step.
		gameplay.arrowsRotation = Make<TweenRotation>("ArrowRotation", 5);
		gameplay.buttonNames = Objects("ButtonName", 4);
		gameplay.buttons = Make<UI2DSprite>("Button", 5);
		gameplay.blackBG = new GameObject("BlackBG");
		Frames(25, 0.1f);
		Console.WriteLine("Free drive: timer " + free.freeModeTimer.text + ", tutorial shown " + pages[0].activeSelf + ", timeScale " + Time.timeScale);
		gameplay.ContinueButton01();
		gameplay.SelectSteeringControls();
		gameplay.AutomaticControls();
		Console.WriteLine("Free drive: Controls " + PlayerPrefs.GetInt("Controls") + ", Acceleration " + PlayerPrefs.GetInt("Acceleration") + ", description \"" + gameplay.descriptionLabel.text + "\"");
		gameplay.LastContinueButton();
		gameplay.RaceButton();
		gameplay.BrakeButton();
		gameplay.NosButton();
		gameplay.HornButton();
		Console.WriteLine("Free drive: walkthrough at arrow " + Array.FindIndex(gameplay.arrows, a => a.activeSelf) + ", button depth " + gameplay.buttons[4].depth + ", timeScale " + Time.timeScale);
		gameplay.CameraChangeButton();
		Console.WriteLine("Free drive: ButtonTutorial " + PlayerPrefs.GetInt("ButtonTutorial") + ", black background shown " + gameplay.blackBG.activeSelf);
		// Four more seconds of frames; once something sets timeScale to 0, Engine.time stops
		// advancing and pending Invokes wait.
		Frames(40, 0.1f);
		Console.WriteLine("Free drive: timer " + free.freeModeTimer.text + ", timeScale " + Time.timeScale);

		//Race, the enemy reaches the checkpoint first
		Engine.Reset();
		// GameMode 4 is racing, the mode in which a winner is kept.
		PlayerPrefs.SetInt("GameMode", 4);
		Mode_Racing racing = Make<Mode_Racing>("Racing");
		racing.winnerLabel = Make<UILabel>("WinnerLabel");
		CheckPointRacing checkPoint = Make<CheckPointRacing>("CheckPoint");
		// The checkpoint plays an AudioSource found on its own object.
		checkPoint.gameObject.AddComponent<AudioSource>();
		EenemyCarScript enemy = Make<EenemyCarScript>("Enemy");
		enemy.gameObject.tag = "Enemy";
		// Each Update moves the car 20 × deltaTime along z, so the five frames of 0.1 s below
		// bring it to z = 10.
		enemy._speed = 20;
		// The collider shares the enemy's object, so it carries the Enemy tag.
		Collider enemyCollider = enemy.gameObject.AddComponent<Collider>();
		PlayerHandler player = Make<PlayerHandler>("PlayerCar");
		Collider playerCollider = Make<Collider>("PlayerCollider");
		playerCollider.gameObject.tag = "Player";
		playerCollider.transform.parent = new GameObject("PlayerBody").transform;
		// The player's collider sits two levels below the PlayerHandler: PlayerCollider, then
		// PlayerBody, then PlayerCar.
		playerCollider.transform.parent.parent = player.transform;
		Frames(5, 0.1f);
		// Triggers are sent by hand, as the physics engine would send them.
		checkPoint.OnTriggerEnter(enemyCollider);
		// Taken after the enemy's trigger, so the print can tell whether the car still moves.
		float z = enemy.transform.position.z;
		Engine.Frame(0.1f);
		checkPoint.OnTriggerEnter(playerCollider);
		// Gives Invokes the checkpoint scheduled up to 0.3 s of game time to fire.
		Frames(3, 0.1f);
		Console.WriteLine("Race: winner " + racing.winner + ", label " + racing.winnerLabel.text + ", enemy speed " + enemy._speed + ", enemy still moves " + (enemy.transform.position.z != z) + ", timeScale " + Time.timeScale);
	}
}
