/*
 * Keeps a static reference to this component so other code can reach the enemy and pickup prefabs
 * assigned in the Inspector.
 */
using UnityEngine;

public class EnemyGenerate : MonoBehaviour {

	public static EnemyGenerate Instance;

	public GameObject Orc;
	public GameObject Princess;
	public GameObject SexyPrincess;
	public GameObject HighOrc;
	public GameObject Farmer;
	public GameObject MoneyPack;
    public GameObject MiniBoss;

	void Awake () {
	
		Instance = this;

	}
	
	void Start () {
	
	}
	
}
