/*
 * Draws a faint yellow unit wire cube in the editor that follows this object's position, rotation
 * and scale.
 */
using System;
using UnityEngine;

[Serializable]
public class WaypointGizmo : MonoBehaviour
{
	#region monobehavior
	public WaypointGizmo ()
	{
	}

	public virtual void OnDrawGizmos ()
	{
		Gizmos.color = new Color(0.9f, 0.8f, 0f, 0.2f);
		
		Gizmos.matrix = transform.localToWorldMatrix;
	
		//wireMesh
		Gizmos.DrawWireCube(Vector3.zero, new Vector3(1.0f,1.0f,1.0f));
	}
	#endregion
}
