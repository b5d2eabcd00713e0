/*
 * Checks that advert and analytics calls from GlobalControl reach the Android activity, seen as
 * the lines the AndroidJavaObject stub logs. It also checks that the server file huaweiADS.txt
 * switches adverts off or on, that the music switch is kept in PlayerPrefs and sets the volume,
 * and that pooled objects come back by prefab path. Each test sets the identifier, server files or
 * resources before calling Load, then drops one TakeLog result so the assertion sees only the
 * calls under test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace DigitalColoring.Tests
{
    public class AndroidTests : SceneTest
    {
        [Fact]
        public void AdvertsReachTheActivityForMiIdentifier()
        {
            // With this identifier all three advert calls are expected to reach the activity, one
            // logged line each, in call order.
            Application.identifier = "com.digitalcoloring.mi";
            GlobalControl globalControl = Load();
            TakeLog();
            globalControl.AddBannerAds();
            globalControl.ShowInt();
            globalControl.ShowRewardVideo(ShowRewardVideoEventsName.AddDiamonds);
            // Removing "\r" lets the comparison hold where Console.WriteLine ends lines with
            // "\r\n".
            Assert.Equal("AddBannerAds()\nShowInt()\nShowRewardVideo(AddDiamonds)\n", TakeLog().Replace("\r", ""));
        }

        [Fact]
        public void HuaweiFlagTurnsAdvertsOffOrOn()
        {
            Application.identifier = "com.digitalcoloring.huawei";
            // With the flag "0" the reward video never reaches the activity: the tips panel shows
            // instead and the only logged line is the video_fail analytics event, and IsFirstDay
            // is true.
            Server("huaweiADS.txt", "0");
            GlobalControl globalControl = Load();
            Assert.True(globalControl.IsFirstDay());
            TakeLog();
            globalControl.ShowRewardVideo(ShowRewardVideoEventsName.AddDiamonds);
            AdsManager.Videoplaque();
            Assert.True(Panel("tipsPanel").activeSelf);
            Assert.Equal("UMEvent(video, video_fail)", TakeLog().Trim());

            // With "1" the same calls pass to the activity as ShowRewardVideo and ShowVideoplaque,
            // and IsFirstDay turns false.
            Server("huaweiADS.txt", "1");
            globalControl = Load();
            Assert.False(globalControl.IsFirstDay());
            TakeLog();
            globalControl.ShowRewardVideo(ShowRewardVideoEventsName.AddDiamonds);
            AdsManager.Videoplaque();
            Assert.Equal("ShowRewardVideo(AddDiamonds)\nShowVideoplaque()\n", TakeLog().Replace("\r", ""));

            // With null content the test expects neither the banner nor the Videoplaque call to
            // log anything.
            Server("huaweiADS.txt", null);
            globalControl = Load();
            TakeLog();
            globalControl.AddBannerAds();
            AdsManager.Videoplaque();
            Assert.Equal("", TakeLog());
        }

        [Fact]
        public void AnalyticsEventsReachTheActivity()
        {
            GlobalControl globalControl = Load();
            TakeLog();
            globalControl.UMEvent("open");
            globalControl.UMEvent("level", "3");
            // UMManger serialises the pairs with JsonConvert, so the activity gets
            // {"album":"Animals"} as one string argument.
            globalControl.UMEvent("color", new Dictionary<string, string> { { "album", "Animals" } });
            Assert.Equal("UMEvent(open)\nUMEvent(level, 3)\nUMEvent(color, {\"album\":\"Animals\"})\n", TakeLog().Replace("\r", ""));
        }

        [Fact]
        public void MusicSwitchIsSavedAndSilencesPlay()
        {
            Resource("bgm.mp3");
            GlobalControl globalControl = Load();
            Assert.True(globalControl.GetIsAudioOn());
            // Switching from on stores 0 under IsAudioOn; the stub's PlayerPrefs keeps values in a
            // static dictionary, so the next Load reads the switch as off.
            globalControl.SetAudioSwitch();
            Assert.Equal(0, PlayerPrefs.GetInt("IsAudioOn"));

            globalControl = Load();
            Assert.False(globalControl.GetIsAudioOn());
            globalControl.PlayBackgroundSound("bgm");
            AudioSource audioSource = GameObject.Find("AudioSourceGameObject").GetComponent<AudioSource>();
            Assert.Equal("bgm", audioSource.clip.name);
            Assert.True(audioSource.loop);
            // The clip still loops and plays while off; it is silenced only by a volume of 0.
            Assert.True(audioSource.isPlaying);
            Assert.Equal(0, audioSource.volume);

            globalControl.SetAudioSwitch();
            Assert.Equal(1, PlayerPrefs.GetInt("IsAudioOn"));
            // Switching back sets the volume of the same AudioSource to 1 and stores 1.
            Assert.Equal(1, audioSource.volume);
        }

        [Fact]
        public void PoolReusesObjectsByName()
        {
            Resource("Prefabs/Cell.prefab");
            Resource("Prefabs/Row.prefab");
            GlobalControl globalControl = Load();
            Transform parent = GameObject.Find("GamePanelCanvas").transform;
            GameObject cell = globalControl.Spawn("Prefabs/Cell", parent);
            Assert.True(cell.activeSelf);
            Assert.Same(parent, cell.transform.parent);
            globalControl.UnSpawn(cell);
            Assert.False(cell.activeSelf);
            // After UnSpawn the next Spawn of the same path hands back the same object rather than
            // a new one.
            Assert.Same(cell, globalControl.Spawn("Prefabs/Cell"));

            GameObject row = globalControl.Spawn("Prefabs/Row");
            // With a path only that path's objects are deactivated; with no argument every pooled
            // object is.
            globalControl.UnSpawnAll("Prefabs/Cell");
            Assert.False(cell.activeSelf);
            Assert.True(row.activeSelf);
            globalControl.UnSpawnAll();
            Assert.False(row.activeSelf);
        }
    }
}
