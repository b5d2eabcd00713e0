namespace DigitalColoring
{
    /// <summary>
    /// Each panel is the child of GamePanelCanvas with the same name.
    /// </summary>
    public enum PanelType
    {
        GamePanel
    }
}
