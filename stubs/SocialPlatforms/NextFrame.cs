// Shared by the SDK stand-ins (Facebook, Play Games, OneSignal, VMax, Purchasing): runs a service's
// reply later in the frame, through the engine stand-in's Ticked hook (not any vendor's code).
using System;
using UnityEngine;

namespace SdkStandIn
{
    internal static class NextFrame
    {
        // The reply runs at the next Ticked, after the caller has returned, as an SDK's would.
        public static void Run(Action reply)
        {
            Action once = null;
            once = () =>
            {
                Engine.Ticked -= once;
                reply();
            };
            Engine.Ticked += once;
        }
    }
}
