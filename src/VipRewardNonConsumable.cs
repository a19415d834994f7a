using System;
using System.Collections.Generic;
#if UNITY_5_3_OR_NEWER
using UnityEngine;
#else
using UnityEngine;
#endif

[Serializable]
public class VipRewardNonConsumable : GCNonConsumableGameItem
{
    [SerializeField]
    private EVipRewardType m_vipRewardType;

    [SerializeField]
    private int m_level;

    [SerializeField]
    private List<string> m_iconImageNames;

    public override string EditorItemTypeName => "VipReward";

    public EVipRewardType VipRewardType => m_vipRewardType;

    public int Level => m_level;

    public List<string> IconImageNames => m_iconImageNames;
}
