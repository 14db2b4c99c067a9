/*
 * Extension helpers for finding child objects and reading or setting a local y position.
 */
using UnityEngine;

public static class MethodExtension
{
	public static GameObject FindChildGameObject(this GameObject parent, string path)
	{
		// Find looks up the path under the parent; a missing child gives null instead of throwing.
		Transform child = parent.transform.Find(path);
		return child != null ? child.gameObject : null;
	}

	public static float GetLocalPositionY(this Transform transform)
	{
		return transform.localPosition.y;
	}

	public static void SetLocalPositionY(this Transform transform, float y)
	{
		// localPosition returns a struct copy, so y is changed on the copy and then written back.
		Vector3 position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}
}
