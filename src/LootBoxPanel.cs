/*
 * Loot box screen that passes button presses to Action callbacks and sends per-item data and
 * animations to LootBoxItemDisplay entries by index. A full-screen button's raycast target is on
 * when the panel is enabled, off after a handled open-loot press, and back on after
 * OnContinueEvent, so taps on it are ignored between opening and continuing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LootBoxPanel : MonoBehaviour
{
	public Action OpenLootPressed;
	public Action ContinuePressed;
	public Action<int> WatchRewardedAdPressed;
	public Action<int> EquipPressed;
	public Action OpenBoxEvent;

	/// <summary>
	/// Indexed by the value passed to TriggerMysteryLootIn and SetLootUIDataItem. An index outside
	/// the array throws.
	/// </summary>
	[SerializeField]
	private LootBoxItemDisplay[] m_lootBoxItemDisplays;

	[SerializeField]
	private GameObject m_doneButton;

	[SerializeField]
	private GameObject m_nextButton;

	[SerializeField]
	private Image m_lootBoxClosedImage;

	[SerializeField]
	private Image m_lootBoxOpenImage;

	[SerializeField]
	private Image m_screenSizedButton;

	private Animator m_animator;

	private void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	private void OnEnable()
	{
		m_screenSizedButton.raycastTarget = true;
	}

	public void SetDoneButtonActive(bool a_isActive)
	{
		m_doneButton.SetActive(a_isActive);
		// Only one of the done and next buttons is ever shown.
		m_nextButton.SetActive(!a_isActive);
	}

	public void TriggerOnTap()
	{
		m_animator.SetTrigger("OnTap");
	}

	public void TriggerMysteryLootIn(int a_index)
	{
		m_lootBoxItemDisplays[a_index].TriggerMysteryLootIn();
	}

	public void SetLootUIDataItem(int a_index, LootUIDataItem a_dataItem)
	{
		m_lootBoxItemDisplays[a_index].SetLootUIDataItem(a_dataItem);
	}

	public void SetLootBoxSprites(Sprite a_closedBoxSprite, Sprite a_openBoxSprite)
	{
		m_lootBoxClosedImage.sprite = a_closedBoxSprite;
		m_lootBoxOpenImage.sprite = a_openBoxSprite;
	}

	public void OpenLoot()
	{
		if (OpenLootPressed != null)
		{
			OpenLootPressed();

			// This is turned off only when a listener exists, so without one the screen stays
			// tappable.
			m_screenSizedButton.raycastTarget = false;
		}
	}

	public void Continue()
	{
		if (ContinuePressed != null)
		{
			ContinuePressed();
		}
	}

	public void OnContinueEvent()
	{
		m_screenSizedButton.raycastTarget = true;
	}

	public void WatchRewardedAd(int a_index)
	{
		if (WatchRewardedAdPressed != null)
		{
			WatchRewardedAdPressed(a_index);
		}
	}

	public void Equip(int a_index)
	{
		if(EquipPressed != null)
		{
			EquipPressed(a_index);
		}
	}

	public void OpenBox()
	{
		if (OpenBoxEvent != null)
		{
			OpenBoxEvent();
		}
	}
}
