/*
 * Declares an empty MonoBehaviour with no fields or logic of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class ShootRoot : MonoBehaviour
{
	#region monobehavior
	public ShootRoot ()
	{
	}
	#endregion
}
