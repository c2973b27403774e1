using UnityEngine;

/// <summary>
/// Marks that the race scene has started; GUI_TutorialGameplay waits for it.
/// </summary>
public class GameplayHandler : MonoBehaviour
{
	public static bool gameStarted;

	void Start()
	{
		gameStarted = true;
	}
}
