using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Soomla;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared engine with the example's scenes and an empty data folder.
/// </summary>
public abstract class GameTest
{
	// SaveManager takes its file path once, so the folder is the same for the whole run.
	private static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	static GameTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		// The run removes its data folder when it ends, so none is left in the temp folder.
		AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
		{
			if (Directory.Exists(DataPath))
				Directory.Delete(DataPath, true);
		};
	}

	protected GameTest()
	{
		if (Directory.Exists(DataPath))
			Directory.Delete(DataPath, true);
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		StoreBilling.Pays = false;
		IAPController.Instance.InitIAPController();
		// A fresh start of the program: the services are not set up yet and nobody is logged in.
		AdmobController.Instance = new AdmobController();
		UnityAdsController.Instance = new UnityAdsController();
		FBController.Instance = new FBController();
		typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
		typeof(FB).GetProperty("IsLoggedIn").SetValue(null, false);
		typeof(Advertisement).GetProperty("isInitialized").SetValue(null, false);
	}

	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Step();
	}

	protected static void Wait(float seconds)
	{
		Engine.Run(seconds);
	}

	protected static GameObject Find(string name)
	{
		return Engine.Objects().FirstOrDefault(o => o.name == name);
	}

	protected static void Tap(string name)
	{
		Program.Tap(Find(name).transform.position);
	}

	protected static void Tap(float x, float y)
	{
		Program.Tap(new Vector3(x, y, 0));
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}
}

/// <summary>A round in play-scene, as example/ builds it.</summary>
public abstract class PlayTest : GameTest
{
	protected static StateGamePlay Play { get { return TODState.Instance.GAMEPLAY; } }

	protected static void StartRound(int hero = 0)
	{
		SaveManager.Load();
		SaveManager.selectedCharacter = hero;
		SaveManager.Save();
		Load("play-scene");
		Wait(0.1f);
	}

	/// <summary>The standing monsters at the bottom of the stacks.</summary>
	protected static Character[] Bottom()
	{
		Character[] standing = Engine.Objects().Select(o => o.GetComponent<Character>()).Where(c => c != null && c.STATE == 0).ToArray();
		float low = standing.Min(c => c.transform.position.y);
		return standing.Where(c => c.transform.position.y < low + 0.1f).ToArray();
	}

	/// <summary>Taps the side whose bottom monster is no princess nor farmer and lets the stacks settle.</summary>
	protected static void PunchSafe()
	{
		Character safe = Bottom().First(c => !(c is Princess) && !(c is SexyPrincess) && !(c is Farmer));
		Tap(safe.transform.position.x, 0);
		Wait(0.25f);
	}

	protected static TODState.GameState State()
	{
		return (TODState.GameState)typeof(TODState).GetField("_state", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(TODState.Instance);
	}

	/// <summary>Empties the timer of a running round; the next tick ends it.</summary>
	protected static void TimeUp()
	{
		TimerController.Instance.addTime(-1000);
		Wait(0.2f);
	}

	protected static T Spawn<T>(GameObject prefab) where T : Character
	{
		T monster = UnityEngine.Object.Instantiate(prefab).GetComponent<T>();
		// Placed through the position overload of Init.
		typeof(T).GetMethod("Init", new[] { typeof(Vector3) }).Invoke(monster, new object[] { new Vector3(0.4f, -1.5f, 0) });
		return monster;
	}
}
