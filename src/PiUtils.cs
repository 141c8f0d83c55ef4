/*
 * Keeps strings in PlayerPrefs by key; a key that was never saved reads back as null, because null
 * is passed as the default.
 */
using UnityEngine;

public class PiUtils {
	public static void LocalSaveString(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}

	public static string LocalGetString(string key) {
		return PlayerPrefs.GetString(key, null);
	}

	public static void RemoveKey(string key) {
		PlayerPrefs.DeleteKey(key);
	}
}
