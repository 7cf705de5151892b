/*
 * Lists four serializable difficulty levels, from easy up to nightmare.
 */
using System;
using UnityEngine;

[Serializable]
public enum ENUM_Difficulty
{
	DIFF_EASY,
	DIFF_NORMAL,
	DIFF_HARD,
	DIFF_NIGHTMARE
}
