using UnityEngine;

/// <summary>
/// The first scene's script: asks for the menu tutorial on a first launch, then loads the main menu
/// (level 1).
/// </summary>
public class FirstStartScene : MonoBehaviour
{
	//Read and cleared by GUI_Tutorial01
	public static bool showTutorial;

	void Start()
	{
		if (!PlayerPrefs.HasKey("FirstStart"))
		{
			PlayerPrefs.SetInt("FirstStart", 1);
			showTutorial = true;
		}
		Application.LoadLevel(1);
	}
}
