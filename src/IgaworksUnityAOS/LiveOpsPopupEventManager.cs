/*
 * Turns native popup callbacks into C# events. The constructor creates the plugin with this object
 * as its listener, and each explicit interface method raises the matching event with this object
 * as sender.
 */
using System;
using UnityEngine;

using IgaworksUnityAOS;
using IgaworksUnityAOS.IgawDeferredDeeplink;
using IgaworksUnityAOS.IgawLiveOpsPopupEventManager;

namespace IgaworksUnityAOS
{
    namespace IgawLiveOpsPopupEventManager
    {
        class LiveOpsPopupEventManager : IgawLiveOpsPopupUnityEventListener
        {
            private LiveOpsPopupEventManagerPlugin mLiveOpsPopupEventManagerPlugin;


            public LiveOpsPopupEventManager()
            {
                mLiveOpsPopupEventManagerPlugin = new LiveOpsPopupEventManagerPlugin(this);
            }


            /// <summary>
            /// Implemented explicitly, so these callbacks are reachable only through the listener
            /// interface.
            /// </summary>
            void IgawLiveOpsPopupUnityEventListener.onPopupClick()
            {
                if (OnPopupClick != null)
                {
                    OnPopupClick(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Starts with an empty handler, so raising it needs no subscriber.
            /// </summary>
            public event EventHandler<EventArgs> OnPopupClick = delegate { };

            void IgawLiveOpsPopupUnityEventListener.onCancelPopupBtnClick()
            {
                if (OnCancelPopupBtnClick != null)
                {
                    OnCancelPopupBtnClick(this, EventArgs.Empty);
                }
            }
            public event EventHandler<EventArgs> OnCancelPopupBtnClick = delegate { };
        }
    }
}
