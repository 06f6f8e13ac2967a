using UnityEngine;

/// <summary>
/// Integer preferences over PlayerPrefs; every write is saved right away.
/// </summary>
public class PlayerPrefsPlus {
	
	public static int GetInt(string key, int defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue);
	}
	
	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
