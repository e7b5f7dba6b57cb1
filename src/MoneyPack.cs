/*
 * Money bag that pays out on one hit: Die plays "die", throws the bag on a random arc, bursts a
 * money particle prefab at its position, pays Cost and plays the money bag sound. Unlike the other
 * creatures it gets no random scale tween. Gone slides it down 0.1 units per frame without fading.
 */
using UnityEngine;
using System.Collections;

public class MoneyPack : Character {
	ThrowFunc2D _throwEngine;
	MeshRenderer _mesh;

	float _translate;
	float _timePerWave;

	override public void Init()
	{
		base.Init();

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

	override public void Die()
	{
		_state = 3; // but still appear on scene
		float dieX = this.gameObject.transform.position.x;
		float dieY = this.gameObject.transform.position.y;

		float power = Random.Range(40,80) / 100f;

		float angle = Random.Range(30, 70);
		// Mirrored about 90 degrees for dieX <= 0: 60 becomes 120.
		angle = dieX > 0 ? angle : (90 - angle) * 2 + angle;

		DelayPunchEff(0.25f);

		_throwEngine.SetEvent(RuleThrowEnd, OnThrowEnd);
		_throwEngine.Throw(dieX, dieY, power, angle);

		PlayAnimation("die");


		// The prefab is loaded from Resources and instantiated on every Die call.
		GameObject goMoneyParticle = Instantiate( Resources.Load<GameObject>("Prefabs/Particles/Money-Bunch-Eff") );

		// Keeps the prefab's own z so the particles stay at their authored depth.
		goMoneyParticle.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y, goMoneyParticle.transform.position.z) ;
		goMoneyParticle.GetComponent<ParticleSystem>().Play (true);
		// The particle object is destroyed 0.1 s after its duration.
		Destroy(goMoneyParticle, goMoneyParticle.GetComponent<ParticleSystem>().duration + 0.1f);

		TODState.Instance.GAMEPLAY.AddMoney(Cost);

		SoundManager.Instance.PlayMoneyBagPunchSound();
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
		// Slower than the other creatures' 0.15, and no alpha change.
		float speed = -0.1f;
		this.gameObject.transform.position += new Vector3 (0, speed, 0);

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
		// Animator states carry the prefix "money-pack-".
		return base.IsAnimatedName("money-pack-" + animName);
    }


}
