using System.Collections.Generic;

namespace DigitalColoring
{
    /// <summary>
    /// An item of the catalogue, known by its name.
    /// </summary>
    public class BaseItem
    {
        public string name;

        /// <summary>
        /// Saves the name in GlobalControl.UnlockedImages, once.
        /// </summary>
        public void UnlockItem()
        {
            List<string> unlockedImages = GlobalControl.UnlockedImages;
            if (!unlockedImages.Contains(name))
            {
                unlockedImages.Add(name);
                GlobalControl.UnlockedImages = unlockedImages;
            }
        }

        /// <summary>
        /// Unlocks for this run only, through GlobalControl.TempUnlockedImages.
        /// </summary>
        public void FakeUnlock()
        {
            if (!GlobalControl.TempUnlockedImages.Contains(name))
            {
                GlobalControl.TempUnlockedImages.Add(name);
            }
        }
    }
}
