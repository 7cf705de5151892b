/*
 * Names two serializable AI modes: patrolling and attacking.
 */
using System;
using UnityEngine;

[Serializable]
public enum EAIState
{
	Patrol,
	Attack,
}
