/*
 * Flag set of three single-bit powerups whose named combinations equal bitwise ORs; for example,
 * StackFreeze | ExtraTime = 1 | 4 = 5.
 */
using System;

[Flags]
public enum PowerupsActive
{
    None                             = 0,  // None                                                                                         
    StackFreeze                      = 1,  // 00000001
    BonusGold                        = 2,  // 00000010
    ExtraTime                        = 4,  // 00000100
    StackFreezeAndBonusGold          = 3,  // 00000011
    StackFreezeAndExtaTime           = 5,  // 00000101
    BonusGoldAndExtaTime             = 6,  // 00000110
    /// <summary>
    /// All is 7, the OR of the three single bits, so masking with All keeps every flag.
    /// </summary>
    All                              = 7   // 00000111
}
