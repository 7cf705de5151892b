/*
 * Counts Timeout down while Enabled, then instantiates Prefab at this transform. A positive Repeat
 * restarts the countdown; otherwise spawning stops until Action re-enables it.
 */
using System;
using UnityEngine;

[Serializable]
public class Spawner : MonoBehaviour
{
	public GameObject Prefab;
	public float Timeout;
	public float Repeat;
	public bool Enabled;
	
	#region Trigger Function
	public virtual void Action ()
	{
		Enabled = true;
	}
	#endregion
	
	#region monobehavior
	public Spawner ()
	{
		// Starts enabled, so spawning begins without any trigger.
		Enabled = true;
	}

	public virtual void Start ()
	{
	
	}

	public virtual void Update ()
	{
		if (Enabled)
		{
			if (Timeout > 0f)
			Timeout -= Time.deltaTime;
		else
		{
			Instantiate(Prefab, transform.position, transform.rotation);
	
			if (Repeat > 0f) Timeout = Repeat;
			else Enabled = false;
		}
	}
	}
	#endregion
}
