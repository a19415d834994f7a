// Stand-in for I2 Localization's I2.Loc.ScriptLocalization: term lookup for scripts.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static string Get(string a_term)
        {
            return LocalizationManager.GetTranslation(a_term);
        }
    }
}
