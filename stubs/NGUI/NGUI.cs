// Stand-in for the NGUI kit: widgets keep their state (text, sprite name, colour, alpha, width),
// tweens run over frames, NGUITools adds children and BetterList is NGUI's list. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	float mStart = -1f;

	protected abstract void OnUpdate(float factor);

	void Start() { mStart = Time.time + delay; }

	void Update()
	{
		if (Time.time < mStart) return;
		float factor = duration > 0f ? Mathf.Clamp01((Time.time - mStart) / duration) : 1f;
		OnUpdate(factor);
		if (factor >= 1f) enabled = false;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor); }
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}

public class BetterList<T> : List<T>
{
	public int size { get { return Count; } }
}
