using System.Collections.Generic;
using UnityEngine;

public class CommonUtils<T>
{
	/// <summary>
	/// Adds every component that is a T on root and under it, inactive ones too, in hierarchy order.
	/// </summary>
	public static List<T> FindAll(List<T> list, Transform root)
	{
		foreach (Component component in root.gameObject.GetComponents<Component>())
		{
			if (component is T)
				list.Add((T)(object)component);
		}
		foreach (Transform child in root)
			FindAll(list, child);
		return list;
	}
}
