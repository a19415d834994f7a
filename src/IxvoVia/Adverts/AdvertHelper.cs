namespace IxvoVia.Adverts
{
    public static class AdvertHelper
    {
        /// <summary>
        /// Time.realtimeSinceStartup when an advert was last shown; 0 before the first.
        /// </summary>
        public static float LastShownAdvertTime { get; set; }
    }
}
