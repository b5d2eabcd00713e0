using System.Collections.Generic;
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// Opens and closes the panels of GamePanelCanvas as a stack.
    /// </summary>
    public class UIManager : BaseManager
    {
        private Transform gamePanelCanvas;

        private Stack<GameObject> panelStack;

        public UIManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        public override void Awake()
        {
            gamePanelCanvas = GameObject.Find("GamePanelCanvas").transform;
            panelStack = new Stack<GameObject>();
        }

        /// <summary>
        /// Activates the child of GamePanelCanvas named after panelType and puts it on top.
        /// </summary>
        public void PushPanel(PanelType panelType)
        {
            GameObject panel = gamePanelCanvas.Find(panelType.ToString()).gameObject;
            panel.SetActive(true);
            panelStack.Push(panel);
        }

        /// <summary>
        /// Deactivates the top panel and takes it off; an empty stack is left as it is.
        /// </summary>
        public void PopPanel()
        {
            if (panelStack.Count > 0)
            {
                panelStack.Pop().SetActive(false);
            }
        }
    }
}
