/*
 * Fetches text and images from a fixed server root with UnityWebRequest, optionally through a file
 * cache under the persistent data path. Every public loader either starts a coroutine on
 * GlobalControl or returns an enumerator for the caller to run, and all lead into Load, which
 * serves the cached copy when present, else downloads, stores and passes on the bytes. Multi-file
 * loaders fetch their parts one after another and call back once with all of them, a failed part
 * being null.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace DigitalColoring
{
    /// <summary>
    /// Loads the catalogue and the pictures from the server, keeping pictures in the local cache
    /// under Cache/, the folder that ClearCache deletes. A failed piece reaches the callback as
    /// null.
    /// </summary>
    public class ResourceLoaderManager : BaseManager
    {
        private static readonly string s_serverRoot = "https://cdn.coloring-app.example/V2/";

        public ResourceLoaderManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        public void LoadServerAlbumData(string path, Action<string, string> callBack)
        {
            globalControl.StartCoroutine(LoadServerAlbumDataIEnumerator(path, callBack));
        }

        /// <summary>
        /// Returns Load's enumerator unstarted, so nothing happens until the caller runs it; the
        /// null local path means this data is downloaded every time and never cached.
        /// </summary>
        public IEnumerator LoadServerAlbumDataIEnumerator(string path, Action<string, string> callBack)
        {
            return Load(null, path, data => callBack(path, GetText(data)));
        }

        public void LoadServerTextureItem(string path, Action<string, string> callBack)
        {
            globalControl.StartCoroutine(LoadServerTextureItemIEnumerator(path, callBack));
        }

        public IEnumerator LoadServerTextureItemIEnumerator(string path, Action<string, string> callBack)
        {
            return Load(null, path, data => callBack(path, GetText(data)));
        }

        public void LoadTextureInfo(string path_local, string path_Server, Action<string, string> callBack)
        {
            globalControl.StartCoroutine(LoadTextureInfoIEnumerator(path_local, path_Server, callBack));
        }

        private IEnumerator LoadTextureInfoIEnumerator(string path_local, string path_Server, Action<string, string> callBack)
        {
            return Load(path_local, path_Server, data => callBack(path_Server, GetText(data)));
        }

        public void LoadColorfulTextureInfo(string path_json, string path_colorful, Action<string, string, byte[]> callBack)
        {
            globalControl.StartCoroutine(LoadColorfulTextureInfoIEnumerator(path_json, path_colorful, callBack));
        }

        private IEnumerator LoadColorfulTextureInfoIEnumerator(string path_json, string path_colorful, Action<string, string, byte[]> callBack)
        {
            byte[] json = null;
            byte[] colorful = null;
            // The same path names both the cache file and the server file, so the cache mirrors
            // the server layout; the second part starts only after the first has finished.
            yield return Load(path_json, path_json, data => json = data);
            yield return Load(path_colorful, path_colorful, data => colorful = data);
            // Called even when a part failed, with that part null.
            callBack(path_json, GetText(json), colorful);
        }

        public void LoadPureVectorTextureInfo(string path_json, string path_svg, string path_recolor, Action<string, string, string, byte[]> callBack)
        {
            globalControl.StartCoroutine(LoadPureVectorTextureInfoIEnumerator(path_json, path_svg, path_recolor, callBack));
        }

        private IEnumerator LoadPureVectorTextureInfoIEnumerator(string path_json, string path_svg, string path_recolor, Action<string, string, string, byte[]> callBack)
        {
            byte[] json = null;
            byte[] svg = null;
            byte[] recolor = null;
            yield return Load(path_json, path_json, data => json = data);
            yield return Load(path_svg, path_svg, data => svg = data);
            yield return Load(path_recolor, path_recolor, data => recolor = data);
            callBack(path_json, GetText(json), GetText(svg), recolor);
        }

        public void LoadTexture2D(string path_local, string path_Server, Action<string, Texture2D> callBack)
        {
            globalControl.StartCoroutine(LoadTexture2DIEnumerator(path_local, path_Server, callBack));
        }

        public IEnumerator LoadTexture2DIEnumerator(string path_local, string path_Server, Action<string, Texture2D> callBack)
        {
            return Load(path_local, path_Server, data =>
            {
                Texture2D texture2D = null;
                if (data != null)
                {
                    texture2D = new Texture2D(2, 2);
                    texture2D.LoadImage(data);
                }
                // A failed download gives a null texture; the server path goes back with it as the
                // key of the request.
                callBack(path_Server, texture2D);
            });
        }

        /// <summary>
        /// Reads Cache/path_local when it is there, else fetches path_Server and writes it to
        /// Cache/path_local; a null path_local skips the cache.
        /// </summary>
        private IEnumerator Load(string path_local, string path_Server, Action<byte[]> callBack)
        {
            // Built even for a null path_local, but only used after the null checks below.
            string cache_path = $"{Application.persistentDataPath}/Cache/{path_local}";
            // A cache hit calls back with no network request and ends the coroutine.
            if (path_local != null && File.Exists(cache_path))
            {
                callBack(File.ReadAllBytes(cache_path));
                yield break;
            }

            using UnityWebRequest www = UnityWebRequest.Get($"{s_serverRoot}{path_Server}");
            // The using declaration above disposes the request when the coroutine ends, on every
            // path out.
            yield return www.SendWebRequest();

            // On an HTTP or network error nothing is written to the cache, so a later call asks
            // the server again.
            if (www.isHttpError || www.isNetworkError)
            {
                Debug.LogError(www.error);
                callBack(null);
                yield break;
            }

            if (path_local != null)
            {
                // Creates any folders in path_local, such as a/b for a/b/c.png, before writing.
                Directory.CreateDirectory(Path.GetDirectoryName(cache_path));
                File.WriteAllBytes(cache_path, www.downloadHandler.data);
            }
            callBack(www.downloadHandler.data);
        }

        private static string GetText(byte[] data)
        {
            // Keeps null for a failed load, so callers see null text rather than an empty string.
            return data == null ? null : Encoding.UTF8.GetString(data);
        }
    }
}
