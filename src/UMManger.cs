using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// Sends analytics events to the Android activity. A null curJc turns every call into a no-op.
    /// </summary>
    public class UMManger : BaseManager
    {
        AndroidJavaClass curJc;

        public UMManger(GlobalControl globalControl) : base(globalControl)
        {
        }

        public override void Awake()
        {
            try
            {
                curJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            catch (Exception)
            {
                curJc = null;
            }
        }

        public void UMEvent(string eventId)
        {
            CallActivity(eventId);
        }

        public void UMEvent(string eventId, string value)
        {
            CallActivity(eventId, value);
        }

        /// <summary>
        /// The pairs reach the activity as one JSON object.
        /// </summary>
        public void UMEvent(string eventId, Dictionary<string, string> keyValuePairs)
        {
            CallActivity(eventId, JsonConvert.SerializeObject(keyValuePairs));
        }

        private void CallActivity(params object[] args)
        {
            if (curJc == null)
            {
                return;
            }
            AndroidJavaObject currentActivity = curJc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("UMEvent", args);
        }
    }
}
