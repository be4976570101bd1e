// Stand-in for NGUI's widgets: labels, sprites, a slider, tweens, a spring, NGUIDebug and NGUITools.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UISlicedSprite : UISprite { }

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	/// <summary>Kept between 0 and 1.</summary>
	public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }
}

/// <summary>
/// Plays over its duration in unscaled time, then disables itself and sends callWhenFinished to
/// eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;
	bool mForward = true;

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	/// <summary>Back to the start; a playing tween keeps playing.</summary>
	public void Reset()
	{
		mFactor = mForward ? 0f : 1f;
		OnUpdate(mFactor);
	}

	void Update()
	{
		float step = Host.FrameTime / duration;
		mFactor = Mathf.Clamp(mFactor + (mForward ? step : -step), 0f, 1f);
		OnUpdate(mFactor);
		if (mFactor == (mForward ? 1f : 0f))
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }

	/// <summary>Moves the object's localPosition from where it is to pos over the duration.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween.Play(true);
		tween.Reset();
		return tween;
	}
}

/// <summary>Pulls its object's localPosition toward target while enabled.</summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Host.FrameTime);
	}
}

public static class NGUIDebug
{
	public static void Log(string text) { Debug.Log(text); }
}

public static class NGUITools
{
	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}
