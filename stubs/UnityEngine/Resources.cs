// Stands in for Unity: assets loaded from Resources, audio, textures and the UI text.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Loads Resources/path.* under the build output: a TextAsset gets the file's text, any
        /// other asset its name. Null when there is no such file.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string found = Directory.Exists(Path.GetDirectoryName(file))
                ? Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").FirstOrDefault()
                : null;
            if (found == null)
            {
                return null;
            }
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset))
            {
                return new TextAsset { name = name, text = File.ReadAllText(found) } as T;
            }
            if (typeof(T) == typeof(GameObject))
            {
                return new GameObject(name, false) as T;
            }
            return new AudioClip { name = name } as T;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public bool loop;

        public float volume = 1;

        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }
    }

    /// <summary>
    /// Keeps the bytes it is given; it decodes no image.
    /// </summary>
    public class Texture2D : Object
    {
        private byte[] data = new byte[0];

        public Texture2D(int width, int height)
        {
        }

        public bool LoadImage(byte[] data)
        {
            this.data = data;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            return data;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
