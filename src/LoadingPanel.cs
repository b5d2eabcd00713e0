using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// The loading panel of GamePanelCanvas; nothing in the code calls on it yet.
    /// </summary>
    public class LoadingPanel : MonoBehaviour
    {
    }
}
