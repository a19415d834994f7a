// Stand-in for I2 Localization's I2.Loc.LanguageData: one language of a LanguageSource.
namespace I2.Loc
{
    [System.Serializable]
    public class LanguageData
    {
        public string Name;

        /// <summary>
        /// Bit 1 set: the language is disabled.
        /// </summary>
        public byte Flags;

        public bool IsEnabled()
        {
            return (Flags & 1) == 0;
        }
    }
}
