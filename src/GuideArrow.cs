/*
 * Shows a hint arrow for DELAY_TIME seconds, fades it over FADE_OUT_TIME seconds and then destroys
 * its GameObject. Each frame Update advances one step of the INIT, DELAY, FADE_OUT, DESTROY
 * sequence.
 */
using UnityEngine;

public class GuideArrow : MonoBehaviour {

	public enum GuideArrowState
	{
		INIT,
		DELAY,
		FADE_OUT,
		DESTROY
	}

	private GuideArrowState 					_State;
	public float								FADE_OUT_TIME = 1.0f;
	public float								DELAY_TIME = 3.0f;
	private float 								_Time;
	private SpriteRenderer						_SpriteRenderer;


	// Use this for initialization
	void Start () {
		_State = GuideArrowState.INIT;
		_Time = 0f;
		_SpriteRenderer = this.gameObject.GetComponent<SpriteRenderer> ();

		_State = GuideArrowState.DELAY;
	}
	
	// Update is called once per frame
	void Update () {

		if (_State == GuideArrowState.DELAY) 
		{
			UpdateDelay();
		}
		else if (_State == GuideArrowState.FADE_OUT) 
		{
			UpdateFadeOut();
		}
		else if (_State == GuideArrowState.DESTROY) 
		{
			Destroy();
		}
	}

	void UpdateFadeOut()
	{
		_Time -= Time.deltaTime;
		// With FADE_OUT_TIME 1, half a second into the fade leaves _Time at 0.5 and alpha at 0.5;
		// once alpha reaches 0.01 or less, the arrow is destroyed on the next frame.
		float alpha = _Time / FADE_OUT_TIME;
		if (alpha > 0.01f) 
		{
			_SpriteRenderer.color = new Color(1f, 1f, 1f, alpha);
		}
		else 
		{
			_State = GuideArrowState.DESTROY;
		}
	}

	void UpdateDelay()
	{
		_Time += Time.deltaTime;
		if (_Time >= DELAY_TIME) 
		{
			_State = GuideArrowState.FADE_OUT;
			// Reusing _Time as a countdown makes alpha fall from 1 to 0.
			_Time = FADE_OUT_TIME;
		}
	}

	void Destroy()
	{
		Destroy (this.gameObject);
	}
}
