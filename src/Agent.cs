using System;
using UnityEngine;

[Serializable]
public class Agent : MonoBehaviour
{
	public static GameObject Player;
	
	/// <summary>
	/// Keeps the object tagged Player in Player.
	/// </summary>
	public static void FindPlayer ()
	{
		Player = GameObject.FindWithTag("Player");
	}
	
	/// <summary>
	/// Plays clip once at pos.
	/// </summary>
	public static void PlayClipAt (AudioClip clip, Vector3 pos)
	{
		AudioSource.PlayClipAtPoint(clip, pos);
	}
}
