/*
 * Keeps preinstantiated, inactive copies of one prefab under an integer id. InitPool must run
 * first; it fills the list with copies parked at (20, 0, 0). GetObjectInPool hands out the first
 * entry activated, or logs and returns null when empty. GetBackObjectInPool stops any particle
 * system, parks the object, deactivates it and appends it to the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class TODPool : MonoBehaviour {

	private List<GameObject>		_Pool;
	private int						_PoolId;
	private Vector3					_InitPosition;
	

	public TODPool(){
		// The park position is set at construction, before InitPool uses it.
		_InitPosition	= new Vector3(20,0,0);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public int PoolId{
		get {
			return (_PoolId);
		}
	}

	public void				InitPool(GameObject objectInPool,int numberObject,int id)
	{
		_PoolId = id;
		// Calling InitPool again replaces the list; copies made earlier are not destroyed.
		_Pool	=	new List<GameObject>(numberObject);
		for(int i = 0 ; i < numberObject ; ++i)
		{
			GameObject go				=	GameObject.Instantiate(objectInPool);
			go.transform.position		=	new Vector3(_InitPosition.x,_InitPosition.y,_InitPosition.z);
			go.SetActive(false);
			_Pool.Add(go);
		}
	}

	public GameObject		GetObjectInPool()
	{
		GameObject				go = null;

		if(_Pool.Count > 0)
		{
			// Objects leave from the front and return at the back, so the oldest returned object
			// is reused first.
			go	=	_Pool[0];
			_Pool.RemoveAt(0);
			go.SetActive(true);
		}
		if(go == null)
			Debug.Log("<>====### Pool is empty ###====<>");
		return (go);
	}

	public void				GetBackObjectInPool(GameObject gameObject)
	{
		if(gameObject.GetComponent<ParticleSystem>() != null)
		{
			// Passing true stops child particle systems as well, so an effect does not resume when
			// the object is handed out again.
			gameObject.GetComponent<ParticleSystem>().Stop(true);
		}
		gameObject.transform.position	= new Vector3(_InitPosition.x,_InitPosition.y,_InitPosition.z);
		gameObject.SetActive(false);
		_Pool.Add(gameObject);
	}
}
