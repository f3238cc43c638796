using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class OuyaShowJavaScript : MonoBehaviour, OuyaSDK.IMenuButtonUpListener, OuyaSDK.IMenuAppearingListener, OuyaSDK.IPauseListener, OuyaSDK.IResumeListener {
	public virtual void Awake() {
		// Each listener registered here is unregistered in OnDestroy. Keep the two lists in step
		// when adding or removing one.
		OuyaSDK.registerMenuButtonUpListener((OuyaSDK.IMenuButtonUpListener)this);
		OuyaSDK.registerMenuAppearingListener((OuyaSDK.IMenuAppearingListener)this);
		OuyaSDK.registerPauseListener((OuyaSDK.IPauseListener)this);
		OuyaSDK.registerResumeListener((OuyaSDK.IResumeListener)this);
	}

	public virtual void OnDestroy() {
		OuyaSDK.unregisterMenuButtonUpListener((OuyaSDK.IMenuButtonUpListener)this);
		OuyaSDK.unregisterMenuAppearingListener((OuyaSDK.IMenuAppearingListener)this);
		OuyaSDK.unregisterPauseListener((OuyaSDK.IPauseListener)this);
		OuyaSDK.unregisterResumeListener((OuyaSDK.IResumeListener)this);
	}

	public virtual void OuyaMenuButtonUp() {
		// Logs the current method's signature, so each callback names itself without a
		// hand-written string.
		UnityEngine.Debug.Log((object)MethodBase.GetCurrentMethod().ToString());
	}

	public virtual void OuyaMenuAppearing() {
		UnityEngine.Debug.Log((object)MethodBase.GetCurrentMethod().ToString());
	}

	public virtual void OuyaOnPause() {
		UnityEngine.Debug.Log((object)MethodBase.GetCurrentMethod().ToString());
	}

	public virtual void OuyaOnResume() {
		UnityEngine.Debug.Log((object)MethodBase.GetCurrentMethod().ToString());
	}
}
