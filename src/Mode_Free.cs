/*
 * Counts down freeModeLength seconds in game mode 6 and ends the game at zero; in any other mode
 * the object disables itself in Awake.
 */
using UnityEngine;

public class Mode_Free : MonoBehaviour
{
	//Level challeges handling
	public UILabel freeModeTimer;
	//Free mode
	public float freeModeLength;

	private PlayerHandler thisPlayer;


	public void Awake()
	{
		if (PlayerPrefs.GetInt("GameMode") == 6)
		{
			freeModeTimer.enabled = true;
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		//Not disturb during intro
		if (!thisPlayer)
		{
			// Until a PlayerHandler exists the countdown does not run.
			thisPlayer = FindObjectOfType<PlayerHandler>();
		}
		else
		{
			freeModeTimer.text = freeModeLength.ToString("F0");
																		
			if(freeModeLength >= 0) { 
				 freeModeLength -= Time.deltaTime; 
			} 


			if (freeModeLength <= 0)
			{
				thisPlayer.OnGameOver(0.1f);
			}
		}
	}
}
