using System.Collections.Generic;

namespace DigitalColoring
{
    /// <summary>
    /// A group of pictures within an album.
    /// </summary>
    public class ThemeItem : BaseItem
    {
        public List<TextureItem> textureItems = new List<TextureItem>();
    }
}
