/*
 * Names five action states: idle, activate, shoot, reload and walk.
 */
using UnityEngine;

using System;
using System.Resources;
[System.Serializable]
public enum STATE
{
	idle, activate, shoot, reload, walk
}
