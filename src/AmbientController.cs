/*
 * Switches the one AudioSource on this object between a menu clip and a gameplay clip, and other
 * code reaches it through a static instance set in Awake. Each play call first stops the current
 * audio, then starts the new clip only when SaveManager reports music enabled.
 */
using UnityEngine;

public class AmbientController : MonoBehaviour
{
	public static AmbientController Instance;

	public AudioClip AmbientMenu;
	public AudioClip AmbientGameplay;

	void Awake ()
	{
		Instance = this;

	}

	public void StopAmbient ()
	{
		//Stop Ambient If Playing
		if (GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Stop ();
		}
	}

	public void PlayAmbientMenu ()
	{
		// The stop runs before the music check, so with music disabled this call still silences
		// whatever was playing.
		StopAmbient ();

		if (SaveManager.isMusicEnable) {
			GetComponent<AudioSource> ().clip = AmbientMenu;
			GetComponent<AudioSource> ().volume = 1.0f;
			GetComponent<AudioSource> ().spatialBlend = 0;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void PlayAmbientGameplay ()
	{

		StopAmbient ();
		
		if (SaveManager.isMusicEnable) {
			GetComponent<AudioSource> ().clip = AmbientGameplay;
			GetComponent<AudioSource> ().volume = 1.0f;
			GetComponent<AudioSource> ().spatialBlend = 0;
			GetComponent<AudioSource> ().Play ();
		}
	}
}
