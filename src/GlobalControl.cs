/*
 * Central MonoBehaviour that owns twelve managers and exposes their features through one static
 * Instance. Awake replaces any earlier instance, builds the managers in a fixed order and calls
 * each one's Awake. Most public methods then just forward to one manager. Start launches a
 * coroutine that wipes the on-disk cache when the server's date is newer than the last wipe. The
 * final section handles rewarded-ad outcomes: it grants diamonds, props or unlocks, raises UI
 * events through MessageManager and logs analytics, or shows a failure tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace DigitalColoring
{
    public class GlobalControl : MonoBehaviour
    {
        /// <summary>
        /// Holds the most recently woken GlobalControl, so other code can reach the managers
        /// without holding a reference.
        /// </summary>
        private static GlobalControl _instance;

        private PoolManager poolManager;
        private JsonParserManager jsonParserManager;
        private GameFieldManager gameFieldManager;
        private HistoricalManager historicalManager;
        private ResourceLoaderManager resourceLoaderManager;
        private UIManager uIManager;
        private UMManger uMManger;
        private AudioManager audioManager;
        private AdsManager adsManager;
        private PlayerPrefsManager prefsManager;
        private LocalizationManager localizationManager;
        private MessageManager messageManager;

        #region Property
        /// <summary>
        /// The public setter lets any caller replace the instance without the cleanup that Awake
        /// performs.
        /// </summary>
        public static GlobalControl Instance
        {
            get
            {
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }
        #endregion

        private void Awake()
        {
            // A second GlobalControl destroys the earlier one's whole GameObject, so the newest
            // instance wins.
            if (_instance != null)
            {
                Destroy(_instance.gameObject);
            }
            _instance = this;

            // Each manager is built with this instance and woken right away. Order matters
            // wherever a manager's Awake calls back into GlobalControl, because fields assigned
            // further down are still null at that point.
            poolManager = new PoolManager(this);
            poolManager.Awake();

            jsonParserManager = new JsonParserManager(this);
            jsonParserManager.Awake();

            // Its constructor searches the scene for panels, so those objects must exist before
            // this line runs.
            gameFieldManager = new GameFieldManager(this);
            gameFieldManager.Awake();

            historicalManager = new HistoricalManager(this);
            historicalManager.Awake();

            resourceLoaderManager = new ResourceLoaderManager(this);
            resourceLoaderManager.Awake();

            uMManger = new UMManger(this);
            uMManger.Awake();

            audioManager = new AudioManager(this);
            audioManager.Awake();

            // AdsManager.Awake may start its flag download as a coroutine on this object, so that
            // download stops if this GameObject is destroyed.
            adsManager = new AdsManager(this);
            adsManager.Awake();

            prefsManager = new PlayerPrefsManager(this);
            prefsManager.Awake();

            localizationManager = new LocalizationManager(this);
            localizationManager.Awake();

            messageManager = new MessageManager(this);
            messageManager.Awake();

            // UIManager is built last, after every other manager field has been assigned.
            uIManager = new UIManager(this);
            uIManager.Awake();
        }

        /// <summary>
        /// This class never calls the managers' own Start or Update hooks. Start only schedules the
        /// cache check.
        /// </summary>
        private void Start()
        {
            StartCoroutine(ClearCache());
        }

        private void Update()
        {

        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        IEnumerator ClearCache()
        {
            using UnityWebRequest www = UnityWebRequest.Get("https://cdn.coloring-app.example/V2/ClearCacheDate.txt");
            // Fetches a date string from the server. On a request error the coroutine logs and
            // ends without touching the cache.
            yield return www.SendWebRequest();

            if (www.isHttpError || www.isNetworkError)
            {
                Debug.LogError(www.error);
                yield break;
            }

            // Parsing, deletion and saving share one try block. An unparsable date is only logged,
            // and the stored clear date stays unchanged, so the check repeats next launch.
            try
            {
                DateTime lastClearCacheDate = GetLastClearCacheDate();
                DateTime serverDate = DateTime.Parse(www.downloadHandler.text);
                // A negative span means the last clear happened before the server date. A last
                // clear four days before the server date gives -4 and triggers the wipe, while
                // equal dates give 0 and skip it.
                if ((lastClearCacheDate - serverDate).TotalDays < 0)
                {
                    Debug.Log("清除缓存" + serverDate);
                    string dir_path = $"{Application.persistentDataPath}/Cache/";
                    // Recursive delete of the whole Cache folder. Directory.Delete throws if the
                    // folder does not exist; that lands in the catch and skips recording the date.
                    Directory.Delete(dir_path, true);
                    // Storing the server date rather than the current time means the next wipe
                    // happens only once the server publishes a later date.
                    SetLastClearCacheDate(serverDate);
                }
            }
            catch (Exception)
            {
                Debug.LogError("ClearCache fail.");
            }
        }

        #region PoolManager
        public GameObject Spawn(string fullName, Transform parent = null)
        {
            return poolManager.Spawn(fullName, parent);
        }

        public void UnSpawn(GameObject go)
        {
            poolManager.UnSpawn(go);
        }

        public void UnSpawnAll()
        {
            poolManager.UnSpawnAll();
        }

        public void UnSpawnAll(string fullName)
        {
            poolManager.UnSpawnAll(fullName);
        }

        #endregion

        #region JsonParserManager
        /// <summary>
        /// These void parsers return nothing, so any result must land in the passed Album or item
        /// or in other shared state. ParseTextureInfo and ParseHistoricalObject below return theirs
        /// instead.
        /// </summary>
        public void ParseAlbumData(string json)
        {
            jsonParserManager.ParseAlbumData(json);
        }

        public void ParseImagesData(string json, Album album)
        {
            jsonParserManager.ParseImagesData(json, album);
        }

        public void ParseThemesData(string json, Album album)
        {
            jsonParserManager.ParseThemesData(json, album);
        }

        public void ParseThemesImagesData(string json, ThemeItem themeItem)
        {
            jsonParserManager.ParseThemesImagesData(json, themeItem);
        }

        public void ParsePuzzlesData(string json, Album album)
        {
            jsonParserManager.ParsePuzzlesData(json, album);
        }

        public void ParsePuzzlesImagesData(string json, PuzzleItem puzzleItem)
        {
            jsonParserManager.ParsePuzzlesImagesData(json, puzzleItem);
        }

        public void ParseFeaturedImagesData(string json, Album album)
        {
            jsonParserManager.ParseFeaturedImagesData(json, album);
        }

        public TextureInfo ParseTextureInfo(string json)
        {
            return jsonParserManager.ParseTextureInfo(json);
        }

        /// <summary>
        /// The result arrives through callBack rather than as a return value; when that happens is
        /// up to JsonParserManager.
        /// </summary>
        public void ParseTextureInfoAsyn(string json, Action<TextureInfo> callBack)
        {
            jsonParserManager.ParseTextureInfoAsyn(json, callBack);
        }

        public HistoricalObject ParseHistoricalObject(string json)
        {
            return jsonParserManager.ParseHistoricalObject(json);
        }
        #endregion

        #region GameFieldManager

        /// <summary>
        /// Returns the live dictionary, so entries a caller adds are seen by every later caller.
        /// </summary>
        public Dictionary<string, Album> GetAlbumDict()
        {
            return gameFieldManager.GetAlbumDict();
        }

        public Dictionary<string, BannerItem> GetBannerItemDict()
        {
            return gameFieldManager.GetBannerItemDict();
        }

        public BaseItem GetCurrentGameTextureItem()
        {
            return gameFieldManager.GetCurrentGameTextureItem();
        }

        public void SetCurrentGameTextureItem(BaseItem textureItem)
        {
            gameFieldManager.SetCurrentGameTextureItem(textureItem);
        }

        /// <summary>
        /// Resets only the current item; the item awaiting unlock survives.
        /// </summary>
        public void GameFieldManagerClear()
        {
            gameFieldManager.GameFieldManagerClear();
        }

        public BaseItem GetUseUnlockTextureItem()
        {
            return gameFieldManager.GetUseUnlockTextureItem();
        }

        public void SetUseUnlockTextureItem(BaseItem textureItem)
        {
            gameFieldManager.SetUseUnlockTextureItem(textureItem);
        }

        public LoadingPanel GetLoadingPanel()
        {
            return gameFieldManager.GetLoadingPanel();
        }

        public TipsPanel GetTipsPanel()
        {
            return gameFieldManager.GetTipsPanel();
        }

        #endregion

        #region HistoricalManager

        public void SaveHistoricalObject(string textureInfoName, string json)
        {
            historicalManager.SaveHistoricalObject(textureInfoName, json);
        }

        public void LoadHistoricalObject(string textureInfoName, Action<string> callBack)
        {
            historicalManager.LoadHistoricalObject(textureInfoName, callBack);
        }

        /// <summary>
        /// This forwarder does not pass the routine to StartCoroutine, so the caller must drive it.
        /// The same holds for the other IEnumerator forwarders below.
        /// </summary>
        public IEnumerator LoadHistoricalObjectIEnumerator(string textureInfoName, Action<string> callBack)
        {
            return historicalManager.LoadHistoricalObjectIEnumerator(textureInfoName, callBack);
        }

        public void LoadAlbumAllTextureItemHistoricalObject(string[] textureInfoNames, Action<Dictionary<string, string>> callBack)
        {
            historicalManager.LoadAlbumAllTextureItemHistoricalObject(textureInfoNames, callBack);
        }

        public void SaveHistoricalColoring(string textureInfoName, Texture2D texture2D)
        {
            historicalManager.SaveHistoricalColoring(textureInfoName, texture2D);
        }

        public void LoadHistoricalColoring(string textureInfoName, Action<Texture2D> callBack)
        {
            historicalManager.LoadHistoricalColoring(textureInfoName, callBack);
        }

        public IEnumerator LoadHistoricalColoringIEnumerator(string textureInfoName, Action<Texture2D> callBack)
        {
            return historicalManager.LoadHistoricalColoringIEnumerator(textureInfoName, callBack);
        }

        public void LoadAllHistorical(Action<List<HistoricalObject>> callBack)
        {
            historicalManager.LoadAllHistorical(callBack);
        }

        public void DeleteHistoricalObject(string textureInfoName)
        {
            historicalManager.DeleteHistoricalObject(textureInfoName);
        }

        public bool IsThereHistory(string textureInfoName)
        {
            return historicalManager.IsThereHistory(textureInfoName);
        }

        #endregion

        #region ResourceLoaderManager

        public void LoadServerAlbumData(string path, Action<string, string> callBack)
        {
            resourceLoaderManager.LoadServerAlbumData(path, callBack);
        }

        public IEnumerator LoadServerAlbumDataIEnumerator(string path, Action<string, string> callBack)
        {
            return resourceLoaderManager.LoadServerAlbumDataIEnumerator(path, callBack);
        }

        public void LoadServerTextureItem(string path, Action<string, string> callBack)
        {
            resourceLoaderManager.LoadServerTextureItem(path, callBack);
        }

        public IEnumerator LoadServerTextureItemIEnumerator(string path, Action<string, string> callBack)
        {
            return resourceLoaderManager.LoadServerTextureItemIEnumerator(path, callBack);
        }

        public void LoadTextureInfo(string path_local, string path_Server, Action<string, string> callBack)
        {
            resourceLoaderManager.LoadTextureInfo(path_local, path_Server, callBack);
        }

        public void LoadColorfulTextureInfo(string path_json, string path_colorful, Action<string, string, byte[]> callBack)
        {
            resourceLoaderManager.LoadColorfulTextureInfo(path_json, path_colorful, callBack);
        }

        public void LoadPureVectorTextureInfo(string path_json, string path_svg, string path_recolor, Action<string, string, string, byte[]> callBack)
        {
            resourceLoaderManager.LoadPureVectorTextureInfo(path_json, path_svg, path_recolor, callBack);
        }

        public void LoadTexture2D(string path_local, string path_Server, Action<string, Texture2D> callBack)
        {
            resourceLoaderManager.LoadTexture2D(path_local, path_Server, callBack);
        }

        public IEnumerator LoadTexture2DIEnumerator(string path_local, string path_Server, Action<string, Texture2D> callBack)
        {
            return resourceLoaderManager.LoadTexture2DIEnumerator(path_local, path_Server, callBack);
        }

        #endregion

        #region UIManager
        public void PushPanel(PanelType panelType)
        {
            uIManager.PushPanel(panelType);
        }

        public void PopPanel()
        {
            uIManager.PopPanel();
        }
        #endregion

        #region UMManger
        /// <summary>
        /// Three overloads send an analytics event with no value, with one value, or with a
        /// key-value map.
        /// </summary>
        public void UMEvent(string eventId)
        {
            uMManger.UMEvent(eventId);
        }

        public void UMEvent(string eventId, string value)
        {
            uMManger.UMEvent(eventId, value);
        }

        public void UMEvent(string eventId, Dictionary<string, string> keyValuePairs)
        {
            uMManger.UMEvent(eventId, keyValuePairs);
        }
        #endregion

        #region AudioManager
        public void PlayBackgroundSound(string clipName)
        {
            audioManager.PlayBackgroundSound(clipName);
        }

        public void SetAudioSwitch()
        {
            audioManager.SetAudioSwitch();
        }

        public bool GetIsAudioOn()
        {
            return audioManager.GetIsAudioOn();
        }

        public void SetAudioMute()
        {
            audioManager.SetAudioMute();
        }

        public void SetAudioUnmute()
        {
            audioManager.SetAudioUnmute();
        }
        #endregion

        #region AdsManager

        /// <summary>
        /// 添加松屏广告
        /// </summary>
        public void AddBannerAds()
        {
            adsManager.AddBannerAds();
        }

        /// <summary>
        /// 移除松屏广告
        /// </summary>
        public void RemoveBannerAds()
        {
            adsManager.RemoveBannerAds();
        }

        /// <summary>
        /// 初始化插屏广告
        /// </summary>
        public void InitIntAds()
        {
            adsManager.InitIntAds();
        }

        /// <summary>
        /// 展示插屏广告
        /// </summary>
        public void ShowInt()
        {
            adsManager.ShowInt();
        }

        /// <summary>
        /// 初始化激励性视频广告
        /// </summary>
        public void InitRewardVideo()
        {
            adsManager.InitRewardVideo();
        }

        ///<summary>
        ///展示激励性视频广告
        /// </summary>
        public void ShowRewardVideo(ShowRewardVideoEventsName eventsName)
        {
            adsManager.ShowRewardVideo(eventsName);
        }

        ///<summary>
        ///激励性视频广告是否准备好
        /// </summary>
        public bool IsRewardVideoLoaded()
        {
            return adsManager.IsRewardVideoLoaded();
        }

        /// <summary>
        /// False while the flag download is pending, after it fails, and on identifiers that skip
        /// the download.
        /// </summary>
        public bool IsFirstDay()
        {
            return adsManager.isFirstDay;
        }

        #endregion

        #region PlayerPrefsManager

        /// <summary>
        /// 应用程序第一次启动时创建一个随机DateTime
        /// </summary>
        public DateTime GetApplicationFirstLaunchDate()
        {
            return prefsManager.GetApplicationFirstLaunchDate();
        }

        /// <summary>
        /// 获取最后一次清理缓存的时间
        /// </summary>
        public DateTime GetLastClearCacheDate()
        {
            return prefsManager.GetLastClearCacheDate();
        }

        /// <summary>
        /// 设置最后一次清理缓存的时间
        /// </summary>
        public void SetLastClearCacheDate(DateTime dateTime)
        {
            prefsManager.SetLastClearCacheDate(dateTime);
        }

        /// <summary>
        /// 从存储中获取TextureItem的日期
        /// </summary>
        public DateTime GetTextureItemDate(string textureInfoName)
        {
            return prefsManager.GetTextureItemDate(textureInfoName);
        }

        /// <summary>
        /// 获取提示道具数量
        /// </summary>
        public int GetNumberOfProps()
        {
            return prefsManager.GetNumberOfProps();
        }

        /// <summary>
        /// Changes to props are not banded for analytics, unlike changes to diamonds.
        /// </summary>
        public int UpdateNumberOfProps(int value)
        {
            return prefsManager.UpdateNumberOfProps(value);
        }

        public int GetAddPropsCount()
        {
            return prefsManager.GetAddPropsCount();
        }

        public void SetAddPropsCount(int count)
        {
            prefsManager.SetAddPropsCount(count);
        }

        /// <summary>
        /// 获取钻石数量
        /// </summary>
        public int GetNumberOfDiamonds()
        {
            return prefsManager.GetNumberOfDiamonds();
        }

        /// <summary>
        /// Applies the change, then logs the band of the returned total: up to 300 is first, 301 to
        /// 700 second, 701 to 1000 third, and above 1000 fourth. A returned 300 logs Diam_first,
        /// while 301 logs Diam_sec. Negative totals also fall in the first band, and the total is
        /// returned unchanged.
        /// </summary>
        public int UpdateNumberOfDiamonds(int value)
        {
            int numberOfDiamonds = prefsManager.UpdateNumberOfDiamonds(value);
            if (numberOfDiamonds <= 300)
            {
                UMEvent("Diamonds", "Diam_first");
            }
            else if (numberOfDiamonds > 300 && numberOfDiamonds <= 700)
            {
                UMEvent("Diamonds", "Diam_sec");
            }
            else if (numberOfDiamonds > 700 && numberOfDiamonds <= 1000)
            {
                UMEvent("Diamonds", "Diam_thr");
            }
            else if (numberOfDiamonds > 1000)
            {
                UMEvent("Diamonds", "Diam_fou");
            }
            return numberOfDiamonds;
        }

        public int GetAddDiamondsCount()
        {
            return prefsManager.GetAddDiamondsCount();
        }

        public void SetAddDiamondsCount(int count)
        {
            prefsManager.SetAddDiamondsCount(count);
        }

        #region SignIn
        public bool IsSignIn(out int lastDay)
        {
            return prefsManager.IsSignIn(out lastDay);
        }

        public int SignIn()
        {
            return prefsManager.SignIn();
        }
        #endregion

        #region Theme
        //主题是否已购买
        public bool GetThemePurchased(string themeName)
        {
            return prefsManager.GetThemePurchased(themeName);
        }

        //设置主题已购买
        public void SetThemePurchased(string themeName)
        {
            prefsManager.SetThemePurchased(themeName);
        }
        #endregion

        #region ActivityPuzzle

        /// <summary>
        /// 结束日期前是否首次完成
        /// </summary>
        public bool IsActivityPuzzleFirstDone(DateTime eventStartDate, DateTime eventEndDate)
        {
            return prefsManager.IsActivityPuzzleFirstDone(eventStartDate, eventEndDate);
        }

        /// <summary>
        /// 设置已经完成过了
        /// </summary>
        public void SetActivityPuzzleFirstDone(DateTime eventStartDate, DateTime eventEndDate)
        {
            prefsManager.SetActivityPuzzleFirstDone(eventStartDate, eventEndDate);
        }

        /// <summary>
        /// 结束日期前是否领取
        /// </summary>
        public bool IsReceivePuzzle(DateTime eventStartDate, DateTime eventEndDate, out int curIndex)
        {
            // As an out parameter, curIndex is always assigned when the call returns normally,
            // whatever the result.
            return prefsManager.IsReceivePuzzle(eventStartDate, eventEndDate, out curIndex);
        }

        /// <summary>
        /// 领取Puzzle
        /// </summary>
        public int ReceivePuzzle(DateTime eventStartDate, DateTime eventEndDate)
        {
            return prefsManager.ReceivePuzzle(eventStartDate, eventEndDate);
        }
        #endregion

        #region FreeTextureItem
        /// <summary>
        /// 判断当前日期是否已经领取 
        /// </summary>
        public bool IsReceiveCurrentDateFreeTextureItem(DateTime date)
        {
            return prefsManager.IsReceiveCurrentDateFreeTextureItem(date);
        }

        //领取当前日期的TextureItem
        public void ReceiveCurrentDateFreeTextureItem(DateTime date)
        {
            prefsManager.ReceiveCurrentDateFreeTextureItem(date);
        }
        #endregion

        //判断textureItem是否已经玩过 或已看过 false表示一次都没有玩过或看过
        public bool IsTextureItemFirstDone(string textureInfoName)
        {
            return prefsManager.IsTextureItemFirstDone(textureInfoName);
        }

        //设置textureItem被玩过 或已看过
        public void SetTextureItemFirstDone(string textureInfoName)
        {
            prefsManager.SetTextureItemFirstDone(textureInfoName);
        }

        //Album显示New！
        public bool IsAlbumShowNewIcon(string albumName)
        {
            return prefsManager.IsAlbumShowNewIcon(albumName);
        }

        #endregion

        #region LocalizationManager

        public string GetLocalizationContent(string primaryKey)
        {
            return localizationManager.GetLocalizationContent(primaryKey);
        }

        #endregion

        #region MessageManager

        public void AddListener(MethodName methodName, MessageDelegate messageDelegate)
        {
            messageManager.AddListener(methodName, messageDelegate);
        }

        public void RemoveListener(MethodName methodName, MessageDelegate messageDelegate)
        {
            messageManager.RemoveListener(methodName, messageDelegate);
        }

        /// <summary>
        /// The params array lets callers pass any number of arguments, including none, as the
        /// reward methods below do.
        /// </summary>
        public void SendEvent(MethodName methodName, params object[] objs)
        {
            messageManager.SendEvent(methodName, objs);
        }

        #endregion

        #region Method

        //已解锁的TextureItem
        private static readonly string s_unlockedImages = "unlocked_images";
        /// <summary>
        /// Each item is written followed by this separator and split on it when read, so items must
        /// not contain a newline.
        /// </summary>
        private static readonly string s_listSeparator = "\n";
        /// <summary>
        /// Session-only list: created on first access, shared as a static, and never written to
        /// PlayerPrefs in this class, unlike UnlockedImages.
        /// </summary>
        private static List<string> _tempUnlockedImages = null;

        public static List<string> TempUnlockedImages
        {
            get
            {
                if (null == _tempUnlockedImages)
                {
                    _tempUnlockedImages = new List<string>();
                }
                return _tempUnlockedImages;
            }
        }


        /// <summary>
        /// Reads and writes PlayerPrefs on every access. The getter builds a new list each time, so
        /// changes to the returned list persist only once it is assigned back.
        /// </summary>
        public static List<string> UnlockedImages
        {
            get { return GetStringList(s_unlockedImages); }
            set { SetStringList(s_unlockedImages, value); }
        }


        /// <summary>
        /// A missing key yields PlayerPrefs' empty-string default and so an empty list.
        /// RemoveEmptyEntries drops the trailing empty piece, so "a\nb\n" reads back as a and b;
        /// empty items written earlier vanish the same way.
        /// </summary>
        public static List<string> GetStringList(string key)
        {
            string value = GetString(key);
            if (String.IsNullOrEmpty(value))
            {
                return new List<string>();
            }
            return value.Split(new string[] { s_listSeparator }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }


        public static void SetStringList(string key, List<string> list)
        {
            // A null list leaves the stored value as it was. An empty list stores an empty string,
            // which reads back as an empty list.
            if (null != list)
            {
                StringBuilder buffer = new StringBuilder();

                foreach (string item in list)
                {
                    // Every item, including the last, gets a trailing separator, which the reader
                    // tolerates.
                    buffer.Append(item).Append(s_listSeparator);
                }
                SetString(key, buffer.ToString());
            }
        }

        public static string GetString(string key) { return PlayerPrefs.GetString(key); }

        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

        /// <summary>
        /// 添加提示道具
        /// </summary>
        public void AddPromptProps()
        {
            // Three props are granted, and the props counter grows by the same three. Then the top
            // bar refreshes and the tips panel closes.
            UpdateNumberOfProps(3);
            SetAddPropsCount(GetAddPropsCount() + 3);
            SendEvent(MethodName.UpdateTapBarTopUI);
            SendEvent(MethodName.TipsPanelClose);
            UMEvent("video", "video_success ");
        }

        public void AddDiamonds()
        {
            // This goes through GlobalControl's own UpdateNumberOfDiamonds, so the diamond band is
            // logged before the video success event. It grants 20 diamonds but adds only one to
            // the diamonds counter, unlike AddPromptProps, which adds the granted amount.
            UpdateNumberOfDiamonds(20);
            SetAddDiamondsCount(GetAddDiamondsCount() + 1);
            SendEvent(MethodName.UpdateTapBarTopUI);
            SendEvent(MethodName.TipsPanelClose);
            UMEvent("video", "video_success ");
        }

        //完成奖励百分百奖励100钻石
        public void AddDiamondsWithGameCompleted()
        {
            UpdateNumberOfDiamonds(100);
            SendEvent(MethodName.UpdateTapBarTopUI);
            SendEvent(MethodName.TipsPanelClose);
            // Unlike the activity reward, this one also moves the game panel on to the completed
            // panel.
            SendEvent(MethodName.GamePanelJumpsToCompletedPanel);
            UMEvent("video", "video_success ");
        }

        //活动奖励领取奖励100钻石
        public void AddDiamondsWithActivityPuzzleCompleted()
        {
            UpdateNumberOfDiamonds(100);
            SendEvent(MethodName.UpdateTapBarTopUI);
            SendEvent(MethodName.TipsPanelClose);
            UMEvent("video", "video_success ");
        }

        //双倍签到
        public void DoubleSignIn()
        {
            // This only raises DoubleSignIn; any doubling is done by whatever listener handles
            // that event.
            SendEvent(MethodName.DoubleSignIn);
            UMEvent("video", "video_success ");
        }
        #endregion

        public void UnlockItem()
        {
            // SetUseUnlockTextureItem must have been called first; a null unlock item throws here.
            GetUseUnlockTextureItem().UnlockItem();
            UMEvent("video", "video_success ");
        }

        public void FakeUnlock()
        {
            // Uses the same target as UnlockItem but logs no analytics event.
            GetUseUnlockTextureItem().FakeUnlock();
        }

        public void CompletedPanelNextPuzzle()
        {
            // Unlocks the item, closes the completed panel through an event, then starts the same
            // item. The cast needs a TextureItem: as returns null for any other BaseItem, and
            // PlayGame would then throw.
            GetUseUnlockTextureItem().UnlockItem();
            SendEvent(MethodName.CompletedPanelGoBack);
            (GetUseUnlockTextureItem() as TextureItem).PlayGame();
            UMEvent("video", "video_success ");
        }

        public void RewardVideoFailsToLoad(string eventStr)
        {
            // eventStr must name an enum member exactly, as produced by ToString in
            // AdsManager.ShowRewardVideo. An unknown name makes Enum.Parse throw before any tip is
            // shown or the failure is logged.
            ShowRewardVideoEventsName eventsName = (ShowRewardVideoEventsName)Enum.Parse(typeof(ShowRewardVideoEventsName), eventStr);
            switch (eventsName)
            {
                case ShowRewardVideoEventsName.AddDiamonds:
                case ShowRewardVideoEventsName.AddPromptProps:
                case ShowRewardVideoEventsName.AddDiamondsWithGameCompleted:
                case ShowRewardVideoEventsName.AddDiamondsWithActivityPuzzleCompleted:
                    GetTipsPanel().ShowRewardVideoFailsToLoad_Normal(false);
                    break;
                // Sign-in failures pass true to the normal tip, while the four currency rewards
                // above pass false.
                case ShowRewardVideoEventsName.DoubleSignIn:
                    GetTipsPanel().ShowRewardVideoFailsToLoad_Normal(true);
                    break;
                case ShowRewardVideoEventsName.UnLockTextureItem:
                case ShowRewardVideoEventsName.CompletedPanelNextPuzzle:
                    // Both unlock-related failures share this tip, which receives the event
                    // itself.
                    GetTipsPanel().ShowRewardVideoFailsToLoad_UnlockTextureItem(eventsName);
                    break;
            }

            // Logged for every parsed event, including names that no case handles.
            UMEvent("video", "video_fail");
        }
    }
}
