/*
 * Forwards an animation event to the gameplay state's touch handling.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{

	public void AnimationEventCallback ()
	{
		StateGamePlay.Instance.HandleTouch ();
	}
}
