/*
 * Player character that turns to punch left or right, fires animator triggers and spawns
 * short-lived attack effects with a random attack sound. GetComboEffect picks one of five slash
 * effect prefabs from combo-count thresholds, with hero-specific rotation or colour changes.
 * DestroyByTime returns a pooled object after a delay.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	/// <summary>
	/// Lowest combo count for each effect tier. Tiers are checked from the highest down, so a combo
	/// of 75 gets effect 3 (75 &gt;= 50).
	/// </summary>
	public const int 	COMBO_EFF_1_LIMIT_NUMBER				= 0;
	public const int 	COMBO_EFF_2_LIMIT_NUMBER				= 20;
	public const int 	COMBO_EFF_3_LIMIT_NUMBER				= 50;
	public const int 	COMBO_EFF_4_LIMIT_NUMBER				= 90;
	public const int 	COMBO_EFF_5_LIMIT_NUMBER				= 140;
	/// <summary>
	/// Number of combo steps above tier 5 for each TODBoy colour change.
	/// </summary>
	public const int 	COMBO_EFF_5_CHANGE_UNIT					= 50;

	//Bonus Info
	public float 		BonusTotalTime;
	public float 		BonusPercentageTotalMoney;
	public float 		BonusPercentageEachPunchedMonster;
	public float 		BonusPercentageMoneyFromEachPunchedMonster;
	public float 		BonusPercentageDelayTimeBreakCombo;
	public bool 		UnlockSexyPrincess;

	//Player Info
	public enum PlayerType
	{
		TODBoy = 0,
		SailorMond = 1,
		MetalMan = 2,
		Kongoku = 3,
		Zedi=4,
		TODHero = 5
	}
	public PlayerType 	PlayerTypeId;


	public static string GetPlayerTypeName(PlayerType playerType) 
	{
		// Names are in enum order and indexed by enum value: Zedi (4) gives "Zedi".
		string[] PlayerTypeName = new string[] {"TOD's Boy", "Sailormond", "Metalman", "Kongoku","Zedi", "TOD's Hero"};
		return PlayerTypeName[(int)playerType];
	}

	private Vector3 _OriginPosition = new Vector3(0,-2.6f,-1);

	public GameObject										ComboEffect1;
	public GameObject										ComboEffect2;
	public GameObject										ComboEffect3;
	public GameObject										ComboEffect4;
	public GameObject										ComboEffect5;
	

	//Animation
	Animator 												_Animator;
	public GameObject 										AttackEffect;

	public AudioClip[] 										AttackSounds;


	
	// Use this for initialization
	void Start () {
		_Animator = this.gameObject.GetComponent<Animator>();
		this.gameObject.transform.position = new Vector3(_OriginPosition.x, _OriginPosition.y, _OriginPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void AttackLeftSide()
	{
		Vector3 originScale = this.transform.localScale;
		// A positive x scale faces left and a negative one faces right; Abs keeps the original
		// size.
		this.transform.localScale = new Vector3( Mathf.Abs(originScale.x), originScale.y, originScale.z);

		PlayAnimation("attack_left");

		GameObject tempAttackEffect = Instantiate(AttackEffect);
		tempAttackEffect.transform.position = new Vector3( this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z );
		tempAttackEffect.gameObject.GetComponent<Animator>().SetTrigger("attack_left_eff");
		SoundManager.Instance.PlayAttackSound (AttackSounds);
		// The attack effect object is removed after 0.3 seconds.
		DestroyObject(tempAttackEffect, 0.3f);
	}

	public void AttackRightSide()
	{
		Vector3 originScale = this.transform.localScale;
		this.transform.localScale = new Vector3( Mathf.Abs(originScale.x) * -1, originScale.y, originScale.z);

		PlayAnimation("attack_right");

		GameObject tempAttackEffect = Instantiate(AttackEffect);
		tempAttackEffect.transform.position = new Vector3( this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z );
		tempAttackEffect.gameObject.GetComponent<Animator>().SetTrigger("attack_right_eff");
		SoundManager.Instance.PlayAttackSound (AttackSounds);
		DestroyObject(tempAttackEffect, 0.3f);
	}

	public GameObject GetComboEffect(int numberCombo, bool isLeft)
	{
		GameObject comboEffectObj = null;
		// A negative combo count matches no tier, so null is returned.
		if (numberCombo >= COMBO_EFF_5_LIMIT_NUMBER) 
		{
			comboEffectObj = Instantiate(ComboEffect5);
			if (PlayerTypeId == PlayerType.TODHero)
			{
				float[] slashRotates = new float[] {30f, 20f, 10f};
				// Integer Random.Range excludes its upper bound, so one of the three angles is
				// chosen; the next line flips its sign for the right side.
				float slashRotate = slashRotates[Random.Range(0, slashRotates.Length)];
				slashRotate  = isLeft ? slashRotate : slashRotate * -1;

				comboEffectObj.transform.eulerAngles = new Vector3(0, 0, slashRotate);
			}
		}
		else if (numberCombo >= COMBO_EFF_4_LIMIT_NUMBER) 
		{
			comboEffectObj = Instantiate(ComboEffect4);
			if (PlayerTypeId == PlayerType.TODHero)
			{
				float slashRotate = isLeft ? 40 : -40;
				comboEffectObj.transform.eulerAngles = new Vector3(0, 0, slashRotate);
			}
		}
		else if (numberCombo >= COMBO_EFF_3_LIMIT_NUMBER) 
		{
			comboEffectObj = Instantiate(ComboEffect3);
			if (PlayerTypeId == PlayerType.Zedi)
			{
				float slashRotate = isLeft ? 10f : -10f;
				// Only the child particle named Zedi-Slash-Line-Eff-2 is tilted: +10 on the left,
				// -10 on the right.
				comboEffectObj.transform.FindChild("Zedi-Slash-Line-Eff-2").gameObject.GetComponent<ParticleSystem>().startRotation = slashRotate;
			}
		}
		else if (numberCombo >= COMBO_EFF_2_LIMIT_NUMBER) 
		{
			comboEffectObj = Instantiate(ComboEffect2);
		}
		else if (numberCombo >= COMBO_EFF_1_LIMIT_NUMBER) 
		{
			comboEffectObj = Instantiate(ComboEffect1);
		}


		// From 190 combos (140 + 50), TODBoy's tier-5 particle is tinted with a colour picked from
		// the combo count.
		if (numberCombo >= COMBO_EFF_5_LIMIT_NUMBER + COMBO_EFF_5_CHANGE_UNIT && PlayerTypeId == PlayerType.TODBoy) 
		{
			Color[] eff5Colors = new Color[] 
			{
				new Color(1f,0f,0f),
				new Color(0f,1f,0f),
				new Color(0f,0f,1f),
				new Color(0.84f,0.70f,0.00f),
				new Color(0.23f,0.90f,0.00f),
				new Color(0.10f,0.50f,0.80f),
				new Color(0.40f,0.90f,0.10f),
				new Color(0.10f,0.80f,0.20f)
			};

			// Integer division runs before RoundToInt: 260 gives 120 / 50 = 2 and the blue (0,0,1)
			// entry, 190 gives 1. From 540 up the index is clamped to the last entry.
			int index = Mathf.RoundToInt((numberCombo - COMBO_EFF_5_LIMIT_NUMBER) / COMBO_EFF_5_CHANGE_UNIT );
			index = index >= eff5Colors.Length ? eff5Colors.Length - 1 : index;
			Color changeComboColor = eff5Colors[index];
			comboEffectObj.GetComponent<ParticleSystem>().startColor = changeComboColor;
		}

		return comboEffectObj;
	}

	public void PlayAnimation(string trigger)
	{
		if (_Animator != null)
		{
			_Animator.SetTrigger(trigger);
		}
	}

	IEnumerator DestroyByTime(object[] objs)
	{
		float delayTime = (float)objs [0];
		GameObject gameObj = (GameObject)objs [1];
		// objs must be {float delay, GameObject, pool type}; element 2 is unboxed as int and then
		// converted to the pool type.
		PoolManager.PoolType poolType = (PoolManager.PoolType)(int)objs [2];

		yield return new WaitForSeconds(delayTime);
		PoolManager.Instance.GetBackObjectIntoPool(gameObj, poolType);
	}




}
