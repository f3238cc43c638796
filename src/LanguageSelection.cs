using UnityEngine;

/// <summary>
/// Localization language selection.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	/// <summary>
	/// Refresh list.
	/// </summary>

	void UpdateList ()
	{
		// Does nothing until Localization exists and has a languages array, so the popup keeps
		// whatever items it had.
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			// Cleared first so that repeated refreshes do not duplicate entries.
			mList.items.Clear();

			// For each valid language, add it to the list.
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null assets are skipped, so item positions need not match positions in the
				// languages array.
				if (asset != null) mList.items.Add(asset.name);
			}

			// Highlight the current language. The highlight event callback will take care of actual selection.
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	/// <summary>
	/// Fired when selection changes.
	/// </summary>

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null) Localization.instance.currentLanguage = language;
	}
}
