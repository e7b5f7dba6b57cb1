/*
 * Base component for on-screen creatures: it keeps an integer id, a state code and a hit counter,
 * and offers virtual hooks (Init, UpdateFrame, Attack, Die, Move, Gone) that subclasses fill in.
 * Hit spawns a combo slash effect from the player controller at the creature's position and lowers
 * the counter, which isDied then reads.
 */
using UnityEngine;

public class Character : MonoBehaviour 
							, ICharacterAction
	{
	public PoolManager.PoolType PoolType;
	protected int _id;
	protected int _state;
	protected float _heart;
	public int Cost = 1;

	public int ID
	{
		set
		{
			_id = value;
		}

		get
		{
			return _id;
		}
	}

	public int STATE
	{
		set
		{
			_state = value;
		}

		get
		{
			return _state;
		}
	}

	/// <summary>
	/// Subclasses call this first and then raise _heart (HighOrc to 2, MiniBoss to 20), so the
	/// default of 1 means a single Hit empties the counter.
	/// </summary>
	virtual public void Init()
	{
		ID = 0;
		_heart = 1;
	}

	virtual public void UpdateFrame()
	{

	}

	virtual public void Attack()
	{

	}

	virtual public void Die()
	{
	}

	virtual public void Move()
	{

	}

	virtual public void Gone()
	{

	}

	virtual public void Hit(int numberCombo)
	{
		createAttackEffect(numberCombo);
		_heart--;

		// Once no hits remain, the child named Shadow, if present, gets a fully transparent color
		// so no shadow is drawn under the falling body.
		if( _heart <= 0 )
		{
			Transform objShadow = this.gameObject.transform.FindChild("Shadow");
			if( objShadow != null )
			{
				objShadow.GetComponent<SpriteRenderer>().color = new Color(0 ,0 ,0 , 0);
			}
		}
	}

	virtual public bool isDied()
	{
		return _heart <= 0 ? true : false;
	}

	virtual public bool IsAnimatedName(string animName)
	{
		bool isAnimatedName = false;
		if(this.gameObject.GetComponent<Animator>() != null)
		{
			// Only animator layer 0 is checked; without an Animator the answer is false.
			isAnimatedName = this.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(animName);
		}

		return isAnimatedName;
	}

	public void createAttackEffect(int numberCombo)
	{
		// isLeft is true for x <= 0, so a creature exactly at x = 0 counts as left.
		var isLeft = this.gameObject.transform.position.x > 0 ? false : true;
		GameObject slashEff = TODState.Instance.GAMEPLAY.PlayerController.GetComboEffect(numberCombo, isLeft);
		slashEff.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, slashEff.transform.position.z);
		slashEff.GetComponent<ParticleSystem>().Play(true);

		// The effect object is destroyed 0.1 s after its particle duration, giving the burst time
		// to finish.
		Destroy(slashEff, slashEff.GetComponent<ParticleSystem>().duration + 0.1f);
	}

	public void PlayAnimation(string trigger)
	{
		if (this.gameObject.GetComponent<Animator>() != null)
		{
			this.gameObject.GetComponent<Animator>().SetTrigger(trigger);
		}
	}
	virtual public bool isBoss()
	{
		return false;
	}
}
