/*
 * Describes the serializable pool entries set in the inspector. Also provides a scene singleton
 * that looks up the main camera and crack glass objects by name at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class PoolObject
{
	public GameObject			ObjectInPool;
	public int					NumberObjectInPool;
	public PoolManager.PoolType	PoolId;
}

public class PreloadObjects : MonoBehaviour
{
	public static PreloadObjects	Instance;
	[HideInInspector]
	public GameObject				MainCamera;
	public GameObject				CrackGlass;
				
	private void Awake()
	{
		Instance	=	this;
	}
	
	private void	Start()
	{
		// GameObject.Find only returns active objects with exactly this name, so either field can
		// end up null.
		MainCamera			=	GameObject.Find("Main Camera");
		CrackGlass			=	GameObject.Find("CrackGlass");
	}
};
