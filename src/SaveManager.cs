using UnityEngine;

public class SaveManager : Manager {
	/// <summary>
	/// A key that was never set reads 0.
	/// </summary>
	public int GetSaveInt(string key) {
		return PlayerPrefs.GetInt(key);
	}

	public void SetSaveInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
}
