/*
 * Loads the asset named Day7SDKAndroidSettings from Resources on first access and caches it. If no
 * asset is found, an instance with the field defaults is created in memory.
 */
using UnityEngine;

public class Day7SDKAndroidSettings : Day7SDKDataSettings {

	public const string SettingsAssetName = "Day7SDKAndroidSettings";
	
	public const string SettingsAssetExtension = ".asset";

	private static Day7SDKAndroidSettings instance;
	
	public static Day7SDKAndroidSettings Instance {
		get {
			if (instance == null) {
				instance = Resources.Load (SettingsAssetName) as Day7SDKAndroidSettings;
				if (instance == null) {
					instance = ScriptableObject.CreateInstance<Day7SDKAndroidSettings> ();
				}
			}
			return instance;
		}
	}
}
