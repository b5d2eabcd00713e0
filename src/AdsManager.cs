/*
 * Turns native ad calls on or off by app identifier and, for other builds, by a remote flag, then
 * forwards each ad request to the current Android activity. Awake picks the path: some identifiers
 * enable ads at once, and the rest start LoadisFirstDay, which enables them only after the
 * download succeeds and its text is not "0". Enabling means setting curJc and clearing noad. The
 * ad instance methods check curJc, while the static Videoplaque checks noad. Until a path enables
 * ads, every ad call returns without reaching Java.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace DigitalColoring
{
    public class AdsManager : BaseManager
    {
        AndroidJavaObject currentActivityObject;
        /// <summary>
        /// Non-null only after a successful enable. The ad methods test it as an on/off switch and
        /// build a fresh UnityPlayer class handle for each call.
        /// </summary>
        AndroidJavaClass curJc;

        /// <summary>
        /// Replaced in Awake's else branch before use, and only used there to choose which flag
        /// file to download.
        /// </summary>
        private string channel = "OPPO";
        /// <summary>
        /// Read through GlobalControl.IsFirstDay. It stays false until LoadisFirstDay gets a
        /// successful response whose body is exactly "0", so it is also false after a failed
        /// request and on identifiers that skip the download.
        /// </summary>
        public bool isFirstDay = false;

        /// <summary>
        /// Static so that the static Videoplaque can read it; it is false only once the last
        /// AdsManager to wake has set curJc.
        /// </summary>
        static bool noad = true;

        public AdsManager(GlobalControl globalControl) : base(globalControl)
        {

        }


        public override void Awake()
        {
            // Reset on every Awake, so a new instance starts disabled until one of the paths below
            // enables it.
            noad = true;
            // Contains is a substring test, so an identifier holding any of these substrings
            // anywhere takes this path. A short one such as the third also matches inside longer,
            // unrelated words.
            if (Application.identifier.Contains("haiwai") || Application.identifier.Contains("vivo") || Application.identifier.Contains("mi"))
            {
                // If constructing the handle throws, the catch leaves curJc null and noad true, so
                // every ad call becomes a no-op.
                try
                {
                    curJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    noad = false;
                }
                catch (Exception)
                {
                    Debug.Log("---sssssssssss---" + Application.identifier);
                    curJc = null;
                }
                // Returning here skips the flag download, so isFirstDay stays false on this path.
                return;
            }
            else
            {
                // Any identifier without this substring falls to the other channel label, so every
                // remaining build downloads one of the two flag files.
                if (Application.identifier.Contains("nearme"))//oppo
                {
                    channel = "OPPO";
                }
                else   //huawei
                {
                    channel = "华为";
                }
                // The download runs as a coroutine on GlobalControl because this class is not a
                // MonoBehaviour and has no StartCoroutine of its own.
                switch (channel)
                {
                    case "华为":
                        globalControl.StartCoroutine(LoadisFirstDay("https://cdn.coloring-app.example/V2/huaweiADS.txt"));
                        break;
                    case "OPPO":
                        globalControl.StartCoroutine(LoadisFirstDay("https://cdn.coloring-app.example/V2/oppoADS.txt"));
                        break;
                }
            }
        }

        IEnumerator LoadisFirstDay(string url)
        {
            using UnityWebRequest www = UnityWebRequest.Get(url);
            yield return www.SendWebRequest();

            // On any network or HTTP error the coroutine ends with curJc still null, so ads stay
            // off for the session.
            if (www.isHttpError || www.isNetworkError)
            {
                Debug.LogError(www.error);
                yield break;
            }

            // Exact string match: a body of "0" sets isFirstDay and leaves ads off. A body of "1",
            // an empty body or "0" followed by a newline all count as not first day and enable
            // ads.
            isFirstDay = www.downloadHandler.text == "0";

            if (!isFirstDay)
            {
                try
                {
                    curJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    noad = false;
                }
                catch (Exception)
                {
                    curJc = null;
                }
            }
        }

        public override void Start()
        {

        }

        public override void Update()
        {

        }

        /// <summary>
        /// 添加松屏广告
        /// </summary>
        public void AddBannerAds()
        {
            // The same guard opens each ad method: without an enabled handle the call silently
            // does nothing.
            if (curJc == null)
            {
                return;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("AddBannerAds");
        }

        /// <summary>
        /// 移除松屏广告
        /// </summary>
        public void RemoveBannerAds()
        {
            if (curJc == null)
            {
                return;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("RemoveBannerAds");
        }

        /// <summary>
        /// 初始化插屏广告
        /// </summary>
        public void InitIntAds()
        {
            if (curJc == null)
            {
                return;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("InitIntAds");
        }

        /// <summary>
        /// 展示插屏广告
        /// </summary>
        public void ShowInt()
        {
            if (curJc == null)
            {
                return;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("ShowInt");
        }

        /// <summary>
        /// 初始化激励性视频广告
        /// </summary>
        public void InitRewardVideo()
        {
            if (curJc == null)
            {
                return;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("InitRewardVideo");
        }

        ///<summary>
        ///展示激励性视频广告
        /// </summary>
        public void ShowRewardVideo(ShowRewardVideoEventsName eventsName)
        {
            if (curJc == null)
            {
                // With ads disabled the failure path runs at once. The enum member name is passed
                // so RewardVideoFailsToLoad can parse it back and show the matching tip.
                globalControl.RewardVideoFailsToLoad(eventsName.ToString());
                return;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The enum member name crosses to Java as a plain string, the same form the failure
            // path parses.
            currentActivity.Call("ShowRewardVideo", eventsName.ToString());
        }

        ///<summary>
        ///激励性视频广告是否准备好
        /// </summary>
        public bool IsRewardVideoLoaded()
        {
            if (curJc == null)
            {
                // Reports not loaded whenever ads are disabled, without touching Java.
                return false;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            return currentActivity.CallStatic<bool>("IsRewardVideoLoaded");
        }

        /// <summary>
        /// 横版视频
        /// </summary>
        public static void Videoplaque()
        {
            // The guard tests noad instead of curJc because a static method has no instance field
            // to check.
            if (noad)
            {
                return;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("ShowVideoplaque");
        }
    }
}
