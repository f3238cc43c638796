using System;

[Serializable]
public class FPS : UnityEngine.MonoBehaviour {
	public float updateInterval = 0.5f;
	float accum;
	int frames;
	float timeleft;

	public virtual void Start() {
		// Without a GUIText, the script disables itself so that Update never writes to a missing
		// component.
		if (!this.guiText) {
			UnityEngine.MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
			this.enabled = false;
			return;
		}
		this.timeleft = this.updateInterval;
	}

	public virtual void Update() {
		this.timeleft -= UnityEngine.Time.deltaTime;
		// The script sums per-frame rates and shows their average. Thirty frames at a deltaTime of
		// 0.0167 add about 1800, which is shown as 60.00.
		this.accum += UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime;
		++this.frames;
		if (!(this.timeleft > 0)) {
			this.guiText.text = (this.accum / this.frames).ToString("f2");
			this.timeleft = this.updateInterval;
			this.accum = 0;
			this.frames = 0;
		}
	}

	public virtual void Main() {
	}
}
