/*
 * Level reward variant with no fields beyond those of its base class.
 */
using System;

[Serializable]
public class GemLevelReward : AbstractLevelReward
{
}
