/*
 * Runs an in-race tutorial: after the game starts it waits two seconds, then pauses and shows the
 * first panel if the saved player level is below 2 and the tutorial was never finished. The
 * handlers step through control and acceleration choices, then LastContinueButton resumes play and
 * starts an arrow walkthrough over five on-screen buttons, each handler hiding the previous arrow
 * and raising the next button's depth. Progress is kept in the PlayerPrefs keys GameplayTutorial
 * and ButtonTutorial.
 */
using UnityEngine;
using System.Collections;

public class GUI_TutorialGameplay : MonoBehaviour
{
	//Panel tween
	public TweenAlpha thisPanelTween;
	//Mainmenu panel tween
	public TweenAlpha mainmenu;
	//Paused panel tween
	public TweenAlpha pausePanel;
	//Controls images
	public GameObject[] images;
	//Tutorials
	public GameObject tutorial01;
	public GameObject tutorial02;
	public GameObject tutorial03;
	public GameObject tutorial04;
	//Description text
	public string[] descriptions;
	public UILabel descriptionLabel;
	//Used to set TimeScale real fast
	public GUI_PauseMenu pauseMenuScript;
	//Chosen controls: 0 tilt, 1 steering wheel, 2 buttons
	int selectedControls = 0;
	//Show once
	bool once = false;
	//Arrows
	public GameObject[] arrows;
	//Tution arrows rotation
	public TweenRotation[] arrowsRotation;
	//Button info under arrows
	public GameObject[] buttonNames;
	//Button sprites
	public UI2DSprite[] buttons;
	//blackBG
	public GameObject blackBG;

	public void Update()
	{
		// The once flag starts the coroutine a single time per instance, even though gameStarted
		// stays true.
		if (GameplayHandler.gameStarted && !once)
		{
			once = true;
			StartCoroutine(StartTutorial());
		}
	}

	public IEnumerator StartTutorial()
	{
		// WaitForSeconds uses scaled time, and timeScale is still normal at this point.
		yield return new WaitForSeconds(2);
		// GetInt returns 0 for a missing PLAYERLEVEL key, so a fresh profile with level 0
		// qualifies.
		if (PlayerPrefs.GetInt("PLAYERLEVEL") < 2 && !PlayerPrefs.HasKey("GameplayTutorial"))
		{
			//Pause the game
			pauseMenuScript.PauseGameButton();
			pausePanel.PlayReverse();
			mainmenu.PlayForward();
			thisPanelTween.PlayForward();
			tutorial01.SetActive(true);
			Time.timeScale = 0;
		}
	}

	public void ContinueButton01()
	{
		tutorial01.SetActive(false);
		tutorial02.SetActive(true);
	}

	public void SelectTiltControls()
	{
		pauseMenuScript.ControlsTilt();
		tutorial02.SetActive(false);
		tutorial03.SetActive(true);
		// selectedControls indexes images and descriptions in SetTextAndImage, so entries 0, 1 and
		// 2 must match tilt, steering and buttons.
		selectedControls = 0;
	}

	public void SelectSteeringControls()
	{
		pauseMenuScript.ControlsSteering();
		tutorial02.SetActive(false);
		tutorial03.SetActive(true);
		selectedControls = 1;
	}

	public void SelectButtonControls()
	{
		pauseMenuScript.ControlsButtons();
		tutorial02.SetActive(false);
		tutorial03.SetActive(true);
		selectedControls = 2;
	}

	public void ManualControls()
	{
		pauseMenuScript.AccelerationManual();
		tutorial03.SetActive(false);
		tutorial04.SetActive(true);
		SetTextAndImage();
	}

	public void AutomaticControls()
	{
		pauseMenuScript.AccelerationAuto();
		tutorial03.SetActive(false);
		tutorial04.SetActive(true);
		SetTextAndImage();
	}

	public void SetTextAndImage()
	{
		// If no Select handler ran, selectedControls stays 0 and the tilt image and text are
		// shown.
		images[selectedControls].SetActive(true);
		descriptionLabel.text = descriptions[selectedControls];
	}

	public void LastContinueButton()
	{
		// Saving GameplayTutorial keeps StartTutorial from showing the panels again and lets
		// ButtonWalkthroughRunning return true.
		PlayerPrefs.SetInt("GameplayTutorial", 1);
		thisPanelTween.PlayReverse();
		pauseMenuScript.ResumeGameButton();
		//Functions
		arrows[0].SetActive(true);
		arrowsRotation[0].PlayForward();
		//Blacbhg
		blackBG.SetActive(true);
		buttonNames[0].SetActive(true);
		// Depth 20 marks the highlighted button; each later handler sets the previous one back to
		// 10 and the next to 20.
		buttons[0].depth = 20;
	}

	// The button handlers only advance the walkthrough once LastContinueButton saves
	// GameplayTutorial as 1, and until CameraChangeButton saves ButtonTutorial as 1.
	bool ButtonWalkthroughRunning()
	{
		return PlayerPrefs.GetInt("GameplayTutorial") == 1 && PlayerPrefs.GetInt("ButtonTutorial") != 1;
	}

	public void RaceButton()
	{
		if (ButtonWalkthroughRunning())
		{
			arrows[0].SetActive(false);
			arrows[1].SetActive(true);
			arrowsRotation[1].PlayForward();
			buttonNames[0].SetActive(false);
			buttonNames[1].SetActive(true);
			buttons[0].depth = 10;
			buttons[1].depth = 20;
		}
	}

	public void BrakeButton()
	{
		if (ButtonWalkthroughRunning())
		{
			arrows[1].SetActive(false);
			arrows[2].SetActive(true);
			arrowsRotation[2].PlayForward();
			buttonNames[1].SetActive(false);
			buttonNames[2].SetActive(true);
			buttons[1].depth = 10;
			buttons[2].depth = 20;
		}
	}

	public void NosButton()
	{
		if (ButtonWalkthroughRunning())
		{
			arrows[2].SetActive(false);
			arrows[3].SetActive(true);
			arrowsRotation[3].PlayForward();
			buttonNames[2].SetActive(false);
			buttonNames[3].SetActive(true);
			buttons[2].depth = 10;
			buttons[3].depth = 20;
		}
	}

	public void HornButton()
	{
		if (ButtonWalkthroughRunning())
		{
			arrows[3].SetActive(false);
			arrows[4].SetActive(true);
			arrowsRotation[4].PlayForward();
			// Unlike the earlier handlers, no buttonNames entry is shown for the fifth button.
			buttonNames[3].SetActive(false);
			buttons[3].depth = 10;
			buttons[4].depth = 20;
		}
	}

	public void CameraChangeButton()
	{
		if (ButtonWalkthroughRunning())
		{
			// After this save ButtonWalkthroughRunning returns false, so every button handler does
			// nothing from then on.
			PlayerPrefs.SetInt("ButtonTutorial", 1);
			arrows[4].SetActive(false);
			blackBG.SetActive(false);
			buttons[4].depth = 10;
		}
	}

}
