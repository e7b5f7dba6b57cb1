/*
 * Holds a high-score field that Init sets to zero; its per-frame update and touch methods do
 * nothing.
 */
using UnityEngine;

public class StateMainMenu : MonoBehaviour {

	int _highScore;
	GameObject _highScoreText;
	public StateMainMenu () {
	
	}
	public void Init () {
		_highScore = 0;
	}
	
	public void UpdateFrame () {
	
	}
	
	public void UpdateTouch () {
	
	}
}
