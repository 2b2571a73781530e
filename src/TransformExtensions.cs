using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// The first component of type T on the transform or anything below it; T may be an interface.
	/// </summary>
	public static T FindComponentInDescendents<T>(this Transform t)
	{
		return t.FindComponentsInDescendents<T>().FirstOrDefault();
	}

	public static T[] FindComponentsInDescendents<T>(this Transform t)
	{
		var found = new List<T>(t.GetComponents<T>());
		foreach (Transform child in t)
			found.AddRange(child.FindComponentsInDescendents<T>());
		return found.ToArray();
	}
}
