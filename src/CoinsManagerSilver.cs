/*
 * Animates a label that counts the AWARDPOINTS total up or down. IncreaseCoins and DecreaseCoins
 * write the new total to PlayerPrefs at once, set a target relative to the shown value, and start
 * the looping count sound through Count. Update then moves the shown value toward that target with
 * unscaled time, so counting continues while Time.timeScale is zero. Within 1 of the target, it
 * snaps the label to the stored total, stops the sound and sets endedAnimation.
 */
using UnityEngine;

public class CoinsManagerSilver : MonoBehaviour {
    public UILabel coinsLabel;
    private string originalText;
    private float speed;
    private float shownValue;
    float targetValue;
    private bool actNow;
    public bool endedAnimation;
    bool increaseBool;
    bool decreaseBool;
    public AudioSource countingAudioSource;

    // Use this for initialization
    void Start () {
        coinsLabel.text = PlayerPrefs.GetInt("AWARDPOINTS").ToString("N0");
        shownValue = PlayerPrefs.GetInt("AWARDPOINTS");
    }
	
	// Update is called once per frame
	void Update () {
        if (!actNow) return;
        if (endedAnimation) return;

        // Restarts the count sound if something stopped it while the count is still running.
        if (countingAudioSource != null && !countingAudioSource.isPlaying) {
            countingAudioSource.Play();
        }
        shownValue = Mathf.MoveTowards(shownValue, targetValue, Time.unscaledDeltaTime * speed);
        coinsLabel.text = shownValue.ToString("N0");

        if (increaseBool) {
            // The final snap reads the stored total, so the label ends on the saved value even if
            // repeated calls moved the target.
            if (targetValue - shownValue <= 1) {
                if (countingAudioSource != null && countingAudioSource.isPlaying) {
                    countingAudioSource.Stop();
                }
                coinsLabel.text = PlayerPrefs.GetInt("AWARDPOINTS").ToString("N0");
                shownValue = PlayerPrefs.GetInt("AWARDPOINTS");
                endedAnimation = true;
                increaseBool = false;
            }
        }

        if (decreaseBool) {
            if (shownValue - targetValue <= 1)
            {
                if (countingAudioSource != null && countingAudioSource.isPlaying)
                {
                    countingAudioSource.Stop();
                }
                coinsLabel.text = PlayerPrefs.GetInt("AWARDPOINTS").ToString("N0");
                shownValue = PlayerPrefs.GetInt("AWARDPOINTS");
                endedAnimation = true;
                decreaseBool = false;
            }
        }
	}

    public void Count() {
        countingAudioSource.Play();
        // These flags keep the count sound playing and at full volume while the AudioListener is
        // paused or turned down.
        countingAudioSource.ignoreListenerPause = true;
        countingAudioSource.ignoreListenerVolume = true;
        countingAudioSource.loop = true;
        actNow = true;
    }

    public void IncreaseCoins(int value) {
        // Speed is half the change per second, so every change takes about two seconds: +500 moves
        // at 250 per second.
        speed = value * 0.5f;
        endedAnimation = false;
        // The target builds on the shown value, so a second call mid-count adds to wherever the
        // display currently is.
        targetValue = shownValue + value;
        increaseBool = true;
        Count();
        PlayerPrefs.SetInt("AWARDPOINTS", PlayerPrefs.GetInt("AWARDPOINTS") + value);
    }

    public void DecreaseCoins(int value)
    {
        speed = value * 0.5f;
        endedAnimation = false;
        targetValue = shownValue - value;
        decreaseBool = true;
        Count();
        PlayerPrefs.SetInt("AWARDPOINTS", PlayerPrefs.GetInt("AWARDPOINTS") - value);
    }
}
