/*
 * The values are distinct powers of two, so they can be combined bitwise.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public enum vp_TargetEventOptions
{
	DontRequireReceiver = 1,
	RequireReceiver = 2,
	IncludeInactive = 4
};
