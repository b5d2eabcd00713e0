using System.Collections.Generic;

namespace DigitalColoring
{
    /// <summary>
    /// A named album of the catalogue and the items in it.
    /// </summary>
    public class Album
    {
        public string name;

        public List<BaseItem> items = new List<BaseItem>();
    }
}
