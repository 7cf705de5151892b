/*
 * Sends a message to tagged objects that enter a box. Each frame, Update checks every object
 * tagged Tag and, if its position lies inside this transform's unit cube, sends Action with Param
 * to that object. With Once set, only the first send happens. OnDrawGizmos draws the same box.
 */
using System;
using UnityEngine;

[Serializable]
public class Trigger : MonoBehaviour
{
	public string Tag;
	public string Action;
	public string Param;
	public bool Once;
	
	private bool Hit;
	
	public Trigger ()
	{
		Tag = "Player";
		Action = "Action";
		Param = "";
	}
	
	public virtual bool PointInTrigger (Vector3 pt)
	{
		//local space
		float tol = 0.5f;
		// Testing in local space makes the box follow this object's position, rotation and scale,
		// so ±0.5 covers the unit cube.
		pt = transform.worldToLocalMatrix.MultiplyPoint3x4(pt);

		return (
			pt.x >= -tol &&
			pt.x <= tol &&
			pt.y >= -tol &&
			pt.y <= tol &&
			pt.z >= -tol &&
			pt.z <= tol);
	}

	public virtual void Start ()
	{
	
	}

	public virtual void Update ()
	{
		GameObject[] playerList = GameObject.FindGameObjectsWithTag(Tag);	
		foreach (GameObject player in playerList)
		{
			Vector3 pt = player.transform.position;
		
			if (PointInTrigger(pt))
			{
				if (!Once || !Hit)
				{
					player.SendMessage(Action, Param);
					Hit = true;
				}
			}
		}

	}

	public virtual void OnDrawGizmos ()
	{
		Gizmos.color = new Color(0.8f, 0.2f, 0f, 0.5f);
		
		Gizmos.matrix = transform.localToWorldMatrix;

		Gizmos.DrawWireCube(Vector3.zero, new Vector3(1.0f,1.0f,1.0f));
	}
}
