/*
 * Checks progress kept by GlobalControl: rewards the Android side sends as messages to the
 * GlobalControl object, diamond totals and the analytics band each total falls in, the daily
 * sign-in run, the puzzle-piece window, the album new icon and the first launch date. Dates sit in
 * PlayerPrefs as invariant "yyyy-MM-dd HH:mm:ss" strings, so SaveDaysAgo can stand for days
 * passing by backdating a key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

namespace DigitalColoring.Tests
{
    public class ProgressTests : SceneTest
    {
        [Fact]
        public void RewardsSentByAndroidChangeTheTotals()
        {
            GlobalControl globalControl = Load();
            // Messages go to this object by name; the stub's SendMessage passes "" as the one
            // argument.
            GameObject android = GameObject.Find("GlobalControl");
            List<MethodName> events = new List<MethodName>();
            globalControl.AddListener(MethodName.GamePanelJumpsToCompletedPanel, objs => events.Add(MethodName.GamePanelJumpsToCompletedPanel));
            globalControl.AddListener(MethodName.DoubleSignIn, objs => events.Add(MethodName.DoubleSignIn));

            // One AddPromptProps message gives 3 props and counts 3 in the added-props total.
            android.SendMessage("AddPromptProps", "");
            Assert.Equal(3, globalControl.GetNumberOfProps());
            Assert.Equal(3, globalControl.GetAddPropsCount());

            // From 0, AddDiamonds gives 20 and logs the first band, Diam_first.
            android.SendMessage("AddDiamonds", "");
            Assert.Equal(20, globalControl.GetNumberOfDiamonds());
            Assert.Equal(1, globalControl.GetAddDiamondsCount());
            Assert.Contains("UMEvent(Diamonds, Diam_first)", TakeLog());

            // The game-completed reward adds 100 more: 20 + 100 = 120.
            android.SendMessage("AddDiamondsWithGameCompleted", "");
            Assert.Equal(120, globalControl.GetNumberOfDiamonds());

            android.SendMessage("DoubleSignIn", "");
            // DoubleSignIn is expected to raise GamePanelJumpsToCompletedPanel and then
            // DoubleSignIn, in that order.
            Assert.Equal(new[] { MethodName.GamePanelJumpsToCompletedPanel, MethodName.DoubleSignIn }, events);
        }

        [Fact]
        public void DiamondTotalsFallInTheirBands()
        {
            GlobalControl globalControl = Load();
            TakeLog();
            // Totals run 300 (Diam_first), 700 (Diam_sec), 701 (Diam_thr), 1001 (Diam_fou), and
            // each update logs exactly one band line.
            foreach ((int value, string band) in new[] { (300, "Diam_first"), (400, "Diam_sec"), (1, "Diam_thr"), (300, "Diam_fou") })
            {
                globalControl.UpdateNumberOfDiamonds(value);
                Assert.Equal($"UMEvent(Diamonds, {band})", TakeLog().Trim());
            }
            Assert.Equal(1001, globalControl.GetNumberOfDiamonds());
        }

        private static void SaveDaysAgo(string key, int days)
        {
            PlayerPrefs.SetString(key, DateTime.Now.AddDays(-days).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void SignInRunKeepsGrowsAndRestarts()
        {
            GlobalControl globalControl = Load();
            Assert.False(globalControl.IsSignIn(out int lastDay));
            Assert.Equal(0, lastDay);

            // A second SignIn on the same day does not grow the run: both calls give 1.
            Assert.Equal(1, globalControl.SignIn());
            Assert.Equal(1, globalControl.SignIn());
            Assert.True(globalControl.IsSignIn(out lastDay));
            Assert.Equal(1, lastDay);

            // A last sign-in one day ago means not signed in today, and the run goes on to 2.
            SaveDaysAgo("SignInDate", 1);
            Assert.False(globalControl.IsSignIn(out _));
            Assert.Equal(2, globalControl.SignIn());

            // A two-day gap restarts the run at 1.
            SaveDaysAgo("SignInDate", 2);
            Assert.Equal(1, globalControl.SignIn());
        }

        [Fact]
        public void PuzzlePiecesNewIconAndFirstLaunch()
        {
            GlobalControl globalControl = Load();
            DateTime start = new DateTime(2026, 12, 1);
            DateTime end = new DateTime(2026, 12, 31);
            Assert.False(globalControl.IsReceivePuzzle(start, end, out int curIndex));
            Assert.Equal(0, curIndex);
            // Inside the window each ReceivePuzzle raises the index, to 1 then 2, even on the same
            // day, unlike SignIn.
            Assert.Equal(1, globalControl.ReceivePuzzle(start, end));
            Assert.True(globalControl.IsReceivePuzzle(start, end, out curIndex));
            Assert.Equal(1, curIndex);
            Assert.Equal(2, globalControl.ReceivePuzzle(start, end));
            // A window ending after today still begins on the same date, yet is expected not to
            // count as received.
            Assert.False(globalControl.IsReceivePuzzle(start, end.AddDays(1), out curIndex));

            // The icon shows on repeated calls on the same day; once the saved date is a day old
            // it no longer shows.
            Assert.True(globalControl.IsAlbumShowNewIcon("Animals"));
            Assert.True(globalControl.IsAlbumShowNewIcon("Animals"));
            SaveDaysAgo("AlbumNewIcon_Animals", 1);
            Assert.False(globalControl.IsAlbumShowNewIcon("Animals"));

            DateTime firstLaunch = globalControl.GetApplicationFirstLaunchDate();
            // The first call records the launch as now; backdating the key by 3 days then reads
            // back as that earlier date.
            Assert.True((DateTime.Now - firstLaunch).TotalMinutes < 1);
            SaveDaysAgo("ApplicationFirstLaunchDate", 3);
            Assert.Equal(DateTime.Today.AddDays(-3), globalControl.GetApplicationFirstLaunchDate().Date);
        }
    }
}
