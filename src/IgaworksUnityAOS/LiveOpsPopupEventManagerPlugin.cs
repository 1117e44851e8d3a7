/*
 * Creates the native popup event manager and keeps the Java object in a field. It passes the
 * current Unity Android activity and the listener wrapped in AJPLiveOpsPopupUnityEventListener.
 */
using UnityEngine;

namespace IgaworksUnityAOS
{
    namespace IgawLiveOpsPopupEventManager
    {
        class LiveOpsPopupEventManagerPlugin
        {
            private AndroidJavaObject popupEventMgrAndroidObject;

            public LiveOpsPopupEventManagerPlugin(IgawLiveOpsPopupUnityEventListener listener)
            {
                // AndroidJavaClass works only in an Android player.
                var activityObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = activityObject.GetStatic<AndroidJavaObject>("currentActivity");

                popupEventMgrAndroidObject = new AndroidJavaObject("com.igaworks.unity.plugin.IgawLiveOpsPopupEventManager"
                    , currentActivity
                    , new AJPLiveOpsPopupUnityEventListener(listener));
            }
        }
    }

}
