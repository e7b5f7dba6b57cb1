/*
 * Knocks an object away when it is hit. Hit and Die switch the state to dying and launch a
 * ThrowFunc2D arc from the object's current position. Die also registers RuleThrowEnd and
 * OnThrowEnd with the engine and starts a random scale-up tween. In the dying state, each frame
 * DieUpdate steps the engine, copies its last position onto the transform and spins the object.
 * Init must run before Die, because the throw engine is created there.
 */
using UnityEngine;
using System.Collections;

public class Armor : MonoBehaviour {
	private int _state;
	
	private ThrowFunc2D _throwEngine;
	private MeshRenderer _mesh;
	
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateFrame();
	}
	
	public void Init()
	{
		_state = 0;
		_throwEngine = new ThrowFunc2D();
	}
	
	public void UpdateFrame()
	{
		switch(_state)
		{
		case 0: // Idle

			break;
		case 1: // Deal

			break;
		case 2: // Release

			break;
		case 3: // Die
			DieUpdate();
			break;
		case 4: // Get Point
			
			break;
		}
	}
	
	public void Hit()
	{
		Die();
	}
	
	
	public void Die()
	{
		// Constraint
		this._state = 3;
		
		// Initial Parameter
		float x = base.gameObject.transform.position.x;
		float y = base.gameObject.transform.position.y;
		
		// Set Force and Angle
		float Force = Random.Range(40, 80) / 100.0f;
		float Angle = Random.Range(30, 70);
		// For x <= 0 the angle is mirrored about the vertical, since (90 - A) * 2 + A equals 180 -
		// A. For example, 30 becomes 150, so an object on the left flies toward the left.
		float TrueAngle = x > 0 ? Angle :  (90 - Angle)*2 + Angle;

		// Punch Effect
		DelayPunchEff(0.25f);
		
		// Setting Event
		_throwEngine.SetEvent(RuleThrowEnd, OnThrowEnd);
		
		// Set Up throw engine
		_throwEngine.Throw(
		x, 
		y, 
		Force,
		TrueAngle
		);
		
		DieScale();
	}
	
	IEnumerable DelayPunchEff(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
	}
	
	void OnThrowEnd()
	{
		_state = -1;
		Destroy(base.gameObject);
	}
	
	bool RuleThrowEnd()
	{
		if(base.gameObject.transform.position.y < -4){
			return true;
		}
		
		return false;
	}
	
	public void DieUpdate()
	{
		_throwEngine.UpdateFrame();
		base.gameObject.transform.position = _throwEngine.GetLastPos();
		// Adds 10 degrees of spin about z on every frame while dying, so the rate depends on the
		// frame rate.
		base.gameObject.transform.Rotate(new Vector3(0,0,10));
	}
	
	void DieScale()
	{
		LTDescr animate = LeanTween.scale(base.gameObject, Vector3.one * Random.Range(1.25f,2.5f), Random.Range(0.15f,0.25f));
		animate.setEase(LeanTweenType.linear);
	}
}
