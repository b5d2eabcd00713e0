namespace DigitalColoring
{
    /// <summary>
    /// A picture's colouring data.
    /// </summary>
    public class TextureInfo
    {
        public string name;
    }
}
