using UnityEngine;

/// <summary>
/// Second half of the shared tutorial panel. Hiding the panel by alpha ends the tutorial without
/// disabling the objects.
/// </summary>
public class GUI_Tutorial02 : MonoBehaviour
{
	//Same panel as the tutorial1
	public UIPanel thisPanel;
	//Intro panel Tween
	public GameObject introductionTween;
	//MainMenu panel Tween
	public GameObject mainMenuTween;
	//ModeSelection panel Tween
	public GameObject modeSelectionTween;

	//Skip button
	public void CancelTutorial()
	{
		thisPanel.alpha = 0;
		introductionTween.SetActive(false);
	}

	//Continue button
	public void ContinueTutorial()
	{
		introductionTween.SetActive(false);
		mainMenuTween.SetActive(true);
	}

	public void ClickQuickStart()
	{
		mainMenuTween.SetActive(false);
		modeSelectionTween.SetActive(true);
	}

	public void ClickChallengeMode()
	{
		modeSelectionTween.SetActive(false);
		// The mode selection step is hidden first, so it does not stay active under a transparent
		// panel.
		thisPanel.alpha = 0;
	}

}
