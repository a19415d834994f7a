/// <summary>
/// Plain data for one booster machine button: an amount, which button type it is, and whether it is
/// enabled.
/// </summary>
public class BoosterButtonUIDataItem
{
  public int Amount;
  public BoosterMachineButtonType ButtonType;
  public bool IsEnabled;
}
