// Stand-in for AutoFade, the community scene-fade script: it waits the fade-out time, loads the
// scene, waits the fade-in time and goes; it draws nothing. A second call during a fade is ignored.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoFade : MonoBehaviour
{
	private static AutoFade _instance;

	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (_instance != null)
			return;
		GameObject go = new GameObject("AutoFade");
		DontDestroyOnLoad(go);
		_instance = go.AddComponent<AutoFade>();
		_instance.StartCoroutine(_instance.Fade(levelName, fadeOutTime, fadeInTime));
	}

	private IEnumerator Fade(string levelName, float fadeOutTime, float fadeInTime)
	{
		yield return new WaitForSeconds(fadeOutTime);
		SceneManager.LoadScene(levelName);
		yield return new WaitForSeconds(fadeInTime);
		Destroy(gameObject);
	}
}
