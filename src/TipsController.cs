/*
 * Shows one of three fixed tips, picked at random, in the attached TextMesh and can clear it.
 * Awake keeps the first instance as the singleton and destroys the game object of any later one.
 */
using UnityEngine;

public class TipsController : MonoBehaviour 
{
	public static readonly string TIP_1 = "\"Share Facebook to\nreceive more rewards.\"";
	public static readonly string TIP_2 = "\"Watch video ads to\nget big money and\nsupport us.\"";
	public static readonly string TIP_3 = "\"You can get\nbonus every hour\"";

	public static TipsController Instance;
	private TextMesh _TipsText;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		} else
			Destroy (this.gameObject);
		this._TipsText = this.GetComponent<TextMesh> ();
	}

	public void DisplayRandomTips()
	{
		// The integer Range excludes 3, giving 0, 1 or 2; 0 keeps the TIP_1 default.
		int random = UnityEngine.Random.Range (0, 3);
		string tip = TIP_1;
		if (random == 1) {
			tip = TIP_2;
		} else if (random == 2) {
			tip = TIP_3;
		}
		// Any literal backslash-n sequence becomes a real line break; the built-in tips already
		// contain real ones.
		this._TipsText.text = tip.Replace ("\\n", "\n");
	}

	public void DeleteTip()
	{
		this._TipsText.text = string.Empty;
	}
}
