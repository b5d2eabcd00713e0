using System;
using System.Globalization;
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// Keeps the player's progress in PlayerPrefs, one key per value, dates as invariant text.
    /// </summary>
    public class PlayerPrefsManager : BaseManager
    {
        private static readonly string s_dateFormat = "yyyy-MM-dd HH:mm:ss";

        public PlayerPrefsManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        /// <summary>
        /// DateTime.MinValue when the key was never saved.
        /// </summary>
        private DateTime GetDate(string key)
        {
            return PlayerPrefs.HasKey(key) ? DateTime.ParseExact(PlayerPrefs.GetString(key), s_dateFormat, CultureInfo.InvariantCulture) : DateTime.MinValue;
        }

        private void SetDate(string key, DateTime dateTime)
        {
            PlayerPrefs.SetString(key, dateTime.ToString(s_dateFormat, CultureInfo.InvariantCulture));
        }

        private bool IsToday(string key)
        {
            return GetDate(key).Date == DateTime.Today;
        }

        /// <summary>
        /// Saved on the first call and returned ever after.
        /// </summary>
        public DateTime GetApplicationFirstLaunchDate()
        {
            if (!PlayerPrefs.HasKey("ApplicationFirstLaunchDate"))
            {
                SetDate("ApplicationFirstLaunchDate", DateTime.Now);
            }
            return GetDate("ApplicationFirstLaunchDate");
        }

        public DateTime GetLastClearCacheDate()
        {
            return GetDate("LastClearCacheDate");
        }

        public void SetLastClearCacheDate(DateTime dateTime)
        {
            SetDate("LastClearCacheDate", dateTime);
        }

        public DateTime GetTextureItemDate(string textureInfoName)
        {
            return GetDate("TextureItemFirstDone_" + textureInfoName);
        }

        public bool IsTextureItemFirstDone(string textureInfoName)
        {
            return PlayerPrefs.HasKey("TextureItemFirstDone_" + textureInfoName);
        }

        public void SetTextureItemFirstDone(string textureInfoName)
        {
            SetDate("TextureItemFirstDone_" + textureInfoName, DateTime.Now);
        }

        public int GetNumberOfProps()
        {
            return PlayerPrefs.GetInt("NumberOfProps");
        }

        /// <summary>
        /// Adds value, negative to spend, and returns the new total.
        /// </summary>
        public int UpdateNumberOfProps(int value)
        {
            PlayerPrefs.SetInt("NumberOfProps", GetNumberOfProps() + value);
            return GetNumberOfProps();
        }

        public int GetAddPropsCount()
        {
            return PlayerPrefs.GetInt("AddPropsCount");
        }

        public void SetAddPropsCount(int count)
        {
            PlayerPrefs.SetInt("AddPropsCount", count);
        }

        public int GetNumberOfDiamonds()
        {
            return PlayerPrefs.GetInt("NumberOfDiamonds");
        }

        /// <summary>
        /// Adds value, negative to spend, and returns the new total.
        /// </summary>
        public int UpdateNumberOfDiamonds(int value)
        {
            PlayerPrefs.SetInt("NumberOfDiamonds", GetNumberOfDiamonds() + value);
            return GetNumberOfDiamonds();
        }

        public int GetAddDiamondsCount()
        {
            return PlayerPrefs.GetInt("AddDiamondsCount");
        }

        public void SetAddDiamondsCount(int count)
        {
            PlayerPrefs.SetInt("AddDiamondsCount", count);
        }

        /// <summary>
        /// lastDay is the run of days in a row at the last sign-in; true when that was today.
        /// </summary>
        public bool IsSignIn(out int lastDay)
        {
            lastDay = PlayerPrefs.GetInt("SignInDays");
            return IsToday("SignInDate");
        }

        /// <summary>
        /// Today again keeps the run, yesterday adds one, anything older starts again at 1.
        /// </summary>
        public int SignIn()
        {
            int days = PlayerPrefs.GetInt("SignInDays");
            double daysSince = (DateTime.Today - GetDate("SignInDate").Date).TotalDays;
            if (daysSince == 1)
            {
                days++;
            }
            else if (daysSince != 0)
            {
                days = 1;
            }
            PlayerPrefs.SetInt("SignInDays", days);
            SetDate("SignInDate", DateTime.Now);
            return days;
        }

        public bool GetThemePurchased(string themeName)
        {
            return PlayerPrefs.GetInt("ThemePurchased_" + themeName) == 1;
        }

        public void SetThemePurchased(string themeName)
        {
            PlayerPrefs.SetInt("ThemePurchased_" + themeName, 1);
        }

        private string GetActivityKey(string name, DateTime eventStartDate, DateTime eventEndDate)
        {
            return $"{name}_{eventStartDate:yyyyMMdd}_{eventEndDate:yyyyMMdd}";
        }

        public bool IsActivityPuzzleFirstDone(DateTime eventStartDate, DateTime eventEndDate)
        {
            return PlayerPrefs.GetInt(GetActivityKey("ActivityPuzzleFirstDone", eventStartDate, eventEndDate)) == 1;
        }

        public void SetActivityPuzzleFirstDone(DateTime eventStartDate, DateTime eventEndDate)
        {
            PlayerPrefs.SetInt(GetActivityKey("ActivityPuzzleFirstDone", eventStartDate, eventEndDate), 1);
        }

        /// <summary>
        /// curIndex is the number of pieces received in the event; true when one was received
        /// today.
        /// </summary>
        public bool IsReceivePuzzle(DateTime eventStartDate, DateTime eventEndDate, out int curIndex)
        {
            curIndex = PlayerPrefs.GetInt(GetActivityKey("ReceivePuzzleCount", eventStartDate, eventEndDate));
            return IsToday(GetActivityKey("ReceivePuzzleDate", eventStartDate, eventEndDate));
        }

        /// <summary>
        /// Receives one piece today and returns the new count.
        /// </summary>
        public int ReceivePuzzle(DateTime eventStartDate, DateTime eventEndDate)
        {
            IsReceivePuzzle(eventStartDate, eventEndDate, out int curIndex);
            PlayerPrefs.SetInt(GetActivityKey("ReceivePuzzleCount", eventStartDate, eventEndDate), curIndex + 1);
            SetDate(GetActivityKey("ReceivePuzzleDate", eventStartDate, eventEndDate), DateTime.Now);
            return curIndex + 1;
        }

        public bool IsReceiveCurrentDateFreeTextureItem(DateTime date)
        {
            return PlayerPrefs.GetInt($"FreeTextureItem_{date:yyyyMMdd}") == 1;
        }

        public void ReceiveCurrentDateFreeTextureItem(DateTime date)
        {
            PlayerPrefs.SetInt($"FreeTextureItem_{date:yyyyMMdd}", 1);
        }

        /// <summary>
        /// The first ask saves today for the album; the icon shows while today is that day.
        /// </summary>
        public bool IsAlbumShowNewIcon(string albumName)
        {
            if (!PlayerPrefs.HasKey("AlbumNewIcon_" + albumName))
            {
                SetDate("AlbumNewIcon_" + albumName, DateTime.Now);
            }
            return IsToday("AlbumNewIcon_" + albumName);
        }
    }
}
