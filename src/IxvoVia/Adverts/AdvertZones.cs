namespace IxvoVia.Adverts
{
    /// <summary>
    /// The places in the game that ask for an advert; AdvertManager keeps each one's config.
    /// </summary>
    public static class AdvertZones
    {
        public const string ADD_BOOSTER = "ADD_BOOSTER";
        public const string DOUBLE_LOOT = "DOUBLE_LOOT";
        public const string GAME_CONTINUE = "GAME_CONTINUE";
        public const string GAME_OVER = "GAME_OVER";
        public const string RUN_REFRESH_REQUEST = "RUN_REFRESH_REQUEST";
        public const string SHOP_LOOT = "SHOP_LOOT";
    }
}
