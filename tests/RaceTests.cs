/*
 * Checks the race scene's scripts against the stub engine: the gameplay tutorial's pages, saved
 * choices and button walkthrough, the free drive countdown, and who wins at the racing checkpoint.
 * Helpers build each scene with SceneTest's Make and Hidden. Race also stores its objects in
 * fields so the tests can send triggers and read the results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The race scene: the gameplay tutorial, free drive and the racing checkpoint.
/// </summary>
public class RaceTests : SceneTest
{
	GUI_TutorialGameplay GameplayTutorial()
	{
		// GameplayHandler's Start runs in the same first frame as the tutorial's.
		Make<GameplayHandler>();
		GUI_TutorialGameplay tutorial = Make<GUI_TutorialGameplay>();
		tutorial.pauseMenuScript = Make<GUI_PauseMenu>();
		tutorial.thisPanelTween = Make<TweenAlpha>();
		tutorial.mainmenu = Make<TweenAlpha>();
		tutorial.pausePanel = Make<TweenAlpha>();
		// Preset to 1, so the later 0 shows the tutorial reversed the pause panel.
		tutorial.pausePanel.tweenFactor = 1;
		GameObject[] pages = Hidden(4);
		tutorial.tutorial01 = pages[0];
		tutorial.tutorial02 = pages[1];
		tutorial.tutorial03 = pages[2];
		tutorial.tutorial04 = pages[3];
		tutorial.images = Hidden(3);
		tutorial.descriptions = new[] { "tilt", "steering", "buttons" };
		tutorial.descriptionLabel = Make<UILabel>();
		tutorial.arrows = Hidden(5);
		tutorial.arrowsRotation = Make<TweenRotation>(5);
		tutorial.buttonNames = Hidden(4);
		tutorial.buttons = Make<UI2DSprite>(5);
		tutorial.blackBG = Hidden(1)[0];
		// 19 frames of 0.1 s are 1.9 s, short of the first page, which shows after 3 more frames
		// at 2.2 s.
		Frames(19, 0.1f);
		return tutorial;
	}

	[Fact]
	public void GameplayTutorialPausesFirstRaceSavesChoicesAndWalksThroughButtons()
	{
		GUI_TutorialGameplay tutorial = GameplayTutorial();
		Assert.False(tutorial.tutorial01.activeSelf);
		// Buttons pressed before the walkthrough starts neither show it nor end it.
		tutorial.RaceButton();
		tutorial.CameraChangeButton();
		Assert.False(tutorial.arrows[1].activeSelf);
		Assert.False(PlayerPrefs.HasKey("ButtonTutorial"));
		Frames(3, 0.1f);
		Assert.True(tutorial.tutorial01.activeSelf);
		// The first page pauses the game and tweens in this panel.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, tutorial.thisPanelTween.tweenFactor);
		Assert.Equal(0, tutorial.pausePanel.tweenFactor);

		tutorial.ContinueButton01();
		tutorial.SelectSteeringControls();
		tutorial.ManualControls();
		// Steering wheel and manual acceleration are saved as 1 and 0, and the matching image and
		// description show.
		Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
		Assert.Equal(0, PlayerPrefs.GetInt("Acceleration"));
		Assert.True(tutorial.images[1].activeSelf);
		Assert.Equal("steering", tutorial.descriptionLabel.text);
		Assert.True(tutorial.tutorial04.activeSelf);

		// The last page saves GameplayTutorial, resumes time and points the first arrow at the
		// race button.
		tutorial.LastContinueButton();
		Assert.Equal(1, PlayerPrefs.GetInt("GameplayTutorial"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(tutorial.arrows[0].activeSelf);
		tutorial.RaceButton();
		tutorial.BrakeButton();
		tutorial.NosButton();
		tutorial.HornButton();
		Assert.Equal(new[] { false, false, false, false, true }, tutorial.arrows.Select(a => a.activeSelf));
		// Each pressed button drops back to depth 10 and the next one rises to 20; after the horn
		// this is the fifth.
		Assert.Equal(new[] { 10, 10, 10, 10, 20 }, tutorial.buttons.Select(b => b.depth));
		// The camera button ends the walkthrough, saves ButtonTutorial and hides the black
		// background.
		tutorial.CameraChangeButton();
		Assert.Equal(1, PlayerPrefs.GetInt("ButtonTutorial"));
		Assert.False(tutorial.blackBG.activeSelf);
		tutorial.RaceButton();
		// Once ButtonTutorial is saved, the race button no longer moves the arrows or depths.
		Assert.False(tutorial.arrows[1].activeSelf);
		Assert.All(tutorial.buttons, b => Assert.Equal(10, b.depth));
	}

	/// <summary>
	/// Level 2, or a saved GameplayTutorial at level 0, is expected to keep the tutorial hidden and
	/// time running.
	/// </summary>
	[Theory]
	[InlineData(2, false)]
	[InlineData(0, true)]
	public void GameplayTutorialSkipsLevelTwoAndSeenTutorial(int level, bool seen)
	{
		PlayerPrefs.SetInt("PLAYERLEVEL", level);
		if (seen)
		{
			PlayerPrefs.SetInt("GameplayTutorial", 1);
		}
		GUI_TutorialGameplay tutorial = GameplayTutorial();
		// Ten more frames pass the 2.2 s at which the first test sees the page.
		Frames(10, 0.1f);
		Assert.False(tutorial.tutorial01.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FreeDriveCountsDownAndEndsTheGameOnlyInModeSix()
	{
		PlayerPrefs.SetInt("GameMode", 6);
		Make<PlayerHandler>();
		Mode_Free free = Make<Mode_Free>();
		free.freeModeTimer = Make<UILabel>();
		// Disabled, so the test can see the script enable it.
		free.freeModeTimer.enabled = false;
		free.freeModeLength = 3;
		// 11 frames of 0.2 s are 2.2 s: with length 3 the label reads 1 and time still runs; after
		// 8 more the game is over.
		Frames(11, 0.2f);
		Assert.True(free.freeModeTimer.enabled);
		Assert.Equal("1", free.freeModeTimer.text);
		Assert.Equal(1, Time.timeScale);
		Frames(8, 0.2f);
		Assert.Equal(0, Time.timeScale);

		Launch();
		// Under GameMode 4 the free mode object is expected to deactivate itself without writing
		// the label.
		PlayerPrefs.SetInt("GameMode", 4);
		free = Make<Mode_Free>();
		free.freeModeTimer = Make<UILabel>();
		free.freeModeLength = 3;
		Frames(3, 0.2f);
		Assert.False(free.gameObject.activeSelf);
		Assert.Equal("", free.freeModeTimer.text);
	}

	/// <summary>
	/// Set by Race, so the tests can send triggers and read the results.
	/// </summary>
	Mode_Racing racing;
	CheckPointRacing checkPoint;
	EenemyCarScript enemy;
	Collider enemyCollider;
	Collider playerCollider;

	void Race(int mode)
	{
		PlayerPrefs.SetInt("GameMode", mode);
		racing = Make<Mode_Racing>();
		racing.winnerLabel = Make<UILabel>();
		checkPoint = Make<CheckPointRacing>();
		checkPoint.gameObject.AddComponent<AudioSource>();
		enemy = Make<EenemyCarScript>();
		enemy.gameObject.tag = "Enemy";
		// Two frames of 0.1 s at speed 10 bring the car to z = 2 before any trigger.
		enemy._speed = 10;
		enemyCollider = enemy.gameObject.AddComponent<Collider>();
		playerCollider = Make<Collider>();
		playerCollider.gameObject.tag = "Player";
		playerCollider.transform.parent = new GameObject("Body").transform;
		// The player's collider sits two levels below the PlayerHandler.
		playerCollider.transform.parent.parent = Make<PlayerHandler>().transform;
		Frames(2, 0.1f);
	}

	[Fact]
	public void FirstCarAtCheckpointWinsAndPlayersGameEnds()
	{
		Race(4);
		Assert.True(enemy.transform.position.z > 0);
		checkPoint.OnTriggerEnter(enemyCollider);
		// Taken after the enemy's trigger; the car is expected to stay there.
		float z = enemy.transform.position.z;
		checkPoint.OnTriggerEnter(playerCollider);
		Assert.Equal("Enemy", racing.winner);
		Assert.Equal("Enemy", racing.winnerLabel.text);
		Assert.True(checkPoint.GetComponent<AudioSource>().isPlaying);
		// Two frames later the player's game is expected to be over.
		Frames(2, 0.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(z, enemy.transform.position.z);
		Assert.Equal(2, enemy.tempTime);

		Launch();
		// With the player first, the player wins.
		Race(4);
		checkPoint.OnTriggerEnter(playerCollider);
		checkPoint.OnTriggerEnter(enemyCollider);
		Assert.Equal("Player", racing.winner);
		Assert.Equal("Player", racing.winnerLabel.text);
	}

	[Fact]
	public void OutsideRacingTheEnemyStillStopsAndNoWinnerIsKept()
	{
		// GameMode 6 stops the enemy too, but no winner is kept and the game is not ended.
		Race(6);
		checkPoint.OnTriggerEnter(enemyCollider);
		checkPoint.OnTriggerEnter(playerCollider);
		Assert.Equal(0, enemy._speed);
		Assert.Equal("", racing.winner);
		Frames(2, 0.1f);
		Assert.Equal(1, Time.timeScale);
	}
}
