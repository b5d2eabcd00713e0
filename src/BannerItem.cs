namespace DigitalColoring
{
    /// <summary>
    /// An entry of the home page's banner.
    /// </summary>
    public class BannerItem
    {
        public string name;
    }
}
