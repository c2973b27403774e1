using UnityEngine;

/// <summary>
/// Tells whether this launch is the first one, so GUI_Notify shows the first play notice instead
/// of the controls.
/// </summary>
public class GUI_FirstTimePanel : MonoBehaviour
{
	public static bool firstTimeCheck;

	void Awake()
	{
		firstTimeCheck = !PlayerPrefs.HasKey("FirstTime");
		PlayerPrefs.SetInt("FirstTime", 1);
	}
}
