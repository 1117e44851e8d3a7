/*
 * Always returns the Android settings, whatever platform is running.
 */
using UnityEngine;

public class Day7SDKSettings : MonoBehaviour
{
	public static Day7SDKDataSettings Instance
	{
		get
		{
			return Day7SDKAndroidSettings.Instance;
		}
	}
}
