// Stand-in for NGUI's UIButtonColor, TweenColor, UIPopupList and Localization.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	protected Color defaultColor;
	protected bool mInitDone;

	protected void Init()
	{
		mInitDone = true;
		defaultColor = tweenTarget.renderer.material.color;
	}

	protected virtual void OnEnable()
	{
		if (mInitDone) TweenColor.Begin(tweenTarget, 0.15f, defaultColor);
	}
}

// Tweens its object's material colour.
public class TweenColor : MonoBehaviour
{
	Color from, to;
	float duration, elapsed;

	public Color color { get => renderer.material.color; set => renderer.material.color = value; }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tc = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		tc.from = tc.color;
		tc.to = color;
		tc.duration = duration;
		tc.elapsed = 0;
		tc.enabled = true;
		return tc;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		color = Color.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration) enabled = false;
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName;
	string mSelection;

	public string selection
	{
		get => mSelection;
		set
		{
			mSelection = value;
			if (eventReceiver && functionName != null) eventReceiver.SendMessage(functionName, value);
		}
	}
}

public class Localization : MonoBehaviour
{
	public static Localization instance;
	public TextAsset[] languages;
	string mLanguage;

	// The first language until one of the languages is chosen.
	public string currentLanguage
	{
		get => mLanguage ?? languages[0].name;
		set { if (Array.Exists(languages, l => l.name == value)) mLanguage = value; }
	}

	void Awake() => instance = this;
}
