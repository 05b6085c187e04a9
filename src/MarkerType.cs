/*
 * Enumerates five marker kinds, from smooth through Beizer variants to corner.
 */
using UnityEngine;

using System;
using System.Resources;
[System.Serializable]
public enum MarkerType
{
	Smooth,
	Transform,
	Beizer,
	BeizerCorner,
	Corner

}
