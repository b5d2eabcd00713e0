using System.Collections.Generic;

namespace DigitalColoring
{
    /// <summary>
    /// A group of pictures within an album.
    /// </summary>
    public class PuzzleItem : BaseItem
    {
        public List<TextureItem> textureItems = new List<TextureItem>();
    }
}
