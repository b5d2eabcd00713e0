/*
 * Stores and reads a player's saved work on disk: for each picture name, a JSON text file and a
 * PNG image sit side by side in one folder under the app's persistent data path. Saving writes
 * straight to disk. Loading runs in coroutines started on the shared GlobalControl and hands each
 * result to a callback, with null standing for a file that is not there. Every path is built
 * through GetPath, which also creates the folder, so reads, listings and deletes never meet a
 * missing directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// Keeps a player's work under Historical/, outside the cache, so clearing the cache keeps it:
    /// name.json for the history object and name.png for the colouring.
    /// </summary>
    public class HistoricalManager : BaseManager
    {
        public HistoricalManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        /// <summary>
        /// Called for every path, so the folder is made on demand; Directory.CreateDirectory does
        /// nothing when the folder already exists.
        /// </summary>
        private string GetDirPath()
        {
            string dir_path = $"{Application.persistentDataPath}/Historical/";
            Directory.CreateDirectory(dir_path);
            return dir_path;
        }

        /// <summary>
        /// Name and extension are joined with no separator, so the extension must carry its own
        /// dot: "cat" with ".png" gives Historical/cat.png.
        /// </summary>
        private string GetPath(string textureInfoName, string extension)
        {
            return $"{GetDirPath()}{textureInfoName}{extension}";
        }

        /// <summary>
        /// Overwrites any earlier save of the same name, and the text is written as given, with no
        /// check that it parses.
        /// </summary>
        public void SaveHistoricalObject(string textureInfoName, string json)
        {
            File.WriteAllText(GetPath(textureInfoName, ".json"), json);
        }

        public void LoadHistoricalObject(string textureInfoName, Action<string> callBack)
        {
            globalControl.StartCoroutine(LoadHistoricalObjectIEnumerator(textureInfoName, callBack));
        }

        /// <summary>
        /// Gives the saved json, or null when there is none.
        /// </summary>
        public IEnumerator LoadHistoricalObjectIEnumerator(string textureInfoName, Action<string> callBack)
        {
            string path = GetPath(textureInfoName, ".json");
            // The callback runs before the first yield, so the result is already delivered once
            // the coroutine has been started.
            callBack(File.Exists(path) ? File.ReadAllText(path) : null);
            yield break;
        }

        /// <summary>
        /// Gives the json of each name that has one, keyed by name.
        /// </summary>
        public void LoadAlbumAllTextureItemHistoricalObject(string[] textureInfoNames, Action<Dictionary<string, string>> callBack)
        {
            globalControl.StartCoroutine(LoadAlbumAllTextureItemHistoricalObjectIEnumerator(textureInfoNames, callBack));
        }

        private IEnumerator LoadAlbumAllTextureItemHistoricalObjectIEnumerator(string[] textureInfoNames, Action<Dictionary<string, string>> callBack)
        {
            Dictionary<string, string> dict_Historical = new Dictionary<string, string>();
            foreach (string textureInfoName in textureInfoNames)
            {
                // Each name goes through the single-name loader, whose callback fills the
                // dictionary; names with no file are left out, so an empty array or no saves gives
                // an empty dictionary.
                yield return LoadHistoricalObjectIEnumerator(textureInfoName, json =>
                {
                    if (json != null)
                    {
                        dict_Historical[textureInfoName] = json;
                    }
                });
            }
            // Called once, after every name has been tried.
            callBack(dict_Historical);
        }

        public void SaveHistoricalColoring(string textureInfoName, Texture2D texture2D)
        {
            // Replaces any earlier colouring saved under the same name.
            File.WriteAllBytes(GetPath(textureInfoName, ".png"), texture2D.EncodeToPNG());
        }

        public void LoadHistoricalColoring(string textureInfoName, Action<Texture2D> callBack)
        {
            globalControl.StartCoroutine(LoadHistoricalColoringIEnumerator(textureInfoName, callBack));
        }

        /// <summary>
        /// Gives the saved colouring, or null when there is none.
        /// </summary>
        public IEnumerator LoadHistoricalColoringIEnumerator(string textureInfoName, Action<Texture2D> callBack)
        {
            string path = GetPath(textureInfoName, ".png");
            Texture2D texture2D = null;
            if (File.Exists(path))
            {
                // The 2x2 size is only a start; LoadImage resizes the texture to the stored image.
                texture2D = new Texture2D(2, 2);
                texture2D.LoadImage(File.ReadAllBytes(path));
            }
            callBack(texture2D);
            yield break;
        }

        /// <summary>
        /// Gives every saved history object.
        /// </summary>
        public void LoadAllHistorical(Action<List<HistoricalObject>> callBack)
        {
            globalControl.StartCoroutine(LoadAllHistoricalIEnumerator(callBack));
        }

        private IEnumerator LoadAllHistoricalIEnumerator(Action<List<HistoricalObject>> callBack)
        {
            List<HistoricalObject> historicalObjects = new List<HistoricalObject>();
            // Only .json files are listed, so a colouring with no matching json is not returned.
            foreach (string path in Directory.GetFiles(GetDirPath(), "*.json"))
            {
                historicalObjects.Add(globalControl.ParseHistoricalObject(File.ReadAllText(path)));
            }
            callBack(historicalObjects);
            yield break;
        }

        /// <summary>
        /// Removes both the history object and the colouring.
        /// </summary>
        public void DeleteHistoricalObject(string textureInfoName)
        {
            // File.Delete does not throw for a file that is not there, so this works when only one
            // of the two was saved.
            File.Delete(GetPath(textureInfoName, ".json"));
            File.Delete(GetPath(textureInfoName, ".png"));
        }

        public bool IsThereHistory(string textureInfoName)
        {
            // Only the json decides, so a png alone counts as no history.
            return File.Exists(GetPath(textureInfoName, ".json"));
        }
    }
}
