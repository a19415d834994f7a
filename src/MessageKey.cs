/// <summary>
/// The message names of UIMessages, as the mediators name them.
/// </summary>
public class MessageKey : UIMessages
{
}
