/*
 * Shows a row of four upgrade token displays and a gold bar whose fill eases toward owned/cost
 * each frame. PopulateItems creates the token displays on first use and then sets their counts.
 * PopulateGoldBar or ForceGoldBarFill set the bar target, and Update eases the fill, drives the
 * bar animator and runs a one-shot callback once the fill reaches the target. Disabling the object
 * empties the bar.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeProgressDisplay : MonoBehaviour
{
	[SerializeField] GameObject m_upgradeItem;
	[SerializeField] Transform m_upgradeItemContainer;
	[SerializeField] Image m_goldFillBar;
	[SerializeField] TextMeshProUGUI m_goldAmountText;
	[SerializeField] Animator m_barAnimator;
	List<UpgradeItemDisplay> m_upgradeItemDisplays;

	float m_targetFillAmount;
	float m_startTime;
	float m_startingFillAmount;

	UpgradeUIDataItem m_upgradeUIDataItem;
	Action m_finishedFillingGoldBarCallback;

	[Header("Upgrade Bar Options")]
	[SerializeField] float m_duration = 3f;

	/// <summary>
	/// PopulateItems reads a_tokensOwned[i] for each created display, so that list needs at least
	/// this many entries.
	/// </summary>
	int upgradeTypeAmount = 4;
	float m_finishedFillAmount = 1f;
	readonly int m_increaseGoldTrigger = Animator.StringToHash("Increase Gold");
	readonly int m_stopIncreasingGoldTrigger = Animator.StringToHash("Stop Increasing Gold");
	readonly int m_goldFullName = Animator.StringToHash("Gold Full");

	public UpgradeUIDataItem UpgradeUIDataItem { get => m_upgradeUIDataItem; set => m_upgradeUIDataItem = value; }

	void OnDisable() => ResetGoldBar();

	public void PopulateItems(int a_tokenCostPerType, List<int> a_tokensOwned)
	{
		if (m_upgradeItemDisplays == null)
		{
			CreateItems();
		}

		for (int i = 0; i < m_upgradeItemDisplays.Count; i++)
		{
			m_upgradeItemDisplays[i].SetTokens(a_tokenCostPerType, a_tokensOwned[i]);
		}
	}

	public void PopulateGoldBar(int a_goldOwned, int a_goldCost, bool a_animateBar, Action a_finishedFillingGoldBarCallback = null)
	{
		int ownedWithLimit = a_goldOwned;
		int costEX = a_goldCost;

		if (ownedWithLimit > costEX)
		{
			ownedWithLimit = costEX;
		}

		m_finishedFillingGoldBarCallback = a_finishedFillingGoldBarCallback;
		// Owned is clamped to cost: with the bar empty, 50 of 200 gold gives a target of 0.25, and
		// 300 of 200 gives 1.
		m_targetFillAmount = Mathf.InverseLerp(m_goldFillBar.fillAmount, costEX, ownedWithLimit);

		// The animator is optional; each use below is guarded by a null check.
		if (m_barAnimator != null && a_animateBar)
		{
			m_barAnimator.SetTrigger(m_increaseGoldTrigger);
		}
		
		// Restarts the easing clock, so the bar takes m_duration seconds to reach the new target.
		m_startTime = Time.time;
		m_goldAmountText.text = a_goldOwned + "/" + a_goldCost;
	}

	public void SetUpGoldBarText(int a_goldCost)
	{
		m_goldAmountText.text = m_startingFillAmount + "/" + a_goldCost;
	}

	/// <summary>
	/// Also clears Gold Full so a bar filled earlier does not keep that animator state.
	/// </summary>
	public void ResetGoldBar()
	{
		m_goldFillBar.fillAmount = 0f;
		m_targetFillAmount = 0f;
		if (m_barAnimator != null)
		{
			m_barAnimator.SetBool(m_goldFullName, false);
		}
	}

	public void ForceGoldBarFill(int a_goldOwned, int a_goldCost)
	{
		m_goldAmountText.text = a_goldOwned + "/" + a_goldCost;
		// Ratios above 1 are clamped, so 300 of 200 fills the bar. m_startTime is not reset, so if
		// the last PopulateGoldBar was more than m_duration seconds ago the bar jumps to the
		// target on the next frame.
		float target = (float)a_goldOwned / (float)a_goldCost;

		if (target > 1f)
		{
			target = 1f;
		}

		m_targetFillAmount = target;
	}

	void Update()
	{
		float time = (Time.time - m_startTime) / m_duration;

		m_goldFillBar.fillAmount = Mathf.SmoothStep(m_goldFillBar.fillAmount, m_targetFillAmount, time);

		// While the fill stays at the target, the stop trigger is set again every frame, but the
		// callback runs only once because it is cleared after use.
		if (Mathf.Approximately(m_goldFillBar.fillAmount, m_targetFillAmount))
		{
			if (m_barAnimator != null)
			{
				m_barAnimator.SetTrigger(m_stopIncreasingGoldTrigger);

				// An exact comparison, true when the target was clamped to 1 or the ratio was
				// exactly 1.
				if (m_targetFillAmount == 1f)
				{
					m_barAnimator.SetBool(m_goldFullName, true);
				}
			}

			if (m_finishedFillingGoldBarCallback != null)
			{
				m_finishedFillingGoldBarCallback();
				m_finishedFillingGoldBarCallback = null;
			}
		}
		else if (m_barAnimator != null)
		{
			m_barAnimator.SetBool(m_goldFullName, false);
		}
	}

	/// <summary>
	/// Each copy is placed under the container and its index becomes its UpgradeType, so the prefab
	/// must carry an UpgradeItemDisplay.
	/// </summary>
	void CreateItems()
	{
		m_upgradeItemDisplays = new List<UpgradeItemDisplay>();

		for (int i = 0; i < upgradeTypeAmount; i++)
		{
			var upgradeItem = Instantiate(m_upgradeItem, m_upgradeItemContainer);

			var upgradeItemDisplay = upgradeItem.GetComponent<UpgradeItemDisplay>();

			upgradeItemDisplay.SetBackground((UpgradeType)i);

			m_upgradeItemDisplays.Add(upgradeItemDisplay);
		}
	}
}
