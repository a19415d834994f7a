/// <summary>
/// Three button kinds: Token zero, Advert one, Gem two.
/// </summary>
public enum BoosterMachineButtonType
{
    Token,
    Advert,
    Gem
}
