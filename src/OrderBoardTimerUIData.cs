/*
 * One row of the order board timer table: a level and its wait in seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class OrderBoardTimerUIData
{
    public int Level;
    public int TimeInSecondsBeforeNewWorkOrder;
}
