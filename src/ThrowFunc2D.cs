using UnityEngine;

/// <summary>
/// Projectile path of a thrown object, one step a frame: it leaves at speed force a frame along the
/// angle in degrees (0 right, 90 up) and gravity pulls its vertical speed down each frame.
/// </summary>
public class ThrowFunc2D {

	public delegate bool ThrowRule();
	public delegate void ThrowEvent();

	public const float GRAVITY = 0.04f;

	private float _x;
	private float _y;
	private float _speedX;
	private float _speedY;
	private ThrowRule _rule;
	private ThrowEvent _onEnd;
	private bool _ended;

	public void SetEvent(ThrowRule rule, ThrowEvent onEnd)
	{
		_rule = rule;
		_onEnd = onEnd;
	}

	public void Throw(float x, float y, float force, float angle)
	{
		float radian = angle * Mathf.PI / 180f;
		_x = x;
		_y = y;
		_speedX = force * Mathf.Cos(radian);
		_speedY = force * Mathf.Sin(radian);
		_ended = false;
	}

	/// <summary>
	/// onEnd is called once, on the first frame the rule holds.
	/// </summary>
	public void UpdateFrame()
	{
		_x += _speedX;
		_y += _speedY;
		_speedY -= GRAVITY;
		if (!_ended && _rule != null && _rule()) {
			_ended = true;
			_onEnd();
		}
	}

	public Vector3 GetLastPos()
	{
		return new Vector3(_x, _y, 0);
	}
}
