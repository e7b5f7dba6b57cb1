/*
 * Farmer creature whose defeat costs time: Die takes 20 off the TimerController on the object
 * named TimerManager, pays Cost money, plays its sound and launches the body on a random throw arc
 * that UpdateFrame follows in state 3. State 2 slides it down while fading it. State 4 runs a
 * cinematic in PunchUpdate that grows and spins the farmer, shakes the main camera, sets the
 * game-over state and then drops it off screen. Once _state is -1, no case in UpdateFrame matches,
 * so the farmer stops updating here.
 */
using UnityEngine;
using System.Collections;

public class Farmer : Character {
	ThrowFunc2D _throwEngine;
	MeshRenderer _mesh;

	float _timePerWave;

	Vector3 _target;

	/// <summary>
	/// This state runs only while _state is 4; see PunchUpdate.
	/// </summary>
	int _cinematicState; // 0: idle, 1: scaling, 2: waiting, 3: death
	/// <summary>
	/// Starts at 1 and grows by 0.3 per frame during cinematic step 1, capped at 2.
	/// </summary>
	float _cinematicScale;

	override public void Init()
	{
		base.Init();

		_throwEngine = new ThrowFunc2D();

		_timePerWave = 0;
		_cinematicState = 0;
		_cinematicScale = 1.0f;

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
		case(4): // cinematic
			PunchUpdate();
			break;
		case(5): // end cinematic
			break;
		}
	}

	override public void Attack()
	{
	}

	override public void Die()
	{
		GameObject timerManager = GameObject.Find ("TimerManager");
		// A negative amount: the timer is reduced by 20 when a farmer is punched.
		timerManager.GetComponent<TimerController>().addTime(-20);
		DieLikeThrow();
		PlayAnimation("die");
		TODState.Instance.GAMEPLAY.AddMoney(Cost);
		SoundManager.Instance.PlayPainedFarmerSound();
	}

	IEnumerable DelayPunchEff(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
	}

	void OnThrowEnd()
	{
		_state = -1;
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

	public void PunchUpdate()
	{
		switch( _cinematicState )
		{
		case (0):
			break;
		case (1): // scale up
			// Scale is applied before the increment, so frames show 1, 1.3, 1.6 and 1.9; the next
			// value 2.2 is clamped to 2 and ends the step.
			this.gameObject.transform.localScale = new Vector3(_cinematicScale, _cinematicScale, 1);
			this.gameObject.transform.Rotate(new Vector3(0, 0, 7));
			// Moves 10% of the remaining distance toward _target each frame, so the approach slows
			// as it gets close.
			this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, _target, 0.1f);
			_cinematicScale += 0.3f;
			if( _cinematicScale > 2 )
			{
				_cinematicScale = 2;
				_cinematicState = 2;

				_timePerWave = 1f;

				PreloadObjects.Instance.MainCamera.GetComponent<ShakeManager>().SetInfo(30f, 10f, 300f);
				PreloadObjects.Instance.MainCamera.GetComponent<ShakeManager>().Shake();
			}
			break;
		case (2): // stand by
            // Counts down the 1 second set when scaling finished, then hands over to the game-over
            // state.
            _timePerWave -= Time.deltaTime;

            if( _timePerWave < 0 )
            {
                _timePerWave = 0;
                _cinematicState = 3;

				TODState.Instance.GAMEOVER.SetState(1);
            }
            break;
		case (3): // go down screen
			// Falls 0.5 units per frame, not scaled by frame time; below y = -8 the farmer leaves
			// the cinematic with state -1.
			this.gameObject.transform.position = this.gameObject.transform.position + new Vector3(0, -0.5f, 0);
			if(this.gameObject.transform.position.y < -8f )
			{
				_state = -1;
			}
			break;
		case (4): // end cinematic cutscene
			break;
		}
	}

	void DieLikeThrow()
	{
		_state = 3;
		float dieX = this.gameObject.transform.position.x;
		float dieY = this.gameObject.transform.position.y;

		// Integer Random.Range excludes its upper bound, so power lies between 0.40 and 0.79.
		float power = Random.Range(40,80) / 100f;

		float angle = Random.Range(30, 70);
		// For dieX <= 0 the angle is mirrored about 90 degrees, since the formula equals 180 -
		// angle: 30 becomes 150.
		angle = dieX > 0 ? angle : (90 - angle) * 2 + angle;

		_throwEngine.SetEvent(RuleThrowEnd, OnThrowEnd);
		_throwEngine.Throw(dieX, dieY, power, angle);

		DieScale();

		DelayPunchEff(0.25f);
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
		// Alpha shrinks by 3% per frame, and the color channels are reset to white.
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
		return base.IsAnimatedName("farmer-" + animName);
    }

	void DieScale()
	{
		LTDescr  lt = LeanTween.scale(this.gameObject, Vector3.one * Random.Range(1.25f, 2.5f), Random.Range(0.15f, 0.25f));
		lt.setEase(LeanTweenType.linear);
	}
}
