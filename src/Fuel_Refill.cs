/*
 * Restores fuel with real elapsed time while this scene is open. Start begins a once-per-second
 * StartRefueling poll only if a FuelTime timestamp is stored. While FUEL is below 10, each poll
 * adds one unit per full 5 minutes since that timestamp, up to 10 units. It then clamps FUEL to 10
 * and resets the timestamp to now. Under 5 minutes it shows a countdown to the next unit instead.
 * At full fuel it clears the timer label.
 */
using System;
using UnityEngine;

public class Fuel_Refill : MonoBehaviour {
    public UILabel refillTimer;

    // Use this for initialization
    void Start () {
        if (PlayerPrefs.HasKey("FuelTime")) {
            // The first poll comes after 0.1 seconds, so the label updates almost at once.
            InvokeRepeating("StartRefueling", 0.1f, 1f);
        }
    }

    public void StartRefueling() {
        if (PlayerPrefs.GetInt("FUEL") < 10) {
            // The timestamp is stored as the culture-formatted string from Convert.ToString and
            // parsed back here with the current culture.
            DateTime fuelTime = Convert.ToDateTime(PlayerPrefs.GetString("FuelTime"));
            TimeSpan elapsed = DateTime.Now.Subtract(fuelTime);

            // A day or more is already over 50 minutes, so this branch gives the same +10 as the
            // next one.
            if (elapsed.Days >= 1)
            {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 10);
                if (PlayerPrefs.GetInt("FUEL") > 10) {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                // Resetting the timestamp to now drops any leftover partial interval: 12 minutes
                // elapsed gives +2, and the spare 2 minutes are lost.
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else 
            if (elapsed.TotalMinutes >= 50) {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 10);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 45)
            {
                // For example, 47 minutes elapsed lands here: 47 is under 50 but at least 45, so
                // FUEL gains 9 before the clamp.
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 9);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 40)
            {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 8);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 35)
            {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 7);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 30)
            {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 6);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 25)
            {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 5);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 20)
            {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 4);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 15)
            {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 3);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 10)
            {
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 2);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else if (elapsed.TotalMinutes >= 5)
            {
                // Every bonus branch follows the same pattern: add, clamp to 10, restamp. Changing
                // the step size means editing every threshold and amount together.
                PlayerPrefs.SetInt("FUEL", PlayerPrefs.GetInt("FUEL") + 1);
                if (PlayerPrefs.GetInt("FUEL") > 10)
                {
                    PlayerPrefs.SetInt("FUEL", 10);
                }
                PlayerPrefs.SetString("FuelTime", Convert.ToString(DateTime.Now));
            }
            else {
                // Counts down to the 5-minute mark from the Minutes and Seconds parts: at 1 minute
                // 20 seconds elapsed, this shows "03 : 39".
                refillTimer.text = (4 - elapsed.Minutes).ToString("D2") + " : " + (59 - elapsed.Seconds).ToString("D2");
            }
        } else {
            // Full fuel leaves the timestamp untouched, so refilling restarts from the last stamp
            // once FUEL drops below 10.
            refillTimer.text = "";
        }      
    }
}
