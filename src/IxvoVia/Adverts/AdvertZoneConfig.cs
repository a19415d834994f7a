namespace IxvoVia.Adverts
{
    /// <summary>
    /// How one advert zone is served: the kind of advert, and the tag that names its ad placement.
    /// </summary>
    public class AdvertZoneConfig
    {
        public AdvertTypeEnum m_advertType;
        public AdvertTagEnum m_advertTag;

        public AdvertZoneConfig(AdvertTypeEnum a_advertType, AdvertTagEnum a_advertTag)
        {
            m_advertType = a_advertType;
            m_advertTag = a_advertTag;
        }
    }
}
