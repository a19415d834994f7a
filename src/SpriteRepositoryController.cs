using System;
using System.Collections.Generic;
using AssetBundleManagement.ConfigData;
using UnityEngine;

/// <summary>
/// Finds sprites by name in the sprite repository of a type or of an asset bundle group, and fills
/// each repository's data assets once the game scene starts, after boot has loaded the bundles.
/// </summary>
public class SpriteRepositoryController : MonoBehaviour
{
    /// <summary>
    /// The repository that serves the sprites of one asset bundle group.
    /// </summary>
    [Serializable]
    public class GroupRepository
    {
        public AssetBundleGroup AssetBundleGroup;
        public AbstractSpriteRepository Repository;
    }

    public static SpriteRepositoryController Instance { get; private set; }

    [SerializeField]
    private List<GroupRepository> m_groupRepositories;

    private void Awake()
    {
        Instance = this;
        for (int i = 0; i < m_groupRepositories.Count; i++)
        {
            m_groupRepositories[i].Repository.PopulateDataObjects();
        }
    }

    /// <summary>
    /// Returns null when no repository of that type is listed.
    /// </summary>
    public Sprite GetSprite<TRepository>(string a_spriteName) where TRepository : AbstractSpriteRepository
    {
        GroupRepository l_groupRepository = m_groupRepositories.Find(a_entry => a_entry.Repository is TRepository);
        return l_groupRepository == null ? null : l_groupRepository.Repository.GetSprite(a_spriteName);
    }

    /// <summary>
    /// Returns null when no repository serves the group.
    /// </summary>
    public Sprite GetSprite(string a_assetBundleGroupName, string a_spriteName)
    {
        GroupRepository l_groupRepository = m_groupRepositories.Find(a_entry => a_entry.AssetBundleGroup.Name == a_assetBundleGroupName);
        return l_groupRepository == null ? null : l_groupRepository.Repository.GetSprite(a_spriteName);
    }
}
