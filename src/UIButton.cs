using UnityEngine;

/// <summary>
/// Basic NGUI button class that provides additional support for disabling a button,
/// as well as potentially more future-proofing in case we'll want to convert buttons
/// to work with click callbacks instead of Unity's internal OnMouse functions.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	/// <summary>
	/// Whether the button is currently enabled
	/// </summary>

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			// Enabled state is carried by the collider, so a button without one always reads as
			// disabled.
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;
			// Without a collider the setter does nothing.
			if (!col) return;

			// The color is updated only when the state actually changes.
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	/// <summary>
	/// Sync the enabled state when becoming visible.
	/// </summary>

	protected override void OnEnable ()
	{
		// A disabled button skips the base enable logic and snaps straight to the dimmed color.
		if (isEnabled)
		{
			base.OnEnable();
		}
		else
		{
			// Force the button to be disabled
			UpdateColor(false, true);
		}
	}

	/// <summary>
	///  Update the UI.
	/// </summary>

	void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			if (!mInitDone) Init();

			Color c = defaultColor;

			if (!shouldBeEnabled)
			{
				// Disabled buttons are dimmed to 65 percent, e.g. a channel of 1.0 becomes 0.65;
				// alpha is untouched.
				c.r *= 0.65f;
				c.g *= 0.65f;
				c.b *= 0.65f;
			}

			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);

			if (immediate)
			{
				// Immediate mode sets the final color and stops the tween, so no fade plays.
				tc.color = c;
				tc.enabled = false;
			}
		}
	}
}
