/*
 * Armored orc that takes two hits: Init sets _heart to 2, so the first Hit leaves it alive,
 * detaches ArmorObject to the scene root, calls the armor's Hit and plays the shell sound. The
 * second hit empties the counter. Die, Gone and their per-frame updates follow the same
 * throw-and-spin or slide-and-fade pattern as the other creatures.
 */
using UnityEngine;
using System.Collections;

public class HighOrc : Character {

	public GameObject ArmorObject;

	ThrowFunc2D _throwEngine;
	MeshRenderer _mesh;

	float _translate;
	float _timePerWave;

	override public void Init()
	{
		base.Init();

		// Set after base.Init, which had just set 1.
		_heart = 2;

		_throwEngine = new ThrowFunc2D();
		_timePerWave = 0;
	}

	override public void UpdateFrame()
	{
		switch( _state )
		{
		case(0): // idle(appear)
			break;
		case(1): // move
			break;
		case(2): // goes
			GoneUpdate();
			break;
		case(3): // die
			DieUpdate();
			break;
		case(4): // attack
			break;
		}
	}

	override public void Attack()
	{
	}

	override public void Hit(int numberCombo)
    {
		base.Hit(numberCombo);

		// On the first hit the counter goes from 2 to 1, so this branch runs. The second hit
		// reaches 0 and skips it, leaving the armor alone.
		if( !isDied() )
		{
			// Clearing the parent keeps the armor in the scene on its own, no longer following the
			// orc's position, rotation or scale.
			ArmorObject.transform.parent = null;
			ArmorObject.GetComponent<Armor>().Hit();
			SoundManager.Instance.PlayHighOrcShellSound();
		}
    }

	override public void Die()
	{
		_state = 3; // but still appear on scene
		float dieX = this.gameObject.transform.position.x;
		float dieY = this.gameObject.transform.position.y;

		float power = Random.Range(40,80) / 100f;

		float angle = Random.Range(30, 70);
		// Mirrored about 90 degrees for dieX <= 0, so 30 becomes 150.
		angle = dieX > 0 ? angle : (90 - angle) * 2 + angle;

		DelayPunchEff(0.25f);

		_throwEngine.SetEvent(RuleThrowEnd, OnThrowEnd);
		_throwEngine.Throw(dieX, dieY, power, angle);

		DieScale();
		PlayAnimation("die");
		TODState.Instance.GAMEPLAY.AddMoney(Cost);
	}

	IEnumerable DelayPunchEff(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
	}

	void OnThrowEnd()
	{
		_state = -1; // will be destroyed
		_timePerWave = 0;
	}

	bool RuleThrowEnd()
	{
		if (this.gameObject.transform.position.y < -4f )
		{
			return true;
		}
		
		return false;
	}

	public void DieUpdate()
	{
		_throwEngine.UpdateFrame();
		this.gameObject.transform.position = _throwEngine.GetLastPos();
		this.gameObject.transform.Rotate(new Vector3(0, 0, 10));
	}

	override public void Gone()
	{
		_state = 2;
	}

	public void GoneUpdate()
	{
		float endLimit = -4f;
		float speed = -0.15f;
		this.gameObject.transform.position += new Vector3 (0, speed, 0);

		SpriteRenderer sprite = this.gameObject.GetComponent<SpriteRenderer> ();
		sprite.color = new Color (1, 1, 1, sprite.color.a * 0.97f);

		if (this.gameObject.transform.position.y < endLimit)
		{
			_state = -1;

		}
	}

	public void Init(Vector3 pos)
	{
		Init ();
		this.gameObject.transform.position = pos;
	}
    public override bool IsAnimatedName(string animName)
    {
		// Animator state names here use the prefix "hight-orc-".
		return base.IsAnimatedName("hight-orc-" + animName);
    }

	void DieScale()
	{
		LTDescr  lt = LeanTween.scale(this.gameObject, Vector3.one * Random.Range(1.25f, 2.5f), Random.Range(0.15f, 0.25f));
		lt.setEase(LeanTweenType.linear);
	}
}
