using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class OuyaShowJavaScript : MonoBehaviour, OuyaSDK.IMenuButtonUpListener, OuyaSDK.IMenuAppearingListener, OuyaSDK.IPauseListener, OuyaSDK.IResumeListener {
	public virtual void Awake() {
		// Each listener registered here is unregistered in OnDestroy. Keep the two lists in step
		// when adding or removing one.
		OuyaSDK.registerMenuButtonUpListener(this);
		OuyaSDK.registerMenuAppearingListener(this);
		OuyaSDK.registerPauseListener(this);
		OuyaSDK.registerResumeListener(this);
	}

	public virtual void OnDestroy() {
		OuyaSDK.unregisterMenuButtonUpListener(this);
		OuyaSDK.unregisterMenuAppearingListener(this);
		OuyaSDK.unregisterPauseListener(this);
		OuyaSDK.unregisterResumeListener(this);
	}

	public virtual void OuyaMenuButtonUp() {
		// Logs the current method's signature, so each callback names itself without a
		// hand-written string.
		UnityEngine.Debug.Log(MethodBase.GetCurrentMethod().ToString());
	}

	public virtual void OuyaMenuAppearing() {
		UnityEngine.Debug.Log(MethodBase.GetCurrentMethod().ToString());
	}

	public virtual void OuyaOnPause() {
		UnityEngine.Debug.Log(MethodBase.GetCurrentMethod().ToString());
	}

	public virtual void OuyaOnResume() {
		UnityEngine.Debug.Log(MethodBase.GetCurrentMethod().ToString());
	}
}
