namespace DigitalColoring
{
    /// <summary>
    /// A player's saved work on one picture.
    /// </summary>
    public class HistoricalObject
    {
        public string textureInfoName;
    }
}
