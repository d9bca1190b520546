/*
 * Depth-first search that returns the target itself, or else the first descendant in child order
 * with that name, or null.
 */
using UnityEngine;

public static class Extensions
{

	// helper: search object by name
	public static Transform Search(this Transform target, string name)
	{
		if (target.name == name) return target;
		for (int i = 0; i < target.childCount; ++i)
		{
			Transform found = Search(target.GetChild(i), name);
			if (found != null) return found;
		}
		return null;
	}
}
