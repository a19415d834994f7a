// Stand-in for I2 Localization's I2.Loc.LocalizedString: a serialized term that reads as its
// translation in the current language, or as the term itself when it has none.
namespace I2.Loc
{
    [System.Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public static implicit operator string(LocalizedString a_string)
        {
            return a_string.ToString();
        }

        public override string ToString()
        {
            return LocalizationManager.GetTranslation(mTerm) ?? mTerm;
        }
    }
}
