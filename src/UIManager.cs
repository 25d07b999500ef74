/*
 * Tracks the shown panel; OpenUI makes the first scene panel with that UIID active and refreshes
 * it, and an unmatched UIID leaves null and throws.
 */
using UnityEngine;

public class UIManager : Manager {
	public UIPanel activeUI;

	public UIPanel FindUI(UIID uiID) {
		UIPanel[] panels = FindObjectsOfType<UIPanel>();
		for (int i = 0; i < panels.Length; i++) {
			if (panels[i].GetUIUD() == uiID) {
				return panels[i];
			}
		}
		return null;
	}

	public void OpenUI(UIID uiID) {
		activeUI = FindUI(uiID);
		activeUI.UpdatePanel();
	}
}
