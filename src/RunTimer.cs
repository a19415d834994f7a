/// <summary>
/// The run's time limit; its running out fails the run.
/// </summary>
public class RunTimer : Timer
{
}
