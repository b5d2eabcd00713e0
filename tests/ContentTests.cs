/*
 * Checks how GlobalControl parses catalogue JSON into albums, banners and the items under them,
 * and how it keeps game state in memory. It also saves, loads and deletes history, and loads
 * content first from the server and then from the cache under dataPath. The tests read callback
 * results right after each call, so they rely on the callbacks having run by then; the stub's
 * StartCoroutine and SendWebRequest both finish before they return.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace DigitalColoring.Tests
{
    public class ContentTests : SceneTest
    {
        [Fact]
        public void CatalogueAndTextureInfoAreParsed()
        {
            GlobalControl globalControl = Load();
            // Albums and banners are looked up by their name fields in the two dictionaries.
            globalControl.ParseAlbumData("{\"albums\":[{\"name\":\"Animals\"}],\"banners\":[{\"name\":\"Spring\"}]}");
            Album album = globalControl.GetAlbumDict()["Animals"];
            Assert.Equal("Spring", globalControl.GetBannerItemDict()["Spring"].name);

            globalControl.ParseImagesData("[{\"name\":\"cat\"}]", album);
            globalControl.ParseFeaturedImagesData("[{\"name\":\"dog\"}]", album);
            globalControl.ParseThemesData("[{\"name\":\"farm\"}]", album);
            globalControl.ParsePuzzlesData("[{\"name\":\"zoo\"}]", album);
            // All four parse calls append to album.items in call order: featured images become
            // TextureItems, themes ThemeItems and puzzles PuzzleItems.
            Assert.Equal(new[] { "cat", "dog", "farm", "zoo" }, album.items.Select(item => item.name));
            Assert.IsType<TextureItem>(album.items[1]);

            ThemeItem themeItem = Assert.IsType<ThemeItem>(album.items[2]);
            // Theme and puzzle images go into that item's own textureItems, not into the album.
            globalControl.ParseThemesImagesData("[{\"name\":\"cow\"}]", themeItem);
            Assert.Equal("cow", Assert.Single(themeItem.textureItems).name);
            PuzzleItem puzzleItem = Assert.IsType<PuzzleItem>(album.items[3]);
            globalControl.ParsePuzzlesImagesData("[{\"name\":\"lion\"}]", puzzleItem);
            Assert.Equal("lion", Assert.Single(puzzleItem.textureItems).name);

            Assert.Equal("cat", globalControl.ParseTextureInfo("{\"name\":\"cat\"}").name);
            TextureInfo textureInfo = null;
            // The callback has run before the call returns here, so textureInfo is already set.
            globalControl.ParseTextureInfoAsyn("{\"name\":\"dog\"}", info => textureInfo = info);
            Assert.Equal("dog", textureInfo.name);
            Assert.Equal("cat", globalControl.ParseHistoricalObject("{\"textureInfoName\":\"cat\"}").textureInfoName);
        }

        [Fact]
        public void GameStateIsKeptInMemory()
        {
            GlobalControl globalControl = Load();
            TextureItem item = new TextureItem { name = "cat" };
            globalControl.SetCurrentGameTextureItem(item);
            globalControl.SetUseUnlockTextureItem(item);
            // GameFieldManagerClear drops the current game item but keeps the unlock item.
            globalControl.GameFieldManagerClear();
            Assert.Null(globalControl.GetCurrentGameTextureItem());
            Assert.Same(item, globalControl.GetUseUnlockTextureItem());
            // GetTipsPanel and GetLoadingPanel are expected to give the components on the panels
            // that Panel finds by name.
            Assert.Same(Panel("tipsPanel").GetComponent<TipsPanel>(), globalControl.GetTipsPanel());
            Assert.Same(Panel("loadingPanel").GetComponent<LoadingPanel>(), globalControl.GetLoadingPanel());
        }

        [Fact]
        public void HistoryIsSavedLoadedAndDeleted()
        {
            GlobalControl globalControl = Load();
            // History is saved for two names, and a coloring for cat only.
            globalControl.SaveHistoricalObject("cat", "{\"textureInfoName\":\"cat\"}");
            globalControl.SaveHistoricalObject("dog", "{\"textureInfoName\":\"dog\"}");
            Texture2D coloring = new Texture2D(1, 1);
            coloring.LoadImage(new byte[] { 1, 2, 3 });
            globalControl.SaveHistoricalColoring("cat", coloring);

            string json = null;
            globalControl.LoadHistoricalObject("cat", text => json = text);
            Assert.Equal("{\"textureInfoName\":\"cat\"}", json);
            Texture2D loaded = null;
            globalControl.LoadHistoricalColoring("cat", texture2D => loaded = texture2D);
            // The bytes 1, 2, 3 come back unchanged because the stub Texture2D stores what
            // LoadImage gets and EncodeToPNG returns it.
            Assert.Equal(new byte[] { 1, 2, 3 }, loaded.EncodeToPNG());

            List<HistoricalObject> all = null;
            globalControl.LoadAllHistorical(historicalObjects => all = historicalObjects);
            // The names are sorted first, so the test does not depend on the order
            // LoadAllHistorical gives.
            Assert.Equal(new[] { "cat", "dog" }, all.Select(h => h.textureInfoName).OrderBy(name => name));
            Dictionary<string, string> found = null;
            // Only names with saved history become keys: cow has none, so the dictionary holds
            // only cat.
            globalControl.LoadAlbumAllTextureItemHistoricalObject(new[] { "cat", "cow" }, dict => found = dict);
            Assert.Equal(new[] { "cat" }, found.Keys);

            globalControl.DeleteHistoricalObject("cat");
            Assert.False(globalControl.IsThereHistory("cat"));
            Assert.True(globalControl.IsThereHistory("dog"));
            // json and loaded were non-null before these calls, so the null checks show that both
            // callbacks ran and got null for the deleted name.
            globalControl.LoadHistoricalObject("cat", text => json = text);
            globalControl.LoadHistoricalColoring("cat", texture2D => loaded = texture2D);
            Assert.Null(json);
            Assert.Null(loaded);
        }

        [Fact]
        public void LoadsComeFromServerThenCache()
        {
            GlobalControl globalControl = Load();
            // The first load fetches the server file and writes a copy under Cache at the local
            // path given first, here local/cat.json.
            Server("cat.json", "{\"name\":\"cat\"}");
            string json = null;
            globalControl.LoadTextureInfo("local/cat.json", "cat.json", (path, text) => json = text);
            Assert.Equal("{\"name\":\"cat\"}", json);
            Assert.True(File.Exists(Path.Combine(dataPath, "Cache", "local", "cat.json")));
            // With the server file gone the same content still arrives, now from that cached copy.
            Server("cat.json", null);
            json = null;
            globalControl.LoadTextureInfo("local/cat.json", "cat.json", (path, text) => json = text);
            Assert.Equal("{\"name\":\"cat\"}", json);

            Server("albums.json", "{\"albums\":[]}");
            globalControl.LoadServerAlbumData("albums.json", (path, text) => json = text);
            Assert.Equal("{\"albums\":[]}", json);

            // The stub Texture2D keeps the raw bytes, so the text "png" survives both as colorful
            // data and through LoadTexture2D.
            Server("rose.json", "{}");
            Server("rose.png", "png");
            Server("rose.svg", "<svg/>");
            byte[] colorful = null;
            globalControl.LoadColorfulTextureInfo("rose.json", "rose.png", (path, text, data) => { json = text; colorful = data; });
            Assert.Equal("{}", json);
            Assert.Equal("png", Encoding.UTF8.GetString(colorful));
            string svg = null;
            globalControl.LoadPureVectorTextureInfo("rose.json", "rose.svg", "rose.png", (path, text, vector, data) => svg = vector);
            Assert.Equal("<svg/>", svg);
            Texture2D texture = null;
            globalControl.LoadTexture2D("rose.png", "rose.png", (path, texture2D) => texture = texture2D);
            Assert.Equal("png", Encoding.UTF8.GetString(texture.EncodeToPNG()));

            // json and texture start non-null, so the null checks prove the callback ran and got
            // null for a file the server does not have.
            json = "";
            globalControl.LoadServerTextureItem("missing.json", (path, text) => json = text);
            Assert.Null(json);
            texture = new Texture2D(1, 1);
            globalControl.LoadTexture2D("missing.png", "missing.png", (path, texture2D) => texture = texture2D);
            Assert.Null(texture);
        }
    }
}
