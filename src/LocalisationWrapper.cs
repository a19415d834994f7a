using I2.Loc;

/// <summary>
/// Looks terms up in the localisation package, for code that should not depend on it directly.
/// </summary>
public static class LocalisationWrapper
{
    /// <summary>
    /// False when the term has no translation in the current language.
    /// </summary>
    public static bool TryGetTranslation(string a_term, out string a_translation)
    {
        return LocalizationManager.TryGetTranslation(a_term, out a_translation);
    }
}
