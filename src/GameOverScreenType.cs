/// <summary>
/// Two game over screen variants: SkipViaAd zero, SavePowerups one.
/// </summary>
public enum GameOverScreenType
{
    SkipViaAd,
    SavePowerups
}
