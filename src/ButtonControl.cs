using UnityEngine;

/// <summary>
/// Empty component with no Start or Update behaviour.
/// </summary>
public class ButtonControl : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
