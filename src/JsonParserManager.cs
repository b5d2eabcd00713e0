/*
 * Turns JSON text into catalogue and save objects with Newtonsoft.Json. The album document fills
 * GlobalControl's album and banner dictionaries, and later documents add items to a given album or
 * set the picture list of a theme or puzzle. Picture data can also be parsed on a worker thread,
 * with the result handed back through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DigitalColoring
{
    /// <summary>
    /// Reads the server's catalogue and the saved objects from JSON, whose keys are the items'
    /// field names.
    /// </summary>
    public class JsonParserManager : BaseManager
    {
        public JsonParserManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        /// <summary>
        /// Reads {"albums":[...],"banners":[...]} into the album and banner dictionaries, keyed by
        /// name.
        /// </summary>
        public void ParseAlbumData(string json)
        {
            JObject albumData = JObject.Parse(json);
            // Both "albums" and "banners" must be present. A repeated name keeps the last entry,
            // and entries already in the dictionaries are replaced, not cleared.
            foreach (Album album in albumData["albums"].ToObject<List<Album>>())
            {
                globalControl.GetAlbumDict()[album.name] = album;
            }
            foreach (BannerItem bannerItem in albumData["banners"].ToObject<List<BannerItem>>())
            {
                globalControl.GetBannerItemDict()[bannerItem.name] = bannerItem;
            }
        }

        public void ParseImagesData(string json, Album album)
        {
            // Appends, so parsing the same list twice doubles it: an album holding 3 items plus a
            // list of 2 ends with 5.
            album.items.AddRange(JsonConvert.DeserializeObject<List<TextureItem>>(json));
        }

        public void ParseThemesData(string json, Album album)
        {
            album.items.AddRange(JsonConvert.DeserializeObject<List<ThemeItem>>(json));
        }

        public void ParseThemesImagesData(string json, ThemeItem themeItem)
        {
            // Replaces the theme's list rather than appending to it, unlike the album parsers.
            themeItem.textureItems = JsonConvert.DeserializeObject<List<TextureItem>>(json);
        }

        public void ParsePuzzlesData(string json, Album album)
        {
            album.items.AddRange(JsonConvert.DeserializeObject<List<PuzzleItem>>(json));
        }

        public void ParsePuzzlesImagesData(string json, PuzzleItem puzzleItem)
        {
            puzzleItem.textureItems = JsonConvert.DeserializeObject<List<TextureItem>>(json);
        }

        public void ParseFeaturedImagesData(string json, Album album)
        {
            ParseImagesData(json, album);
        }

        public TextureInfo ParseTextureInfo(string json)
        {
            return JsonConvert.DeserializeObject<TextureInfo>(json);
        }

        /// <summary>
        /// Parses on a worker thread; a coroutine waits for it and calls back on the main thread.
        /// </summary>
        public void ParseTextureInfoAsyn(string json, Action<TextureInfo> callBack)
        {
            // Only the parse runs on the worker thread; the callback does not run there.
            Task<TextureInfo> task = Task.Run(() => ParseTextureInfo(json));
            globalControl.StartCoroutine(WaitForTextureInfo(task, callBack));
        }

        private IEnumerator WaitForTextureInfo(Task<TextureInfo> task, Action<TextureInfo> callBack)
        {
            // Checks once per frame; yield return null resumes on the next frame, on the main
            // thread.
            while (!task.IsCompleted)
            {
                yield return null;
            }
            // If the parse threw, Result throws an AggregateException here and the callback is not
            // called.
            callBack(task.Result);
        }

        public HistoricalObject ParseHistoricalObject(string json)
        {
            return JsonConvert.DeserializeObject<HistoricalObject>(json);
        }
    }
}
