/// <summary>
/// Callback that receives a CraftableBoosterDataItem argument.
/// </summary>
public delegate void WatchAdSuccess(CraftableBoosterDataItem a_craftPowerUpContainer);
