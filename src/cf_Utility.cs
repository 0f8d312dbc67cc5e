using UnityEngine;

public static class cf_Utility
{
	public static Object Instantiate(Object original)
	{
		return Object.Instantiate(original);
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		return Object.Instantiate(original, position, rotation);
	}

	public static void Destroy(Object obj)
	{
		Object.Destroy(obj);
	}

	/// <summary>
	/// First descendant of trans, depth first in child order, whose name equals name (or contains
	/// it with subString). Inactive children and their subtrees are skipped unless includeInactive.
	/// Returns null when none matches.
	/// </summary>
	public static Transform GetTransformByNameInChildren(Transform trans, string name, bool includeInactive = false, bool subString = false)
	{
		foreach (Transform child in trans) {
			if (!includeInactive && !child.gameObject.activeSelf) {
				continue;
			}
			if (subString ? child.name.Contains(name) : child.name == name) {
				return child;
			}
			Transform found = GetTransformByNameInChildren(child, name, includeInactive, subString);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
}
