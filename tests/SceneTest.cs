using System;
using System.IO;
using DigitalColoring;
using DigitalColoringExample;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static scene and preferences.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DigitalColoring.Tests
{
    /// <summary>
    /// Each test starts with empty preferences, a new data folder and its own server folder under
    /// CDN_ROOT, and loads the scene as the example does.
    /// </summary>
    public abstract class SceneTest
    {
        protected readonly string dataPath;

        private readonly string serverPath;

        private readonly StringWriter log = new StringWriter();

        protected SceneTest()
        {
            string root = Path.Combine(Path.GetTempPath(), "DigitalColoringTests", Guid.NewGuid().ToString());
            dataPath = Path.Combine(root, "data");
            serverPath = Path.Combine(root, "cdn", "V2");
            Directory.CreateDirectory(serverPath);
            Environment.SetEnvironmentVariable("CDN_ROOT", Path.Combine(root, "cdn"));
            Application.persistentDataPath = dataPath;
            Application.identifier = "";
            Application.systemLanguage = SystemLanguage.English;
            PlayerPrefs.DeleteAll();
            Console.SetOut(log);
        }

        protected static GlobalControl Load()
        {
            Program.LoadScene();
            return GlobalControl.Instance;
        }

        /// <summary>
        /// Puts a file on the test's server, or takes it away when text is null.
        /// </summary>
        protected void Server(string path, string text)
        {
            string file = Path.Combine(serverPath, path);
            if (text == null)
            {
                File.Delete(file);
            }
            else
            {
                File.WriteAllText(file, text);
            }
        }

        /// <summary>
        /// Puts an empty asset under Resources in the build output.
        /// </summary>
        protected static void Resource(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "");
        }

        /// <summary>
        /// What has been logged since the last call.
        /// </summary>
        protected string TakeLog()
        {
            string text = log.ToString();
            log.GetStringBuilder().Clear();
            return text;
        }

        protected static GameObject Panel(string name)
        {
            return GameObject.Find("GamePanelCanvas").transform.Find(name).gameObject;
        }
    }
}
