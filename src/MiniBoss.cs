/*
 * Boss creature that takes 20 hits. Each Hit turns on multi-touch in StateGamePlay, shakes the
 * boss through its own ShakeManager and plays "hit", and the idle state keeps that ShakeManager
 * updating every frame. Die turns multi-touch off, throws the body like the other creatures, adds
 * time scaled by the player's per-monster bonus and pays Cost. isBoss returns true.
 */
using UnityEngine;
using System.Collections;

public class MiniBoss : Character {
	ThrowFunc2D _throwEngine;
	MeshRenderer _mesh;

	ShakeManager _shakeManager;

	float _translate;
	float _timePerWave;

	public override void Init()
	{
		base.Init();

		// Overrides the 1 set by base.Init, so twenty Hit calls empty the counter.
		_heart = 20;

		_throwEngine = new ThrowFunc2D();
		_timePerWave = 0;

		// A ShakeManager must sit on the same GameObject, and it is initialised here before any
		// Hit uses it.
		_shakeManager = this.gameObject.GetComponent<ShakeManager>();
		_shakeManager.Init();
	}

	public override void UpdateFrame()
	{
		switch( _state )
		{
		case(0): // idle
			// Shake motion only advances in idle state 0, so shakes started by Hit play out while
			// the boss is idle.
			_shakeManager.UpdateFrame();
			break;
		case(1): // move
			break;
		case(2): // goes
			GoneUpdate();
			break;
		case(3): // die
			DieUpdate();
			break;
		case(4):
			break;
		default:
			break;
		}
	}

    public override void Hit(int numCombo)
    {
		// Runs before base.Hit, so multi-touch is on even for the hit that empties the counter;
		// Die turns it off again.
		StateGamePlay.Instance.CanMultiTouch (true);
		base.Hit (numCombo);

		_shakeManager.SetInfo(10f, 10f, 100f);
		_shakeManager.Shake();
		PlayAnimation("hit");
    }

	public override void Die()
	{
		StateGamePlay.Instance.CanMultiTouch (false);
		_state = 3; // but still appear on scene
		float dieX = this.gameObject.transform.position.x;
		float dieY = this.gameObject.transform.position.y;

		float power = Random.Range(40,80) / 100f;
		
		float angle = Random.Range(30, 70);
		angle = dieX > 0 ? angle : (90 - angle) * 2 + angle;

		DelayPunchEff(0.25f);

		_throwEngine.SetEvent(RuleThrowEnd, OnThrowEnd);
		_throwEngine.Throw(dieX, dieY, power, angle);
		
		DieScale();
		PlayAnimation("die");
		// Cost is an int and the bonus a float percent: with Cost 1 and a bonus of 50, the timer
		// gains 1 + 0.5 = 1.5.
		TimerController.Instance.addTime(Cost + Cost*StateGamePlay.Instance.PlayerController.BonusPercentageEachPunchedMonster/100);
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
	
	public override void Gone()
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
		return base.IsAnimatedName("mini-boss-" + animName);
    }

	public override bool isBoss()
	{
		return true;
	}

	void DieScale()
	{
		// Random enlarge of 1.25 to 2.5 times over 0.15 to 0.25 seconds while the body flies.
		LTDescr  lt = LeanTween.scale(this.gameObject, Vector3.one * Random.Range(1.25f, 2.5f), Random.Range(0.15f, 0.25f));
		lt.setEase(LeanTweenType.linear);
	}
}
