/*
 * Shows a one-time notice when the player can afford a locked car or game mode. CheckForCars and
 * CheckForLocations scan their price tables for an item not marked owned whose gold (Currency) and
 * silver (AWARDPOINTS) prices are both met. Each returns false once its NotificationInteract flag
 * is 1. The static onceCheck stops Start from showing the panel again in the same run. The buttons
 * hide or act on the notice and set those flags, so later checks stay silent.
 */
using UnityEngine;

public class GUI_Notifications : MonoBehaviour {

    /// <summary>
    /// The itemName field doubles as the PlayerPrefs key whose value 1 marks the item as owned.
    /// </summary>
    [System.Serializable]
    public struct Prices {
        public int goldPrice;
        public int silverPrice;
        public string itemName;
    }

    public GUI_GameOver gameOverScript;
    public TweenAlpha notificationPanelTween;
    public UIWidget[] notificationChildrens;
    /// <summary>
    /// Being static, this flag survives scene loads but resets when the application restarts.
    /// </summary>
    public static bool onceCheck;
    public Prices[] carsPrices;
    public Prices[] gameModePrices;

    void Start()
    {
        // Once a session, the notice shows when an item is affordable.
        if (!onceCheck && (CheckForCars() || CheckForLocations()))
        {
            onceCheck = true;
            notificationPanelTween.PlayForward();
            for (int i = 0; i < notificationChildrens.Length; i++)
            {
                notificationChildrens[i].alpha = 1;
            }
        }
    }

    public void OkayButton()
    {
        for (int i = 0; i < notificationChildrens.Length; i++)
        {
            notificationChildrens[i].alpha = 0;
        }
        notificationPanelTween.PlayReverse();
        // Each flag is set only for a category that still has an affordable item. A category with
        // nothing affordable can still trigger the notice later.
        if (CheckForCars())
        {
            PlayerPrefs.SetInt("NotificationInteractCar", 1);
        }
        if (CheckForLocations())
        {
            PlayerPrefs.SetInt("NotificationInteractMode", 1);
        }
    }

    public bool CheckForCars()
    {
        if (PlayerPrefs.GetInt("NotificationInteractCar") != 1)
        {
            for (int i = 0; i < carsPrices.Length; i++)
            {
                // A missing key reads as 0, so an item with no saved flag counts as not owned.
                if (PlayerPrefs.GetInt(carsPrices[i].itemName) != 1)
                {
                    if (PlayerPrefs.GetInt("Currency") >= carsPrices[i].goldPrice)
                    {
                        if (PlayerPrefs.GetInt("AWARDPOINTS") >= carsPrices[i].silverPrice)
                        {
                            return true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }
            // An empty price table, or one with nothing affordable, returns false.
            return false;
        }
        else
        {
            return false;
        }
    }

    public bool CheckForLocations()
    {
        if (PlayerPrefs.GetInt("NotificationInteractMode") != 1)
        {
            for (int i = 0; i < gameModePrices.Length; i++)
            {
                if (PlayerPrefs.GetInt(gameModePrices[i].itemName) != 1)
                {
                    if (PlayerPrefs.GetInt("Currency") >= gameModePrices[i].goldPrice)
                    {
                        if (PlayerPrefs.GetInt("AWARDPOINTS") >= gameModePrices[i].silverPrice)
                        {
                            return true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    public void GarageButton()
    {
        // This flag is saved before loading scene index 1, which can read it.
        PlayerPrefs.SetInt("MainMenuGarage", 1);
        Application.LoadLevel(1);
        if (CheckForCars())
        {
            PlayerPrefs.SetInt("NotificationInteractCar", 1);
        }
    }

    public void ModeSelectionButton()
    {
        PlayerPrefs.SetInt("MainMenuModeSelection", 1);
        Application.LoadLevel(1);
        // Unlike GarageButton, this sets the mode flag without checking affordability first.
        PlayerPrefs.SetInt("NotificationInteractMode", 1);
    }
}
