/*
 * Loads the asset named Day7SDKIOSSettings from Resources, or creates an instance with the field
 * defaults, and caches the result.
 */
using UnityEngine;

public class Day7SDKIOSSettings : Day7SDKDataSettings {

	public const string SettingsAssetName = "Day7SDKIOSSettings";
	
	public const string SettingsAssetExtension = ".asset";

	private static Day7SDKIOSSettings instance;
	
	public static Day7SDKIOSSettings Instance {
		get {
			if (instance == null) {
				instance = Resources.Load (SettingsAssetName) as Day7SDKIOSSettings;
				if (instance == null) {
					instance = ScriptableObject.CreateInstance<Day7SDKIOSSettings> ();
				}
			}
			return instance;
		}
	}
}
