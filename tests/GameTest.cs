using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset host and plays the game through the example's scenes and its
/// player actions.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		EngineHost.Reset();
	}

	protected static void Do(params string[] actions)
	{
		foreach (string action in actions)
			Player.Do(action);
	}

	protected static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	protected static GameObject Obj(string name)
	{
		return EngineHost.Find(name);
	}

	protected static int Prefs(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	protected static string Scene()
	{
		return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	}

	/// <summary>From Home, plays that level in that mode, as the level page would start it.</summary>
	protected static LevelManager Play(int levelId, int mode = 1)
	{
		PlayerPrefs.SetInt("Mode", mode);
		PlayerPrefs.SetInt("ArrivalLevelID", levelId);
		Do("MainMenu.LoadLevel 1");
		return Find<LevelManager>();
	}
}
