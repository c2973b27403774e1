using UnityEngine;

/// <summary>
/// Pauses and resumes the game, and saves the player's choice of controls and acceleration.
/// </summary>
public class GUI_PauseMenu : MonoBehaviour
{
	public void PauseGameButton()
	{
		Time.timeScale = 0;
	}

	public void ResumeGameButton()
	{
		Time.timeScale = 1;
	}

	//Controls: 0 tilt, 1 steering wheel, 2 buttons
	public void ControlsTilt()
	{
		PlayerPrefs.SetInt("Controls", 0);
	}

	public void ControlsSteering()
	{
		PlayerPrefs.SetInt("Controls", 1);
	}

	public void ControlsButtons()
	{
		PlayerPrefs.SetInt("Controls", 2);
	}

	//Acceleration: 0 manual, 1 automatic
	public void AccelerationManual()
	{
		PlayerPrefs.SetInt("Acceleration", 0);
	}

	public void AccelerationAuto()
	{
		PlayerPrefs.SetInt("Acceleration", 1);
	}
}
