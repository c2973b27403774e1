/*
 * Finish-line trigger for the race mode, where the PlayerPrefs value GameMode is 4. The first
 * tagged Player or Enemy car to enter becomes the recorded winner on the Mode_Racing script. A
 * player entry also ends that player's game and the race. Update looks up the Mode_Racing instance
 * each frame until one is found.
 */
using UnityEngine;

public class CheckPointRacing : MonoBehaviour
{
    AudioSource thisSound;
    Mode_Racing racingScript;

    // Use this for initialization
    void Start()
    {
        thisSound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("GameMode") == 4)
        {
            if (!racingScript)
            {
                racingScript = FindObjectOfType<Mode_Racing>();
            }
        }
    }
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if (PlayerPrefs.GetInt("GameMode") == 4)
            {
                thisSound.Play();
                // The PlayerHandler is looked up two levels above the collider's object in the
                // hierarchy.
                col.gameObject.transform.parent.transform.parent.GetComponent<PlayerHandler>().OnGameOver(0.1f);
                // An earlier Enemy arrival keeps its win, but RaceEnded still runs here.
                if (racingScript.winner == "")
                {
                    racingScript.winner = "Player";
                }
                racingScript.RaceEnded();
            }
        }
        if (col.gameObject.CompareTag("Enemy"))
        {
            // Enemy cars are stopped on contact in every mode, not only in races.
            col.gameObject.GetComponent<EenemyCarScript>()._speed = 0;
            col.gameObject.GetComponent<EenemyCarScript>().tempTime = 2;
            if (PlayerPrefs.GetInt("GameMode") == 4)
            {
                if (racingScript.winner == "")
                {
                    racingScript.winner = "Enemy";
                }
            }
        }
    }
}
