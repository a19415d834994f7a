using UnityEngine;
using I2.Loc;

using System;


/// <summary>
/// Class that contains sprites and assets for work orders
/// </summary>
[Serializable]
public class EnvironmentUIData
{
    /// <summary>
    /// Ties the work-order sprites and text to one environment.
    /// </summary>
    public EnvironmentType EnvironmentType;
    public Sprite Stamp;
    public string StampSpriteName;
    public Sprite RequestCard;
    public Sprite GoldenRequestCard;
    /// <summary>
    /// The request card has a golden variant. Each sprite keeps its own name field.
    /// </summary>
    public string RequestCardSpriteName;
    public string GoldenRequestCardSpriteName;
    public LocalizedString EnvironmentString;
}
