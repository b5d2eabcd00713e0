namespace DigitalColoring
{
    /// <summary>
    /// A picture to colour.
    /// </summary>
    public class TextureItem : BaseItem
    {
        /// <summary>
        /// Makes this the current game item and opens the game panel.
        /// </summary>
        public void PlayGame()
        {
            GlobalControl.Instance.SetCurrentGameTextureItem(this);
            GlobalControl.Instance.PushPanel(PanelType.GamePanel);
        }
    }
}
