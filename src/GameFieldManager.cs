/*
 * Holds shared session state for the game screens: the album and banner dictionaries, the item
 * being played, the item awaiting unlock, and two panels looked up once at construction.
 * GlobalControl creates it in Awake and forwards calls to it. The dictionaries are created on
 * first request and the same instances are returned afterwards, so callers fill them in place.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DigitalColoring
{
    public class GameFieldManager : BaseManager
    {
        private Dictionary<string, Album> dict_Album;//存储专辑数据

        private Dictionary<string, BannerItem> dict_BannerItem;//存储轮播数据

        /// <summary>
        /// Set by SetCurrentGameTextureItem and cleared only by GameFieldManagerClear.
        /// </summary>
        private BaseItem curGameTextureItem;

        /// <summary>
        /// Target of the reward unlocks in GlobalControl. It stays set until replaced, because
        /// GameFieldManagerClear does not reset it.
        /// </summary>
        private BaseItem useUnlockTextureItem;

        private LoadingPanel loadingPanel;

        private TipsPanel tipsPanel;

        public GameFieldManager(GlobalControl globalControl) : base(globalControl)
        {
            // Both lookups run in the constructor, so GamePanelCanvas with children named
            // loadingPanel and tipsPanel must already be in the scene when GlobalControl wakes. If
            // an object is missing, Find returns null and the constructor throws.
            loadingPanel = GameObject.Find("GamePanelCanvas").transform.Find("loadingPanel").GetComponent<LoadingPanel>();
            // The TipsPanel component may sit on tipsPanel itself or on any child; the first one
            // found is used.
            tipsPanel = GameObject.Find("GamePanelCanvas").transform.Find("tipsPanel").GetComponentInChildren<TipsPanel>();
        }

        public override void Awake()
        {

        }

        public override void Start()
        {

        }

        public override void Update()
        {
        }


        public Dictionary<string, Album> GetAlbumDict()
        {
            // Lazy creation means this never returns null.
            if (dict_Album == null)
            {
                dict_Album = new Dictionary<string, Album>();
            }
            return dict_Album;
        }

        public Dictionary<string, BannerItem> GetBannerItemDict()
        {
            if (dict_BannerItem == null)
            {
                dict_BannerItem = new Dictionary<string, BannerItem>();
            }
            return dict_BannerItem;
        }

        /// <summary>  
        /// 当前游戏的TextureItem  
        /// </summary>  
        public BaseItem GetCurrentGameTextureItem()
        {
            return curGameTextureItem;
        }

        /// <summary>  
        /// 设置当前游戏的TextureItem  
        /// </summary>  
        /// <param name="textureItem"></param>  
        public void SetCurrentGameTextureItem(BaseItem textureItem)
        {
            curGameTextureItem = textureItem;
        }

        /// <summary>  
        /// 清理 GameFieldManager 中的成员变量  
        /// </summary>  
        public void GameFieldManagerClear()
        {
            curGameTextureItem = null;
        }

        public BaseItem GetUseUnlockTextureItem()
        {
            return useUnlockTextureItem;
        }

        public void SetUseUnlockTextureItem(BaseItem textureItem)
        {
            useUnlockTextureItem = textureItem;
        }

        /// <summary>
        /// 获取LoadingPanel
        /// </summary>
        public LoadingPanel GetLoadingPanel()
        {
            return loadingPanel;
        }

        /// <summary>
        /// 获取TipsPanel
        /// </summary>
        public TipsPanel GetTipsPanel()
        {
            return tipsPanel;
        }
    }
}
