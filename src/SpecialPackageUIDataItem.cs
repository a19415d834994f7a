/// <summary>
/// Four arrays about special package slots: time text, gem skip cost, and whether each slot's timer
/// has started or finished.
/// </summary>
public class SpecialPackageUIDataItem
{
  public string[] SlotTimeStrings;
  public int[] SlotGemSkipCosts;
  public bool[] SlotTimerStarted;
  public bool[] SlotFinished;

  public SpecialPackageUIDataItem()
  {

  }
}
