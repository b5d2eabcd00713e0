/*
 * Stores progress counters, flags and dates in PlayerPrefs under fixed key names, some with a
 * picture, theme, album, day or event appended. Dates are written as invariant text to the second
 * and read back with the same format. A key never written reads as DateTime.MinValue, 0 or false,
 * which the daily checks treat as not today.
 */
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
        /// <summary>
        /// Shared by SetDate and GetDate; changing it makes dates saved earlier unreadable, since
        /// ParseExact throws on text in another format.
        /// </summary>
        private static readonly string s_dateFormat = "yyyy-MM-dd HH:mm:ss";

        private static readonly string s_applicationFirstLaunchDate = "ApplicationFirstLaunchDate";
        private static readonly string s_lastClearCacheDate = "LastClearCacheDate";
        /// <summary>
        /// Keys ending in an underscore are prefixes: the picture, theme, album or day is appended,
        /// as TextureItemFirstDone_ plus the picture name.
        /// </summary>
        private static readonly string s_textureItemFirstDone = "TextureItemFirstDone_";
        private static readonly string s_numberOfProps = "NumberOfProps";
        private static readonly string s_addPropsCount = "AddPropsCount";
        private static readonly string s_numberOfDiamonds = "NumberOfDiamonds";
        private static readonly string s_addDiamondsCount = "AddDiamondsCount";
        private static readonly string s_signInDays = "SignInDays";
        private static readonly string s_signInDate = "SignInDate";
        private static readonly string s_themePurchased = "ThemePurchased_";
        private static readonly string s_activityPuzzleFirstDone = "ActivityPuzzleFirstDone";
        private static readonly string s_receivePuzzleCount = "ReceivePuzzleCount";
        private static readonly string s_receivePuzzleDate = "ReceivePuzzleDate";
        private static readonly string s_albumNewIcon = "AlbumNewIcon_";
        private static readonly string s_freeTextureItem = "FreeTextureItem_";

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

        private static string GetDay(DateTime date)
        {
            // Day-only text for per-day and per-event keys, so two times on the same date give the
            // same key.
            return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        private int AddToInt(string key, int value)
        {
            // GetInt reads a missing key as 0, so the first add starts from zero: +5 then -2
            // stores 3. The sum is stored as is, with no clamp.
            PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + value);
            return PlayerPrefs.GetInt(key);
        }

        private bool IsToday(string key)
        {
            // Compares calendar days only; a key never saved gives MinValue, so the answer is
            // false.
            return GetDate(key).Date == DateTime.Today;
        }

        /// <summary>
        /// Saved on the first call and returned ever after.
        /// </summary>
        public DateTime GetApplicationFirstLaunchDate()
        {
            if (!PlayerPrefs.HasKey(s_applicationFirstLaunchDate))
            {
                // Stored only once, so later calls return the first launch time, cut to whole
                // seconds by the format.
                SetDate(s_applicationFirstLaunchDate, DateTime.Now);
            }
            return GetDate(s_applicationFirstLaunchDate);
        }

        public DateTime GetLastClearCacheDate()
        {
            return GetDate(s_lastClearCacheDate);
        }

        public void SetLastClearCacheDate(DateTime dateTime)
        {
            SetDate(s_lastClearCacheDate, dateTime);
        }

        public DateTime GetTextureItemDate(string textureInfoName)
        {
            return GetDate(s_textureItemFirstDone + textureInfoName);
        }

        public bool IsTextureItemFirstDone(string textureInfoName)
        {
            // The key's presence is the flag, and its value is the date GetTextureItemDate reads.
            return PlayerPrefs.HasKey(s_textureItemFirstDone + textureInfoName);
        }

        public void SetTextureItemFirstDone(string textureInfoName)
        {
            SetDate(s_textureItemFirstDone + textureInfoName, DateTime.Now);
        }

        public int GetNumberOfProps()
        {
            return PlayerPrefs.GetInt(s_numberOfProps);
        }

        /// <summary>
        /// Adds value, negative to spend, and returns the new total.
        /// </summary>
        public int UpdateNumberOfProps(int value)
        {
            return AddToInt(s_numberOfProps, value);
        }

        public int GetAddPropsCount()
        {
            return PlayerPrefs.GetInt(s_addPropsCount);
        }

        public void SetAddPropsCount(int count)
        {
            PlayerPrefs.SetInt(s_addPropsCount, count);
        }

        public int GetNumberOfDiamonds()
        {
            return PlayerPrefs.GetInt(s_numberOfDiamonds);
        }

        /// <summary>
        /// Adds value, negative to spend, and returns the new total.
        /// </summary>
        public int UpdateNumberOfDiamonds(int value)
        {
            return AddToInt(s_numberOfDiamonds, value);
        }

        public int GetAddDiamondsCount()
        {
            return PlayerPrefs.GetInt(s_addDiamondsCount);
        }

        public void SetAddDiamondsCount(int count)
        {
            PlayerPrefs.SetInt(s_addDiamondsCount, count);
        }

        /// <summary>
        /// lastDay is the run of days in a row at the last sign-in; true when that was today.
        /// </summary>
        public bool IsSignIn(out int lastDay)
        {
            lastDay = PlayerPrefs.GetInt(s_signInDays);
            return IsToday(s_signInDate);
        }

        /// <summary>
        /// Today again keeps the run, yesterday adds one, anything older starts again at 1.
        /// </summary>
        public int SignIn()
        {
            int days = PlayerPrefs.GetInt(s_signInDays);
            // Both sides are midnights, so TotalDays is whole: with a stored run of 4, a sign-in
            // yesterday gives 1 and a run of 5, today gives 0 and keeps 4, three days ago gives 3
            // and resets to 1. A date never saved is MinValue, so the first sign-in gives 1; a
            // date after today gives a negative number and also resets.
            double daysSince = (DateTime.Today - GetDate(s_signInDate).Date).TotalDays;
            if (daysSince == 1)
            {
                days++;
            }
            else if (daysSince != 0)
            {
                days = 1;
            }
            PlayerPrefs.SetInt(s_signInDays, days);
            SetDate(s_signInDate, DateTime.Now);
            return days;
        }

        public bool GetThemePurchased(string themeName)
        {
            // A missing key reads as 0, so a theme never bought is false.
            return PlayerPrefs.GetInt(s_themePurchased + themeName) == 1;
        }

        public void SetThemePurchased(string themeName)
        {
            PlayerPrefs.SetInt(s_themePurchased + themeName, 1);
        }

        private string GetActivityKey(string name, DateTime eventStartDate, DateTime eventEndDate)
        {
            // The prefix, then the start and end days as yyyyMMdd, so an event with other dates
            // has its own flag, count and date, all starting from zero.
            return $"{name}_{GetDay(eventStartDate)}_{GetDay(eventEndDate)}";
        }

        public bool IsActivityPuzzleFirstDone(DateTime eventStartDate, DateTime eventEndDate)
        {
            return PlayerPrefs.GetInt(GetActivityKey(s_activityPuzzleFirstDone, eventStartDate, eventEndDate)) == 1;
        }

        public void SetActivityPuzzleFirstDone(DateTime eventStartDate, DateTime eventEndDate)
        {
            PlayerPrefs.SetInt(GetActivityKey(s_activityPuzzleFirstDone, eventStartDate, eventEndDate), 1);
        }

        /// <summary>
        /// curIndex is the number of pieces received in the event; true when one was received
        /// today.
        /// </summary>
        public bool IsReceivePuzzle(DateTime eventStartDate, DateTime eventEndDate, out int curIndex)
        {
            curIndex = PlayerPrefs.GetInt(GetActivityKey(s_receivePuzzleCount, eventStartDate, eventEndDate));
            return IsToday(GetActivityKey(s_receivePuzzleDate, eventStartDate, eventEndDate));
        }

        /// <summary>
        /// Receives one piece today and returns the new count.
        /// </summary>
        public int ReceivePuzzle(DateTime eventStartDate, DateTime eventEndDate)
        {
            // The getter is used only for the count; its today result is ignored, so every call
            // adds one, even twice in a day.
            IsReceivePuzzle(eventStartDate, eventEndDate, out int curIndex);
            PlayerPrefs.SetInt(GetActivityKey(s_receivePuzzleCount, eventStartDate, eventEndDate), curIndex + 1);
            SetDate(GetActivityKey(s_receivePuzzleDate, eventStartDate, eventEndDate), DateTime.Now);
            return curIndex + 1;
        }

        public bool IsReceiveCurrentDateFreeTextureItem(DateTime date)
        {
            // One flag per calendar day of date; the time of day does not change the key.
            return PlayerPrefs.GetInt(s_freeTextureItem + GetDay(date)) == 1;
        }

        public void ReceiveCurrentDateFreeTextureItem(DateTime date)
        {
            PlayerPrefs.SetInt(s_freeTextureItem + GetDay(date), 1);
        }

        /// <summary>
        /// The first ask saves today for the album; the icon shows while today is that day.
        /// </summary>
        public bool IsAlbumShowNewIcon(string albumName)
        {
            if (!PlayerPrefs.HasKey(s_albumNewIcon + albumName))
            {
                // Stores the time of the first ask, so the album counts as new for the rest of
                // that day and not after.
                SetDate(s_albumNewIcon + albumName, DateTime.Now);
            }
            return IsToday(s_albumNewIcon + albumName);
        }
    }
}
