/*
 * Runs the scene load against the per-test server to check the cache-clearing step: a server date
 * later than the stored one deletes Cache, spares Historical and becomes the stored date.
 */
using System;
using System.IO;
using Xunit;

namespace DigitalColoring.Tests
{
    public class StartTests : SceneTest
    {
        [Fact]
        public void LaterServerDateClearsCacheAndEqualDateKeepsIt()
        {
            Server("ClearCacheDate.txt", "2026-03-05");
            string cache = Path.Combine(dataPath, "Cache");
            string history = Path.Combine(dataPath, "Historical");
            Directory.CreateDirectory(cache);
            Directory.CreateDirectory(history);

            GlobalControl globalControl = Load();
            Assert.False(Directory.Exists(cache));
            Assert.True(Directory.Exists(history));
            Assert.Equal(new DateTime(2026, 3, 5), globalControl.GetLastClearCacheDate());

            // On a second load with the same server date, Cache must survive, so an equal date
            // does not clear it again.
            Directory.CreateDirectory(cache);
            Load();
            Assert.True(Directory.Exists(cache));
        }

        [Fact]
        public void FailedFetchKeepsCacheAndDate()
        {
            // With no ClearCacheDate.txt on the server the fetch fails, and the log must show a
            // 404.
            string cache = Path.Combine(dataPath, "Cache");
            Directory.CreateDirectory(cache);

            GlobalControl globalControl = Load();
            Assert.True(Directory.Exists(cache));
            Assert.Equal(DateTime.MinValue, globalControl.GetLastClearCacheDate());
            Assert.Contains("404", TakeLog());
        }
    }
}
