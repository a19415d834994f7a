/*
 * Regenerates booster tokens on a timer whose start time is stored in player data as a FILETIME.
 * GetBoosterTokenItem stops the timer at the cap and grants one token per whole elapsed period. It
 * then restarts the timer with the leftover progress or switches it off, and returns the count
 * with either a countdown or the supplied full text. m_canSetTimer is raised when the timer is off
 * or tokens reach the cap, and lets SetBoosterTokenTimer start a new timer once.
 */
using System;
using UnityEngine;

public class BoosterTokenManager : MonoBehaviour
{
	//================================================================================
	// Variables
	//================================================================================

	[SerializeField]
	private BoosterTokenUIItemBuilder m_boosterTokenUIItemBuilder;
	
	private GameBalanceService	  m_gameBalanceService;
	private GamePlayerService     m_gamePlayerService;
	private GameConfigService     m_gameConfigService;

	/// <summary>
	/// Set by GetBoosterTokenItem when the timer is off and by PurchaseBoosterToken at the cap;
	/// cleared once SetBoosterTokenTimer starts a timer, so repeated calls do not reset the start
	/// time.
	/// </summary>
	private bool m_canSetTimer;

	//================================================================================
	// Unity Methods
	//================================================================================

	private void Awake()
	{
		m_gamePlayerService 	= ServiceLocator.GetService<GamePlayerService>();
    	m_gameBalanceService 	= ServiceLocator.GetService<GameBalanceService>();
    	m_gameConfigService		= ServiceLocator.GetService<GameConfigService>();
	}

	//================================================================================
	// Public Methods
	//================================================================================
	
	public BoosterTokenUIDataItem GetBoosterTokenItem(string a_fullBoosterTokenString)
	{
		var timeToNewBoosterToken       = TimeSpan.Zero;
		var timerString                 = string.Empty;
		var isFull                      = false;

		// At or above the cap the timer flag is cleared on the player data before it is read
		// below, so the full branch runs.
		if (m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() >= GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS)
		{
			var data = m_gamePlayerService.Data;
			data.BoosterTokenTimerEnabled = false;
		}

		// Check if booster timer is enabled
		if (m_gamePlayerService.Data.BoosterTokenTimerEnabled)
		{
			// Get timer percentage
			float timerPercentage = GetTimerPercentage();
			

			// Check if timer has finished
			if (timerPercentage > 1.0f)
			{
				// Add tokens won
				PurchaseBoosterToken(timerPercentage);
				
				// Check if the player has reached max tokens
				if (m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() < m_gameBalanceService.Data.MaxBoosterTokens)
				{
					// Start timer again, carrying over the progress already made towards the next token
					float overflow                                  = Mathf.Repeat(timerPercentage, 1.0f);
					// Restarts only while below the balance data's MaxBoosterTokens, a separate
					// value from the GameConstants cap used elsewhere in this class.
					var data                                        = m_gamePlayerService.Data;
					// Backdates the start by the fraction already earned toward the next token.
					// Example: 2.25 elapsed periods leaves 0.25, so the new timer starts a quarter
					// period in. The period is in seconds, turned into FILETIME ticks.
					data.BoosterTokenStartTime                      = DateTime.UtcNow.ToFileTime() - (long)(m_gameBalanceService.Data.TimeTillNewBoosterToken * overflow * TimeSpan.TicksPerSecond);
					m_gamePlayerService.Save();
					
					timeToNewBoosterToken 				            = TimerUtility.GetRemainingTimeSpan(m_gamePlayerService.Data.BoosterTokenStartTime, m_gameBalanceService.Data.TimeTillNewBoosterToken);
					timerString								        = timeToNewBoosterToken.ToString();
				}
				else
				{
					var data                                        = m_gamePlayerService.Data;
					// The timer is switched off and its start cleared; the empty timer text then
					// goes to the builder with isFull still false.
					data.BoosterTokenTimerEnabled                   = false;				
					data.BoosterTokenStartTime                      = 0;
					m_gamePlayerService.Save();
					
					timerString									    = string.Empty;
				}
			}
			else
			{
				// Calculate timer
				timeToNewBoosterToken = TimerUtility.GetRemainingTimeSpan(m_gamePlayerService.Data.BoosterTokenStartTime, m_gameBalanceService.Data.TimeTillNewBoosterToken);
				// Below one full period nothing is granted; exactly 1.0 also lands here because
				// the check above is strictly greater.
				timerString							 = timeToNewBoosterToken.ToString();
			}
		}
		else
		{
			// isFull follows from the timer being off, not from the token count, and m_canSetTimer
			// lets the next SetBoosterTokenTimer call start a timer.
			timerString = a_fullBoosterTokenString;
			isFull = true;
			m_canSetTimer = true;
		}

		// Count is read after any grant above, so the display includes newly earned tokens.
		var count = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>();
		BoosterTokenUIDataItem boosterTokenUIDataItem = m_boosterTokenUIItemBuilder.GetBoosterTokenUiItem(count, timerString, isFull);
		return boosterTokenUIDataItem;
	}
	
	private float GetTimerPercentage()
	{
		var startTime    = m_gamePlayerService.Data.BoosterTokenStartTime;
		var totalSeconds = m_gameBalanceService.Data.TimeTillNewBoosterToken;
		// The result is treated as elapsed periods: 1.0 is one full period of
		// TimeTillNewBoosterToken seconds, and larger values mean several tokens are due.
		return TimerUtility.GetTimerPercentage(startTime, totalSeconds);
	}
	
	public void SetBoosterTokenTimer()
	{
		// Both conditions are required: below the cap and m_canSetTimer raised.
		if (m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() < GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS && m_canSetTimer)
		{
			var playerData = m_gamePlayerService.Data;
			playerData.BoosterTokenTimerEnabled = true;
			// Start time is now in UTC FILETIME ticks, the same form GetBoosterTokenItem
			// backdates.
			playerData.BoosterTokenStartTime = DateTime.UtcNow.ToFileTime();
			m_gamePlayerService.Save();

			m_canSetTimer = false;
		}
	}
	
	private void PurchaseBoosterToken(float timerPercentage)
	{
		// Determine how many tokens to purchase
		int remainingStorage = GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS - m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>();
		// One token per whole elapsed period, limited by free space. Example: 2.25 periods with 1
		// free slot grants 1; with 3 free slots it grants 2.
		int tokensToPurchase = Mathf.Min(remainingStorage, Mathf.FloorToInt(timerPercentage));

		// Grant token
		var id          = m_gameConfigService.GameConfig.BoosterTokenConsumable.m_itemID;
		var itemReward  = m_gameConfigService.GameItemConfig.GetItem<BoosterTokenConsumable>(id);
		m_gameConfigService.GameItemConfig.PurchaseConsumableItem(itemReward, null, tokensToPurchase, true);
		
		// Check if max booster tokens were reached
		if (m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() == GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS)
		{
			// Only an exact match at the cap raises the flag, so SetBoosterTokenTimer can start a
			// timer later, once the count is below the cap again.
			m_canSetTimer = true;
		}
	}
}
