using DigitalColoring;
using UnityEngine;
using UnityEngine.UI;

namespace DigitalColoringExample
{
    /// <summary>
    /// The host's part, as the Unity player does it: loads the scene and starts its components.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            LoadScene();
        }

        /// <summary>
        /// Destroys what is left of the last scene, builds the one GlobalControl needs and sends
        /// Start to every object.
        /// </summary>
        public static void LoadScene()
        {
            foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>(true))
            {
                Object.Destroy(gameObject);
            }

            Transform canvas = new GameObject("GamePanelCanvas").transform;
            AddChild(canvas, "loadingPanel").AddComponent<LoadingPanel>();
            GameObject tipsPanel = AddChild(canvas, "tipsPanel");
            tipsPanel.AddComponent<TipsPanel>();
            AddChild(tipsPanel.transform, "Text").AddComponent<Text>();
            AddChild(canvas, "GamePanel").SetActive(false);

            new GameObject("GlobalControl").AddComponent<GlobalControl>();

            foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>())
            {
                gameObject.SendMessage("Start");
            }
        }

        private static GameObject AddChild(Transform parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent);
            return child;
        }
    }
}
