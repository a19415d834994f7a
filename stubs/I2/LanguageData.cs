// Stand-in for I2 Localization's I2.Loc.LanguageData: one language of a LanguageSource.
namespace I2.Loc
{
    [System.Serializable]
    public class LanguageData
    {
        public string Name;

        /// <summary>
        /// No language is disabled here.
        /// </summary>
        public bool IsEnabled()
        {
            return true;
        }
    }
}
