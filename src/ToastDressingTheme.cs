/// <summary>
/// Toast themes with NONE at zero, then TEST one and ERROR two.
/// </summary>
public enum ToastDressingTheme
{
    NONE = 0,
    TEST,
    ERROR
}
