/*
 * Plays one-shot sounds through a scene singleton that is set in Awake. Each play is skipped while
 * SaveManager reports sound as disabled. Otherwise it adds a new 2D AudioSource at full volume, so
 * overlapping sounds do not cut each other off. The two princess punch methods play a random clip
 * from a fixed set.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager	Instance;
	
	public AudioClip SoundButton;
	public AudioClip SoundFail;
	public AudioClip SoundTimeUp;
	public AudioClip SoundUnlockSound;
	public AudioClip SoundHighOrcShell;
	public AudioClip SoundFarmer;
	public AudioClip SoundMoneyBag;

	public AudioClip SoundGirlDamage1;
	public AudioClip SoundGirlDamage2;
	public AudioClip SoundGirlDamage3;
	public AudioClip SoundGirlDamage4;

	private void Awake()
	{
		Instance	=	this;
	}

	public void PlaySound(AudioClip audioClip){
		if(SaveManager.isSoundEnable){
			AudioSource ac			=	gameObject.AddComponent<AudioSource>();
			ac.playOnAwake			=	false;
			ac.clip					=	audioClip;
			ac.volume				=	1;
			ac.spatialBlend			=	0;

			ac.Play();

			// The delayed Destroy removes only the AudioSource component, once the clip's length
			// has passed, so sources do not pile up on the object.
			Destroy(ac,audioClip.length);
		}
	}

	public void PlayButtonSound(){
		PlaySound(SoundButton);
	}

	public void PlayFailSound(){
		PlaySound(SoundFail);
	}

	public void PlayTimeUpSound(){
		PlaySound(SoundTimeUp);
	}

	public void PlayUnlockBonusSound(){
		PlaySound(SoundUnlockSound);
	}

	public void PlayAttackSound(AudioClip[] audioclips){
		// The integer Range excludes its upper bound, so a two-clip array yields index 0 or 1.
		PlaySound(audioclips[UnityEngine.Random.Range(0,audioclips.Length)]);
	}

	public void PlayPainedFarmerSound(){
		PlaySound(SoundFarmer);
	}

	public void PlayHighOrcShellSound(){
		PlaySound(SoundHighOrcShell);
	}

	public void PlayMoneyBagPunchSound(){
		PlaySound(SoundMoneyBag);
	}

	public void PlayPrincessPunchSound(){
		AudioClip[] audioclips	=	new AudioClip[]{
			SoundGirlDamage2,
			SoundGirlDamage4
		};
		PlayAttackSound ( audioclips );
	}

	public void PlaySexyPrincessPunchSound () {
		AudioClip[] audioclips	=	new AudioClip[]{
			SoundGirlDamage1,
			SoundGirlDamage2,
			SoundGirlDamage3,
			SoundGirlDamage4
		};
		PlayAttackSound ( audioclips );
	}
}
