using System;
using System.IO;
using System.Linq;
using Soomla;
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
	}

	protected GameTest()
	{
		if (Directory.Exists(DataPath))
			Directory.Delete(DataPath, true);
		Engine.Reset();
		Scenes.Register();
		StoreBilling.Pays = false;
		IAPController.Instance.InitIAPController();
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
