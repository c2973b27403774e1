using UnityEngine;

/// <summary>
/// The player's car: ends the game when a mode or checkpoint says so.
/// </summary>
public class PlayerHandler : MonoBehaviour
{
	public void OnGameOver(float delay)
	{
		Invoke("GameOver", delay);
	}

	void GameOver()
	{
		// Unscaled time keeps counting, so CoinsManagerSilver's count goes on
		Time.timeScale = 0;
	}
}
