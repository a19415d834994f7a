/// <summary>
/// The countdown before a run; its end starts play.
/// </summary>
public class CountdownTimer : Timer
{
}
