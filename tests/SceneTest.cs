using System.Linq;
using UnityEngine;
using Xunit;

// The stand-ins hold static state, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a first launch: no objects, empty PlayerPrefs and the game's statics cleared.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		Launch();
	}

	// A new launch keeps PlayerPrefs and drops the rest
	protected static void Launch()
	{
		Engine.Reset();
		Application.loadedLevel = 0;
		FirstStartScene.showTutorial = false;
		GUI_FirstTimePanel.firstTimeCheck = false;
		GameplayHandler.gameStarted = false;
		GUI_Notify.check = GUI_Notify.checkOnce = GUI_Notify.onceCheck = GUI_Notify.noInternet = false;
		GUI_Notifications.onceCheck = false;
	}

	protected static T Make<T>() where T : Component, new()
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	protected static T[] Make<T>(int count) where T : Component, new()
	{
		return Enumerable.Range(0, count).Select(i => Make<T>()).ToArray();
	}

	protected static GameObject[] Hidden(int count)
	{
		return Enumerable.Range(0, count).Select(i => new GameObject("Hidden") { activeSelf = false }).ToArray();
	}

	protected static void Frames(int count, float seconds)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(seconds);
		}
	}
}
