/*
 * Hands out and takes back game objects by PoolType. With USE_POOL set, InitPools must run first
 * to build one TODPool per entry of GameObjectInPool, and requests then go to the pool at the
 * type's index. With it cleared, objects are instantiated on request and destroyed on return.
 * Other scripts reach the manager through Instance, which Awake sets.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour {
	[HideInInspector]
	public static PoolManager Instance;
	// Use this for initialization
	void Awake() {
		Instance = this;
	}
	public enum PoolType {
		PoolOrc,
		PoolFarmer,
		PoolPrincess,
		PoolHightOrc,
		PoolMiniBoss,
		PoolMoneyBag,
		PoolSexyPrincess,
		PoolParticlePunchEff1,
		PoolParticlePunchEff2,
		PoolParticlePunchEff3,
		PoolParticlePunchEff4,
		PoolParticlePunchEff5,
		PoolParticlePunchEff6,
		PoolParticlePunchEff7,
		PoolParticlePunchEff8,
		PoolParticlePunchEff9,
		PoolParticlePunchEff10,
		PoolAttackPunchAnim,
	}

	public GameObject GetObjectFromPool(PoolManager.PoolType poolType){
		GameObject obj;
		if (USE_POOL){
			obj = _Pools[(int)poolType].GetObjectInPool();
		}
		else obj = Instantiate(GameObjectInPool[(int)poolType].ObjectInPool);
	return obj;		
	}	
	public void GetBackObjectIntoPool(GameObject gameObject, PoolManager.PoolType poolType){
		if (USE_POOL){
			_Pools[(int)poolType].GetBackObjectInPool(gameObject);
		}
		else Destroy(gameObject);
	}


	public PoolObject[] GameObjectInPool;
	TODPool[] _Pools;
	public bool USE_POOL = true;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	// init game pool
	public void InitPools(Player player){
		if (GameObjectInPool == null || !USE_POOL){
			Debug.Log("<>===### Pool init fail because nothing defined game objects ###===<>");
			return;
		}
		_Pools = new TODPool[GameObjectInPool.Length];
		for (int i = 0; i < GameObjectInPool.Length; i ++){
			int pool = (int) GameObjectInPool[i].PoolId;
			// Only the first seven types, up to PoolSexyPrincess, get a pool; every other id
			// leaves a null slot.
			if (pool <= (int) PoolManager.PoolType.PoolSexyPrincess) {
				_Pools[pool] = new TODPool();
				_Pools[pool].InitPool(GameObjectInPool[i].ObjectInPool, GameObjectInPool[i].NumberObjectInPool, pool);
			}
			else _Pools[pool] = null;
		}	
	}
}
