/*
 * Fills each rarity CosmeticGroup with item data and relays item presses and tap-to-unlock presses
 * from the groups out through its own events. Callers assign CosmeticUIItems and LocalisationData
 * before calling SetItems, which pairs groups and data items by list position. For each group it
 * hides every display, fills the first nine with icons, lock, owned, equipped and bonus states,
 * then writes the progress or completion text from the owned count. Group events are subscribed in
 * OnEnable and removed in OnDisable, so presses are only relayed while the panel is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class CosmeticsPanel : MonoBehaviour
{
	[SerializeField] TextMeshProUGUI m_gemCost;

	public event Action<CosmeticsUIDataItem> CosmeticItemPressed;
	public event Action<Tuple<CosmeticType, Rarity>, string> TapToUnlockPressed;
	[Header("Rarity Cosmetic Groups")]
	[SerializeField] List<CosmeticGroup> m_cosmeticGroups;

	List<CosmeticsGroupUIDataItem> m_cosmeticUIItems;
	LocalisationData m_localisationData;
	/// <summary>
	/// PopulateCosmeticItems indexes both the group's display list and the data item's
	/// CosmeticUIData from 0 to this value minus one, so each needs at least nine entries.
	/// </summary>
	int m_itemDisplayPoolSize = 9;
	bool m_isDisplayReady;

	readonly int m_tapToUnlockEnabled = Animator.StringToHash("Tap To Unlock Enabled");
	readonly int m_tapToUnlockDisabled = Animator.StringToHash("Tap To Unlock Disabled");

	public List<CosmeticsGroupUIDataItem> CosmeticUIItems { set => m_cosmeticUIItems = value; }
	public LocalisationData LocalisationData { set => m_localisationData = value; }
	public List<CosmeticGroup> CosmeticGroups => m_cosmeticGroups;

	void OnEnable()
	{
		// Every subscription made here is undone in OnDisable, so enabling the panel again does
		// not leave handlers attached twice.
		m_cosmeticGroups.ForEach(group => group.CosmeticItemPressed += OnCosmeticPressed);
		m_cosmeticGroups.ForEach(group => group.TapToUnlockPressed += OnTapToUnlockPressed);
	}

	void OnDisable()
	{
		m_cosmeticGroups.ForEach(group => group.CosmeticItemPressed -= OnCosmeticPressed);
		m_cosmeticGroups.ForEach(group => group.TapToUnlockPressed -= OnTapToUnlockPressed);
	}

	public void SetDecoratorsLootBoxGemCost(int a_gemCost)
	{
		m_gemCost.text = a_gemCost.ToString();
	}

	/// <summary>
	/// Group n takes data item n, so m_cosmeticUIItems must hold at least as many entries as there
	/// are groups.
	/// </summary>
	public void SetItems()
	{
		int index = 0;
		foreach (var cosmeticGroup in m_cosmeticGroups)
		{
			PopulateCosmeticItems(cosmeticGroup.GetCosmeticDisplays(), m_cosmeticUIItems[index++], cosmeticGroup);
			PopulateBonusCosmeticText(cosmeticGroup);
		}
	}

	/// <summary>
	/// Counts owned items across every display in the group, including the bonus one.
	/// </summary>
	public void PopulateBonusCosmeticText(CosmeticGroup a_cosmeticGroup)
	{
		List<CosmeticItemDisplay> itemDetails = a_cosmeticGroup.GetCosmeticDisplays();
		int cosmetics = itemDetails.Count();
		int ownedCosmetics = itemDetails.Where(item => item.CosmeticsUIDataItem.isOwned).Count();
		int bonusCosmetic = 1;

		// Last number are owned/total minus Bonus cosmetic if bonus cosmetic is "owned".
		if (ownedCosmetics == cosmetics)
		{
			// Reached only when every display, bonus included, is owned.
			a_cosmeticGroup.ShowCompletedCosmetics(m_localisationData.CollectionComplete);
		}
		else
		{
			// The total shown drops the single bonus item: with 10 displays and 4 owned the text
			// ends in "(4/9)".
			a_cosmeticGroup.ShowProgressCosmetics(m_localisationData.CompleteTheSetToGetTheBonus + " (" + ownedCosmetics + "/" + (cosmetics - bonusCosmetic) + ")");
		}
	}

	void OnCosmeticPressed(CosmeticsUIDataItem a_cosmeticsUIDataItem)
	{
		CosmeticItemPressed?.Invoke(a_cosmeticsUIDataItem);
	}

	void OnTapToUnlockPressed(Tuple<CosmeticType, Rarity> a_bonusCosmeticTappedOn, string a_itemID)
	{
		TapToUnlockPressed?.Invoke(a_bonusCosmeticTappedOn, a_itemID);
	}

	/// <summary>
	/// Writes one group's title, unlock level and lock overlay, then sets up its first nine item
	/// displays from the matching data entries.
	/// </summary>
	void PopulateCosmeticItems(List<CosmeticItemDisplay> a_itemDisplayContainers, CosmeticsGroupUIDataItem a_dataItem, CosmeticGroup a_cosmeticGroup)
	{
		// Hiding every display first keeps any display past the ninth hidden, since the loop below
		// only re-activates the first nine.
		HideAllCosmeticItemDisplays(a_itemDisplayContainers);

		a_cosmeticGroup.Title.text = a_dataItem.RarityString;

		bool isLocked = a_dataItem.LockState == LockState.LOCKED;

		// The level text is written whether or not the group is locked; only the locked
		// container's visibility follows the lock state.
		a_cosmeticGroup.LockedLevelText.text = a_dataItem.UnlockLevel.ToString();

		if (isLocked)
		{
			a_cosmeticGroup.LockedContainer.SetActive(true);
		}
		else
		{
			a_cosmeticGroup.LockedContainer.SetActive(false);
		}

		for (int i = 0; i < m_itemDisplayPoolSize; i++)
		{
			a_itemDisplayContainers[i].gameObject.SetActive(true);

			a_itemDisplayContainers[i].CosmeticsUIDataItem = a_dataItem.CosmeticUIData[i];

			a_itemDisplayContainers[i].Icon.color = a_dataItem.CosmeticUIData[i].Color;

			a_itemDisplayContainers[i].Icon.enabled = true;
			a_itemDisplayContainers[i].Icon.sprite = a_dataItem.CosmeticUIData[i].Sprite;

			a_itemDisplayContainers[i].Background.sprite = a_dataItem.BackgroundSprite;
			a_itemDisplayContainers[i].Locked.enabled = false;
			a_itemDisplayContainers[i].SelectButton.enabled = true;

			// In a locked group an unowned item shows the lock image; owned items in a locked
			// group keep their normal background.
			if (isLocked && !a_dataItem.CosmeticUIData[i].isOwned)
			{
				a_itemDisplayContainers[i].Locked.enabled = true;
				a_itemDisplayContainers[i].Background.sprite = a_dataItem.LockedSprite;
			}

			// Any unowned item, locked group or not, cannot be selected and gets the locked
			// background, so in a locked group both branches apply.
			if (!a_itemDisplayContainers[i].CosmeticsUIDataItem.isOwned)
			{
				a_itemDisplayContainers[i].SelectButton.enabled = false;
				a_itemDisplayContainers[i].Background.sprite = a_dataItem.LockedSprite;
			}

			// A bonus display never shows the lock image, and its icon and buttons are then
			// decided by whether the set is complete.
			if (a_itemDisplayContainers[i] is BonusCosmeticItemDisplay bonusCosmeticItemDisplay)
			{
				bonusCosmeticItemDisplay.Rarity = a_dataItem.Rarity;
				bonusCosmeticItemDisplay.Locked.enabled = false;

				if (!a_dataItem.isSetComplete)
				{
					// An incomplete set hides the bonus icon and shows the bonus background
					// instead of the item's sprite.
					SetBonusCosmeticItem(false, true, false, bonusCosmeticItemDisplay, null, a_dataItem.BonusCosmeticBackgroundSprite);
				}
				else if (a_dataItem.isSetComplete && a_dataItem.isTapToUnlockBonusCosmeticEnabled)
				{
					// A complete set with tap-to-unlock enabled shows the icon and also the
					// tap-to-unlock button.
					SetBonusCosmeticItem(true, true, true, bonusCosmeticItemDisplay, a_dataItem.CosmeticUIData[i].Sprite);
				}
				else if (a_dataItem.isSetComplete && !a_dataItem.isTapToUnlockBonusCosmeticEnabled)
				{
					SetBonusCosmeticItem(true, true, false, bonusCosmeticItemDisplay, a_dataItem.CosmeticUIData[i].Sprite);
				}
			}

			// Set last, so the equipped marker follows the data for every display type.
			a_itemDisplayContainers[i].Equipped.enabled = a_dataItem.CosmeticUIData[i].IsEquipped;
		}
	}

	/// <summary>
	/// The icon sprite is always overwritten, so it becomes null when no sprite is passed; the
	/// background is replaced only when a sprite is given. The buttons are shown or hidden through
	/// their GameObjects, unlike the select button's enabled flag in PopulateCosmeticItems.
	/// </summary>
	void SetBonusCosmeticItem(bool a_iconEnabled, bool a_selectButtonState, bool a_tapToUnlockButtonState, BonusCosmeticItemDisplay a_bonusCosmeticItemDisplay, Sprite a_iconSprite = null, Sprite a_backgroundSprite = null)
	{
		a_bonusCosmeticItemDisplay.Icon.enabled = a_iconEnabled;
		a_bonusCosmeticItemDisplay.Icon.sprite = a_iconSprite;

		if (a_backgroundSprite)
		{
			a_bonusCosmeticItemDisplay.Background.sprite = a_backgroundSprite;
		}

		a_bonusCosmeticItemDisplay.SelectButton.gameObject.SetActive(a_selectButtonState);
		a_bonusCosmeticItemDisplay.TapToUnlockButton.gameObject.SetActive(a_tapToUnlockButtonState);
	}

	/// <summary>
	/// Rebinds the bonus animation on every group.
	/// </summary>
	public void CosmeticTabPressed()
	{
		foreach (var cosmeticGroup in m_cosmeticGroups)
		{
			cosmeticGroup.BonusCosmeticAnimationHelper.RebindAnimation();
		}
	}

	void HideAllCosmeticItemDisplays(List<CosmeticItemDisplay> a_itemDisplayContainers)
	{
		foreach (var item in a_itemDisplayContainers)
		{
			item.gameObject.SetActive(false);
		}
	}
}
