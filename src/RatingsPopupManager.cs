using UnityEngine;

/// <summary>
/// Manager class for showing the Ratings Popup.
/// Takes into account when the user has already seen the popup.
/// </summary>
public class RatingsPopupManager : MonoBehaviour
{
	private GamePlayerService m_gamePlayerService;
	private MessageService m_messageService;
	private int[] m_levelsToShowPopup = new[] {3, 7, 13, 20, 30};

	private void Awake()
	{
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
		m_messageService = ServiceLocator.GetService<MessageService>();
		Initialise();
	}
	
	/// <summary>
	/// Initialise the m_levelsToShowPopup and match the array size for the bools
	/// </summary>
	private void Initialise()
	{
		// Saved levels are replaced only when this array differs, so editing the levels resets the
		// shown flags only when the length changes.
		if (HaveLevelsChanged())
		{
			m_gamePlayerService.Data.RatingPromptLevels = m_levelsToShowPopup;
			if (m_gamePlayerService.Data.RatingPopupBools.Length != m_gamePlayerService.Data.RatingPromptLevels.Length)
			{
				// The flag array must match the level array in length, because ShowRatingsPopup
				// indexes both with the same i.
				m_gamePlayerService.Data.RatingPopupBools = new bool[m_gamePlayerService.Data.RatingPromptLevels.Length];
			}
			m_gamePlayerService.Save();
		}
	}

	private bool HaveLevelsChanged()
	{
		if (m_levelsToShowPopup.Length != m_gamePlayerService.Data.RatingPromptLevels.Length)
		{
			return true;
		}
		
		for (int i = 0; i < m_levelsToShowPopup.Length; i++)
		{
			if (m_levelsToShowPopup[i] != m_gamePlayerService.Data.RatingPromptLevels[i])
			{
				return true;
			}
		}

		return false;
	}

	public void ShowRatingsPopup()
	{
		// If we've already seen it at this level, don't show it again.
		bool showFlag = false;
		for (int i = 0; i < m_gamePlayerService.Data.RatingPromptLevels.Length; i++)
		{
			// Shows only on an exact level match, once per level; skipping past a listed level
			// never shows it.
			if (m_gamePlayerService.Data.PlayerLevel == m_gamePlayerService.Data.RatingPromptLevels[i] && !m_gamePlayerService.Data.RatingPopupBools[i])
			{
				m_gamePlayerService.Data.RatingPopupBools[i] = true;
				m_messageService.Send("OPEN_BEAN_LOVE_POPUP");
				showFlag = true;
			}
		}

		if (showFlag)
		{
			// Saves only when a flag changed, so calls at other levels do not write player data.
			m_gamePlayerService.Save();
		}
	}
}
