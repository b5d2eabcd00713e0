/*
 * Drives GlobalControl after a scene load to check unlocking, reward-video failure handling, the
 * panel stack, event listeners and localized texts. Unlocks are read back through the static
 * UnlockedImages and TempUnlockedImages lists, panels through their active state under
 * GamePanelCanvas, and events through listeners registered on MethodName keys. Each test loads the
 * scene itself, and the base class gives it empty preferences and new folders first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace DigitalColoring.Tests
{
    public class UnlockTests : SceneTest
    {
        [Fact]
        public void UnlockSavesFakeUnlockLastsTheRunNextPuzzlePlays()
        {
            GlobalControl globalControl = Load();
            globalControl.SetUseUnlockTextureItem(new TextureItem { name = "rose" });
            // Unlocking rose twice must leave one entry, which the exact-array check below depends
            // on.
            globalControl.UnlockItem();
            globalControl.UnlockItem();
            Assert.Equal(new[] { "rose" }, GlobalControl.UnlockedImages);

            globalControl.SetUseUnlockTextureItem(new TextureItem { name = "tulip" });
            // FakeUnlock records the name only in TempUnlockedImages and not in the saved
            // UnlockedImages list.
            globalControl.FakeUnlock();
            Assert.Contains("tulip", GlobalControl.TempUnlockedImages);
            Assert.DoesNotContain("tulip", GlobalControl.UnlockedImages);

            TextureItem next = new TextureItem { name = "lily" };
            bool wentBack = false;
            globalControl.AddListener(MethodName.CompletedPanelGoBack, objs => wentBack = true);
            globalControl.SetUseUnlockTextureItem(next);
            // CompletedPanelNextPuzzle saves the unlock for the item set last, raises
            // CompletedPanelGoBack and opens GamePanel with that same object as the current game
            // item.
            globalControl.CompletedPanelNextPuzzle();
            Assert.Contains("lily", GlobalControl.UnlockedImages);
            Assert.True(wentBack);
            Assert.Same(next, globalControl.GetCurrentGameTextureItem());
            Assert.True(Panel("GamePanel").activeSelf);
        }

        [Fact]
        public void RewardVideoFailureShowsItsTextAndCloses()
        {
            GlobalControl globalControl = Load();
            GameObject tipsPanel = Panel("tipsPanel");
            Text text = tipsPanel.GetComponentInChildren<Text>();

            // The failure arrives by SendMessage on the GlobalControl object, and the AddDiamonds
            // case shows the general failure text.
            GameObject.Find("GlobalControl").SendMessage("RewardVideoFailsToLoad", "AddDiamonds");
            Assert.True(tipsPanel.activeSelf);
            Assert.Equal("The video failed to load. Please try again later.", text.text);
            globalControl.SendEvent(MethodName.TipsPanelClose);
            Assert.False(tipsPanel.activeSelf);

            // DoubleSignIn gets its own wording in the same tips panel.
            globalControl.RewardVideoFailsToLoad("DoubleSignIn");
            Assert.Equal("The video failed to load. Please try the double sign-in again later.", text.text);

            TextureItem item = new TextureItem { name = "daisy" };
            globalControl.SetUseUnlockTextureItem(item);
            // For UnLockTextureItem the failed video still grants a temporary unlock, and no
            // current game item is set by it.
            globalControl.RewardVideoFailsToLoad("UnLockTextureItem");
            Assert.Equal("The video failed to load. The picture is unlocked for you this time.", text.text);
            Assert.Contains("daisy", GlobalControl.TempUnlockedImages);
            Assert.Null(globalControl.GetCurrentGameTextureItem());

            // A failed video on CompletedPanelNextPuzzle still makes the pending item current but
            // saves no unlock for it.
            globalControl.RewardVideoFailsToLoad("CompletedPanelNextPuzzle");
            Assert.Same(item, globalControl.GetCurrentGameTextureItem());
            Assert.DoesNotContain("daisy", GlobalControl.UnlockedImages);
        }

        [Fact]
        public void PanelsPushAndPop()
        {
            GlobalControl globalControl = Load();
            globalControl.PushPanel(PanelType.GamePanel);
            Assert.True(Panel("GamePanel").activeSelf);
            globalControl.PopPanel();
            Assert.False(Panel("GamePanel").activeSelf);
            // The second PopPanel, with nothing pushed again, must return without throwing.
            globalControl.PopPanel();
        }

        [Fact]
        public void ListenerGetsObjectsUntilRemoved()
        {
            GlobalControl globalControl = Load();
            List<object[]> received = new List<object[]>();
            MessageDelegate listener = objs => received.Add(objs);
            globalControl.AddListener(MethodName.UpdateTapBarTopUI, listener);
            // The arguments reach the listener as one object array in the order they were sent.
            globalControl.SendEvent(MethodName.UpdateTapBarTopUI, 3, "props");
            Assert.Equal(new object[] { 3, "props" }, Assert.Single(received));

            // After removal the next send is not delivered, so the list keeps its single entry.
            globalControl.RemoveListener(MethodName.UpdateTapBarTopUI, listener);
            globalControl.SendEvent(MethodName.UpdateTapBarTopUI, 4);
            Assert.Single(received);
        }

        [Fact]
        public void TextsFollowTheSystemLanguage()
        {
            // The language is set before each Load, and the looked-up text follows it.
            Application.systemLanguage = SystemLanguage.ChineseSimplified;
            Assert.Equal("视频加载失败，请稍后再试。", Load().GetLocalizationContent("RewardVideoFailsToLoad"));
            Application.systemLanguage = SystemLanguage.English;
            GlobalControl globalControl = Load();
            Assert.Equal("The video failed to load. Please try again later.", globalControl.GetLocalizationContent("RewardVideoFailsToLoad"));
            // A key with no entry comes back unchanged.
            Assert.Equal("NoSuchKey", globalControl.GetLocalizationContent("NoSuchKey"));
        }
    }
}
