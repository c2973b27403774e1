using UnityEngine;

/// <summary>
/// Racing mode (GameMode 4): holds the winner that CheckPointRacing records and shows it when the
/// race ends.
/// </summary>
public class Mode_Racing : MonoBehaviour
{
	//"Player" or "Enemy", empty until a car reaches the checkpoint
	public string winner = "";
	public UILabel winnerLabel;

	public void RaceEnded()
	{
		winnerLabel.text = winner;
	}
}
