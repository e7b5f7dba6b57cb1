/*
 * Runs the same hit, fade-out and punch-death state machine as the plain princess, stepped each
 * frame by UpdateFrame. It differs only in the punch sound and the sexyprincess- animation prefix.
 * Die zooms and spins her toward a random point, shakes the camera and places the crack glass on
 * her. A second later it tells the game-over screen to appear and drops her off screen. Gone
 * slides and fades her out instead. Either path finishes in state -1, which UpdateFrame does not
 * handle.
 */
using UnityEngine;
using System.Collections;

public class SexyPrincess : Character
{
	private ThrowFunc2D _throwEngine;
	private MeshRenderer _mesh;
	private float _timePerWave;
	private Vector3 _target;
	private int _cinematicState;
	private float _cinematicScale;
	
	
	// Use this for initialization
	public override void Init ()
	{
		base.Init ();
		_throwEngine = new ThrowFunc2D();
		
		_timePerWave = 0;
		
		_cinematicState = 0;
		_cinematicScale = 0.25f;
	}


	// Update is called once per frame
	public override void UpdateFrame ()
	{

		switch (_state){
		case 0://hit start
			break;
		case 1://hit end
			break;
		case 2://gone 
			GoneUpdate();
			break;
		case 3://die in death walk 
			DieUpdate();
			break;
		case 4://die in punch walk 
			PunchUpdate();
			break;
		case 5://moving
			break;
		}
		
	}
	public override void Attack(){
	}
	
	/// <summary>
	/// A hit on this character ends the run. The global state goes to game over, the combo breaks,
	/// and Cost is still paid out.
	/// </summary>
	public override void Die(){
		DieLikePunch();
		GameObject.Find("Combo").GetComponent<ComboManager>().Break();
		TODState.Instance.GAMEPLAY.AddMoney(Cost);
		SoundManager.Instance.PlaySexyPrincessPunchSound();
	}
	
    IEnumerable DelayPunchEff(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
    }
	
	private void OnThrowEnd(){
		_state = -1;
		_timePerWave = 0;
	}
	
	private bool RuleThrowEnd(){
		if (this.gameObject.transform.position.y < -4)
			return true;
		return false;
	}

	public void DieUpdate(){
		_throwEngine.UpdateFrame();
		this.gameObject.transform.position = _throwEngine.GetLastPos();
		this.gameObject.transform.Rotate(new Vector3(0, 0, 10));
	}
	
	
	public void PunchUpdate(){
		switch (_cinematicState){
		case 0:
			break;
		case 1:
			//zoom in
			this.gameObject.transform.localScale = new Vector3(_cinematicScale, _cinematicScale, 1);
			this.gameObject.transform.Rotate(new Vector3(0, 0, 7));
			// A fixed 0.1 lerp factor covers a tenth of the remaining gap each frame, so she
			// decelerates toward _target.
			this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, _target , 0.1f );
			_cinematicScale += 0.3f;
			
			// Scale steps 0.25, 0.55, 0.85 and so on, exceeding 2 on the sixth frame at 2.05. At
			// that point the zoom stops and the value is clamped to 2.
			if (_cinematicScale > 2)
			{
				this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, -2);
				_cinematicScale = 2;
				_cinematicState = 2;
				_timePerWave = 1;
				PreloadObjects.Instance.MainCamera.GetComponent<ShakeManager>().SetInfo(30, 10, 300);
				PreloadObjects.Instance.MainCamera.GetComponent<ShakeManager>().Shake();
				PreloadObjects.Instance.CrackGlass.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, PreloadObjects.Instance.CrackGlass.transform.position.z);
				SoundManager.Instance.PlayFailSound();
			}
			
			break;
		case 2:
			// Delay break Glass
			_timePerWave -= Time.deltaTime;
			if (_timePerWave < 0){
				_timePerWave = 0;
				_cinematicState = 3;
				TODState.Instance.GAMEOVER.SetState(1);
			}
			break;
		case 3:
			//destroy character
			this.gameObject.transform.position += new Vector3(0, -0.5f, 0);
			if (this.gameObject.transform.position.y < -8)
				_state = -1;
			break;
		case 4:
			break;
		}
	}

	private void DieLikeThrow (){
		_state = 3; // die

		float xPos = this.gameObject.transform.position.x;
		float yPos = this.gameObject.transform.position.y;
		float power = Random.Range(40, 80)/100.0f;
		float angle = Random.Range(30, 70);
		// For x at or left of 0 the angle becomes 180 minus it, so a roll of 45 gives 135,
		// mirroring the throw across the vertical.
		float _angle = xPos > 0? angle: (90 - angle)*2 + angle;
		
		_throwEngine.SetEvent(RuleThrowEnd, OnThrowEnd);
		_throwEngine.Throw(xPos, yPos, power, _angle);
		this.gameObject.transform.localScale = new Vector3(_cinematicScale, _cinematicScale, _cinematicScale);
		PlayAnimation("die");
		
		DelayPunchEff(0.25f);
	}
	
	private void DieLikePunch (){
		_state = 4; // die
		_cinematicState = 1;
		
		PlayAnimation("die");
		this.gameObject.transform.localScale = new Vector3(_cinematicScale, _cinematicScale, _cinematicScale);
		// Integer rolls of -100..99 divided by 100 give -1.00..0.99. Adding 1 below moves y into
		// 0..1.99.
		_target = new Vector3(Random.Range(-100, 100)/100.0f, Random.Range(-100, 100)/100.0f, -9);
		_target += new Vector3(0 , 1, 0); 
		AmbientController.Instance.StopAmbient();
		TODState.Instance.SetState(TODState.GameState.GAMEOVER);
	}
	
	public override void Gone(){
		_state = 2; // gone
	}
		
	public void GoneUpdate(){
		float limitHide = -4;
		float scrollSpeed = -0.15f;
		// At 0.15 per frame down and 97% of alpha kept each frame, a start at y 0 falls past -4 in
		// 27 frames, with alpha around 0.44.
		this.gameObject.transform.position += new Vector3(0, scrollSpeed, 0);
		
		var sprite = this.gameObject.GetComponent<SpriteRenderer>();
		sprite.color = new Color(1f, 
								1f, 
								1f, 
								sprite.color.a*0.97f);
		
		if (this.gameObject.transform.position.y < limitHide)
			_state = -1;
	}
	
	public void Init(Vector3 pos){
		Init();
		this.gameObject.transform.position = pos;
	}

    public override bool IsAnimatedName(string animName)
    {
        // Animation names get the sexyprincess- prefix here, so callers pass just the bare name.
        return base.IsAnimatedName("sexyprincess-" + animName);
    }
}
