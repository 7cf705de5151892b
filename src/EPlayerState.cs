/*
 * Lists seven serializable player states; PlayerInputCamera reads them to choose camera and
 * shooting behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public enum EPlayerState
{
	Dead,
	Standing,
	Running,
	WallHug,
	Falling,
	Landing,
	Shooting,
}
