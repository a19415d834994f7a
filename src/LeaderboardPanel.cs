/*
 * Displays leaderboard scores from a fixed pool of row objects built in Awake. SetData moves rows
 * from the pool into the visible container and fills them, and ClearItems moves them all back.
 * SetTab calls ClearItems before marking the chosen tab. The tab and Facebook buttons only raise
 * events, and listeners are expected to call SetData and the loading and empty-text setters.
 */
using PriraRen.Skeleton.Scores;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardPanel : MonoBehaviour
{
    [SerializeField]
    private Button m_friendsTabButton;

    [SerializeField]
    private Button m_globalTabButton;

    [SerializeField]
    private Button m_weeklyTabButton;

    [SerializeField]
    private GameObject m_leaderboardItem;

    /// <summary>
    /// Number of rows created once in Awake. No more rows are made later, so a longer leaderboard
    /// shows only its first entries.
    /// </summary>
    [SerializeField]
    private int m_leaderBoardItemPoolSize = 15;

    [SerializeField]
    private Transform m_leaderboardItemContainer;

    [SerializeField]
    private Transform m_leaderboardItemPoolContainer;

    [SerializeField]
    private GameObject m_facebookButton;

    [SerializeField]
    private I2.Loc.LocalizedString m_LoginTerm;

    [SerializeField]
    private TextMeshProUGUI m_facebookButtonText;

    [SerializeField]
    private TextMeshProUGUI m_loadingText;

    [SerializeField]
    private TextMeshProUGUI m_noScoresText;

    /// <summary>
    /// Hidden rows ready for reuse. Rows move between this list and m_activeLeaderboardItems and
    /// are never destroyed here.
    /// </summary>
    private List<GameObject> m_leaderboardItemPool;
    private List<GameObject> m_activeLeaderboardItems;

    public event Action FacebookLoginPressed;

    public event Action<LeaderboardTabs> TabPressed;

    private void Awake()
    {
        m_leaderboardItemPool = new List<GameObject>();
        m_activeLeaderboardItems = new List<GameObject>();

        CreateLeaderboardItemPool(m_leaderBoardItemPoolSize);
    }

    public void SetLoadingTextState(bool state)
    {
        m_loadingText.gameObject.SetActive(state);
    }

    public void SetNoScoresTextState(bool state)
    {
        m_noScoresText.gameObject.SetActive(state);
    }

    public void SetTab(LeaderboardTabs a_leaderboardTab)
    {
        // Rows from the previous tab go back to the pool, so the next SetData starts from an empty
        // container.
        ClearItems();

        // Every tab is re-enabled first, then the selected one is made non-interactable so it
        // can't be pressed again.
        m_friendsTabButton.interactable = true;
        m_globalTabButton.interactable = true;
        m_weeklyTabButton.interactable = true;

        switch(a_leaderboardTab)
        {
            case LeaderboardTabs.GLOBAL:
                m_globalTabButton.interactable = false;
                break;
            case LeaderboardTabs.FRIENDS:
                m_friendsTabButton.interactable = false;
                break;
            case LeaderboardTabs.WEEKLY:
                m_weeklyTabButton.interactable = false;
                break;
        }
    }

    public void SetFacebookButton(bool a_state)
    {
        m_facebookButton.SetActive(a_state);
        // The label is reread from the localized term on every call, so it follows the current
        // language.
        m_facebookButtonText.SetText((string)m_LoginTerm);
    }

    public void SetData(LeaderboardData a_data)
    {
        // Null data, a null score array or a pool not yet built before Awake leaves the panel
        // unchanged.
        if(a_data == null || m_leaderboardItemPool == null || a_data.ScoreData == null)
        {
            return;
        }

        for(int i = 0; i < a_data.ScoreData.Length; i++)
        {
            // Once the pool runs dry the remaining scores are skipped. With a pool of 15 and 20
            // scores, entries 16 to 20 are not shown.
            if(m_leaderboardItemPool.Count <= 0)
            {
                continue;
            }

            var itemData = a_data.ScoreData[i];

            // Rows are taken from the front of the pool and reparented in ScoreData order, so each
            // new row lands after the previous one.
            var item = m_leaderboardItemPool[0];
            var leaderboardItem = item.GetComponent<LeaderboardItem>();

            m_activeLeaderboardItems.Add(item);
            m_leaderboardItemPool.RemoveAt(0);

            item.SetActive(true);

            item.transform.parent = m_leaderboardItemContainer;

            leaderboardItem.SetData(itemData.Position.ToString(), itemData.PlayerName, itemData.Score.ToString());
            leaderboardItem.LoadSprite(itemData.AvatarURL);
        }
    }

    public void ClearItems()
    {
        if(m_activeLeaderboardItems == null || m_activeLeaderboardItems.Count == 0)
        {
            return;
        }

        // Every active row is hidden and reparented under the pool container, and the active list
        // is emptied after the loop.
        for(int i = 0; i < m_activeLeaderboardItems.Count; i++)
        {
            var activeLeaderboardItem = m_activeLeaderboardItems[i];

            activeLeaderboardItem.SetActive(false);
            activeLeaderboardItem.transform.parent = m_leaderboardItemPoolContainer;

            m_leaderboardItemPool.Add(activeLeaderboardItem);
        }

        m_activeLeaderboardItems.Clear();
    }

    private void CreateLeaderboardItemPool(int a_poolSize)
    {
        for(int i = 0; i < a_poolSize; i++)
        {
            var newLeaderboardItem = Instantiate(m_leaderboardItem, m_leaderboardItemPoolContainer);
            newLeaderboardItem.SetActive(false);

            m_leaderboardItemPool.Add(newLeaderboardItem);
        }
    }

    /// <summary>
    /// Same as SetTab, so it also clears the current rows.
    /// </summary>
    public void SetActiveTab(LeaderboardTabs a_defaultTab)
    {
        SetTab(a_defaultTab);
    }
    public void OnFacebookLogin()
    {
        if (FacebookLoginPressed != null)
        {
            FacebookLoginPressed();
        }
    }

    public void PressFriendsTab()
    {
        if (TabPressed != null)
        {
            TabPressed(LeaderboardTabs.FRIENDS);
        }
    }

    public void PressWeeklyTab()
    {
        if (TabPressed != null)
        {
            TabPressed(LeaderboardTabs.WEEKLY);
        }
    }

    public void PressGlobalTab()
    {
        if (TabPressed != null)
        {
            TabPressed(LeaderboardTabs.GLOBAL);
        }
    }
}
