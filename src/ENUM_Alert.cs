/*
 * Lists three serializable alert levels: normal, found and searching.
 */
using System;
using UnityEngine;

[Serializable]
public enum ENUM_Alert
{
	ALERT_NORMAL,
	ALERT_FOUND,
	ALERT_SEARCHING,
}
