/*
 * Base for the game's scripts: each getter searches the live scene on every call for the first
 * component of that manager type.
 */
using UnityEngine;

public class GameClass : MonoBehaviour {
	public SaveManager GetSaveManager() {
		return FindObjectOfType<SaveManager>();
	}

	public UIManager GetUIManager() {
		return FindObjectOfType<UIManager>();
	}

	public TowerManager GetTowerManager() {
		return FindObjectOfType<TowerManager>();
	}

	public TileManager GetTileManager() {
		return FindObjectOfType<TileManager>();
	}
}
