using UnityEngine;

/// <summary>
/// The game-over screen; GUI_Notifications only holds a reference to it.
/// </summary>
public class GUI_GameOver : MonoBehaviour
{
}
