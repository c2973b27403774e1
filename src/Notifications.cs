using UnityEngine;

public class Notifications : MonoBehaviour
{
	/// <summary>
	/// Serializable so the price arrays can be edited in the inspector.
	/// </summary>
	[System.Serializable]
	public struct Prices
	{
		public int goldPrice;
		public int silverPrice;
	}

	//CAR PRICES
	public Prices[] carsPrices;
	//LOCATIONS PRICES
	public Prices[] locationPrices;
	//GAMEMODE PRICES
	public Prices[] gameModePrices;

	//CARS NOTIFICATION ICONS
	public GameObject[] carsNotificationIcon;
	//GAMEMODE NOTIFICATION ICONS
	public GameObject[] gameModeNotificationIcons;
	//LOCATIONS NOTIFICATON ICONS
	public GameObject[] locationsNotificationIcon;
	//Quick start notification icon
	public GameObject quickStartNotificationIcon;

	//Garage notification icon
	public GameObject garageNotificationIcon;

	void Start()
	{

	}

	void Update()
	{
		
	}
}
