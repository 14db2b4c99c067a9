// Stand-in for the NGUI kit: widgets keep their state (text, sprite name, colour, alpha, width,
// slider and toggle values, texture), buttons run their onClick delegates on the OnClick message that
// UICamera.Notify sends as NGUI's camera does, grids place their children, tweens run over frames, NGUITools adds and destroys children and
// BetterList is NGUI's list. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UIPanel : MonoBehaviour { }

public class UIAnchor : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UISlider : UIWidget
{
	public float value;

	public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UIToggle : UIWidget
{
	public static UIToggle current;
	public bool startsActive;
	/// <summary>
	/// A plain field here: setting it fires no onChange and updates no toggle group, unlike NGUI's
	/// value property.
	/// </summary>
	public bool value;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	/// <summary>
	/// Places the children in one row, cellWidth apart, in child order; NGUI's grid also honours
	/// its arrangement, maxPerLine, cellHeight and sorting.
	/// </summary>
	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).localPosition = new Vector3(i * cellWidth, 0, 0);
	}

	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
		return list;
	}

	public void AddChild(Transform trans)
	{
		trans.parent = transform;
		Reposition();
	}
}

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>The arguments of the target method, one a parameter; each is read when the delegate runs.</summary>
	[System.Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;
		readonly object mValue;

		public Parameter(object value) { mValue = value; }

		public Parameter(Object obj, string field)
		{
			this.obj = obj;
			this.field = field;
		}

		/// <summary>The value given, or obj's property or field named field, or obj itself when it has none.</summary>
		public object value
		{
			get
			{
				if (mValue != null || obj == null) return mValue;
				var prop = obj.GetType().GetProperty(this.field);
				if (prop != null) return prop.GetValue(obj, null);
				var info = obj.GetType().GetField(this.field);
				return info != null ? info.GetValue(obj) : obj;
			}
		}
	}

	Parameter[] mParameters;

	System.Reflection.MethodInfo Method
	{
		get { return target.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic); }
	}

	public Parameter[] parameters
	{
		get { return mParameters ?? (mParameters = new Parameter[Method.GetParameters().Length]); }
	}

	public void Execute()
	{
		// SendMessage reaches every script on the target's GameObject that has the method; NGUI
		// invokes the method on the target alone.
		if (callback != null) callback();
		else if (target != null && mParameters != null && mParameters.Length > 0)
			Method.Invoke(target, System.Array.ConvertAll(mParameters, p => p.value));
		else if (target != null) target.SendMessage(methodName, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}
}

public class UIButtonColor : UIWidget
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public State state;

	/// <summary>
	/// Only stores the state; NGUI's SetState also tweens the button's colour to match it.
	/// </summary>
	public void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Read from the state here; NGUI's isEnabled reads the button's collider, and its setter
	/// switches that collider.
	/// </summary>
	public bool isEnabled
	{
		get { return enabled && state != State.Disabled; }
		set { SetState(value ? State.Normal : State.Disabled, true); }
	}

	void OnClick()
	{
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (trigger == Trigger.OnClick) (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public static class UICamera
{
	/// <summary>What NGUI's camera does on a touch: the message to the object, unless its button is off.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		// NGUI's Notify has no button check: it skips inactive objects and also passes the message
		// to UICamera's generic event handler.
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	float mStart = -1f;
	bool mForward = true;

	protected abstract void OnUpdate(float factor);

	void Start() { mStart = Time.time + delay; }

	/// <summary>
	/// Moves linearly and plays once, with no onFinished delegates; NGUI's tweener also applies its
	/// animation curve and its Loop or PingPong style.
	/// </summary>
	void Update()
	{
		if (Time.time < mStart) return;
		float factor = duration > 0f ? Mathf.Clamp01((Time.time - mStart) / duration) : 1f;
		OnUpdate(mForward ? factor : 1f - factor);
		if (factor >= 1f) enabled = false;
	}

	public void Play(bool forward)
	{
		mForward = forward;
		mStart = Time.time + delay;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void ResetToBeginning() { OnUpdate(mForward ? 0f : 1f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play(bool forward)
	{
		foreach (UITweener tween in (tweenTarget != null ? tweenTarget : gameObject).GetComponentsInChildren<UITweener>(true)) tween.Play(forward);
	}
}

public static class NGUITools
{
	public static void Destroy(Object obj) { Object.Destroy(obj); }

	public static void DestroyChildren(Transform t)
	{
		foreach (Transform child in t) Object.Destroy(child.gameObject);
	}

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

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		var child = new GameObject(spriteName);
		child.transform.SetParent(go.transform, false);
		child.layer = go.layer;
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }

	/// <summary>
	/// The pitch argument is ignored here; NGUI's PlaySound sets it on the source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null) return null;
		GameObject listener = GameObject.Find("NGUITools Sound") ?? new GameObject("NGUITools Sound");
		AudioSource source = listener.GetComponent<AudioSource>() ?? listener.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		return source;
	}
}

public class BetterList<T> : List<T>
{
	public int size { get { return Count; } }
}
