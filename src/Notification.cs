/*
 * Banner that Pop drops from y = 4.5 to 3.65 at 0.01 units per frame, holds for 3 seconds and then
 * raises back to idle. At each end point it snaps to x = 0, z = -3.
 */
using UnityEngine;

public class Notification : MonoBehaviour 
{
	int _state;
	float _time;
	float _speed;
	float _top;
	float _bot;

	// Use this for initialization
	void Start () {
		Init();
	}

	public void Init()
	{
		_state = 0;
		_time = 0;
		_speed = 0.01f;
		_top = 4.5f;
		_bot = 3.65f;
	}
	// Update is called once per frame
	void Update () 
	{
		Vector3 Up = new Vector3(0, _speed, 0);
		Vector3 TopPos = new Vector3(0, _top, -3);
		Vector3 BotPos = new Vector3(0, _bot, -3);

		switch(_state)
		{
		case(0): // init or idle
			break;
		case(1): // down
			this.gameObject.transform.position -= Up;
			// When the banner passes below _bot it snaps exactly onto BotPos, so the per-frame
			// step never overshoots.
			if( this.gameObject.transform.position.y < _bot )
			{
				this.gameObject.transform.position = BotPos;
				_state = 3;
			}
			break;
		case(2): // up
			this.gameObject.transform.position += Up;
			if( this.gameObject.transform.position.y > _top )
			{
				this.gameObject.transform.position = TopPos;
				_state = 0;
			}
			break;
		case(3): // stand by
			_time -= Time.deltaTime;
			if( _time < 0 )
			{
				_time = 0;
				_state = 2;
			}
			break;
		}
	}

	public void Pop()
	{
		_state = 1;
		// Hold time in seconds, counted down in state 3.
		_time = 3;

		SoundManager.Instance.PlayUnlockBonusSound();
	}
}
