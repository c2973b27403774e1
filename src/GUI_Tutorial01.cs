/*
 * Shows step 0 and hides the notifications object when FirstStartScene.showTutorial is set,
 * otherwise shows notifications; each click handler then hides one step, shows the next and plays
 * its tween, from step 0 to step 3.
 */
using UnityEngine;

public class GUI_Tutorial01 : MonoBehaviour
{
	//Same panel as the tutorial2
	public UIPanel thisPanel;
	//Steps
	public GameObject[] steps;
	//Tween
	public TweenRotation secondStepRot;
	public TweenRotation thirdStepRot;
	public TweenPosition lastStepPosition;
	//Notification panel
	public GameObject notifications;

	public void Start()
	{
		if (FirstStartScene.showTutorial)
		{
			notifications.SetActive(false);
			// Clearing the static flag keeps a later Start from showing the tutorial again.
			FirstStartScene.showTutorial = false;
			thisPanel.alpha = 1;
			steps[0].SetActive(true);
			return;
		}
		else
		{
			notifications.SetActive(true);
		}
	}

	public void ClickQuickStart()
	{
		steps[0].SetActive(false);
		steps[1].SetActive(true);
		secondStepRot.PlayForward();
	}

	public void ClickFreeMode()
	{
		steps[1].SetActive(false);
		steps[2].SetActive(true);
		thirdStepRot.PlayForward();
	}

	public void ClickEnv01()
	{
		steps[2].SetActive(false);
		steps[3].SetActive(true);
		lastStepPosition.PlayForward();
	}

}
