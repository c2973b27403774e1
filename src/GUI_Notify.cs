using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one notification panel at a time by fading in a child widget. Index 0 is offline, 1 is low
/// memory, 6 is update available, 7 is first play and 8 is controls.
/// </summary>
public class GUI_Notify : MonoBehaviour
{
	//Noti panel : this is main notification panel
	public TweenAlpha notificationsPanel;

	//Notification panel children
	public UIWidget[] childrens;

	//Current Game version, set in the inspector.
	public int currentVersion;

	//Updated game version, set in the inspector.
	public int updatedVersion;

	//Need to check once when game is started
	public static bool check;

	/// <summary>
	/// Never read in this class.
	/// </summary>
	bool checkBundles;

	//Need to check only once when player starts the game with no internet
	public static bool checkOnce;

	//Show the notification panel only once
	public static bool onceCheck;

	/// <summary>
	/// Static, so Update in every scene holds back the update panel until an online check has
	/// succeeded.
	/// </summary>
	public static bool noInternet;

	//Noti audio
	public AudioSource notificationShowSound;

	/// <summary>
	/// The reachability request only runs when the device has more than 1024 MB of memory. Below
	/// that, noInternet stays at its previous value, which is false on a first launch.
	/// </summary>
	IEnumerator Start()
	{
		
		//Low memory devices skip the online check
		if(SystemInfo.systemMemorySize <= 1024)
		{
			notificationsPanel.PlayForward();
			// A device reporting exactly 1024 MB counts as low memory.
			childrens[1].alpha = 1;
		}
		else
		{
			WWW www = new WWW("https://www.google.com");
			yield return www;
			// Any request error counts as offline, including a failure of the target site itself.
			if(www.error != null)
			{
				noInternet = true;
				//Display error message to player
				if (!checkOnce)
				{
					notificationsPanel.PlayForward();
					childrens[0].alpha = 1;
					checkOnce = true;
				}
			}
			else
			{
				noInternet = false;
				//Wait 2 secs for player to see the panel.
				yield return new WaitForSeconds(2);

				//First time checkings
				if (!check && Application.loadedLevel == 1)
				{
					//Check if this is first time played, so we dont show new update
					if (GUI_FirstTimePanel.firstTimeCheck)
					{
						notificationsPanel.PlayForward();
						childrens[7].alpha = 1;
					}
					else
					{
						//Checking how many times have the player tried to skip the update.
						//We dont want to show player message evrytime.
						if (!PlayerPrefs.HasKey("SkipOnce"))
						{
							// The first non-first-time launch only records the key. The controls
							// panel shows from the second such launch onward.
							PlayerPrefs.SetInt("SkipOnce", 1);
						}
						else
						{
							if (!onceCheck)
							{
								notificationsPanel.PlayForward();
								childrens[8].alpha = 1;
								notificationShowSound.Play();
								onceCheck = true;
							}
						}
					}
				}
			}
		}
	}

	void Update()
	{
		//New Update Checking
		if(!noInternet)
		{
			// Only fires when the inspector versions differ. The flag makes it fire once per
			// session.
			if (currentVersion < updatedVersion && !check)
			{
				notificationsPanel.PlayForward();
				childrens[6].alpha = 1;
				check = true;
			}
		}
	}

	//New update button
	public void UpdateButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.talmetro.racing.ferocity.apps");
	}

	//Close this panel
	public void CloseNotification()
	{
		notificationsPanel.PlayReverse();
		//Close all panels
		for (int i = 0; i < childrens.Length; i++)
		{
			childrens[i].alpha = 0;
		}
		//If first time is not checking, but we are updating, show this controll panel.
		if (!onceCheck && check)
		{
			notificationsPanel.PlayForward();
			childrens[8].alpha = 1;
			onceCheck = true;
		}
	}

	//Exit button
	public void CloseGame()
	{
		Application.Quit();
	}

	//NotificationPanel Sound
	public void PlaySound()
	{
		notificationShowSound.Play();
	}

}
