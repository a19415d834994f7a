/*
 * Displays one loot item as an ad offer, a cosmetic with an equip button or a currency amount, and
 * plays its reveal animations. When MysteryLootIn finishes, the event handler picks the free or
 * the normal idle trigger by checking whether the ad sprite is showing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LootBoxItemDisplay : MonoBehaviour
{
	[SerializeField]
	private Image m_itemImage;

	[SerializeField]
	private GameObject m_adButton;

	[SerializeField]
	private GameObject m_moreLootText;

	[SerializeField]
	private Button m_equipButton;

	[SerializeField]
	private TextMeshProUGUI m_amountText;

	[SerializeField]
	private Sprite m_adSprite;

	private Animator m_animator;

	private int m_mysteryLootInHash = Animator.StringToHash("MysteryLootIn");
	private int m_freeLootHash = Animator.StringToHash("FreeLoot");
	private int m_lootIdleHash = Animator.StringToHash("LootIdle");

	private void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	public void SetLootUIDataItem(LootUIDataItem a_dataItem)
	{
		if (a_dataItem.HasAd)
		{
			m_itemImage.sprite = m_adSprite;
		}
		else
		{
			m_itemImage.sprite = a_dataItem.Sprite;
		}

		// The three kinds exclude each other. An ad wins, then any CosmeticType other than NONE
		// makes a cosmetic, and anything else is currency. Example: HasAd false with NONE gives
		// currency.
		bool hasCosmetic = !a_dataItem.HasAd && a_dataItem.CosmeticType != CosmeticType.NONE;
		bool hasCurrency = !a_dataItem.HasAd && !hasCosmetic;

		if (hasCurrency)
		{
			// Only currency items write the amount. Other kinds keep the old text, which is hidden
			// below.
			m_amountText.text = a_dataItem.AmountText;
		}

		m_adButton.SetActive(a_dataItem.HasAd);
		m_moreLootText.SetActive(a_dataItem.HasAd);

		m_equipButton.gameObject.SetActive(hasCosmetic);
		m_equipButton.interactable = !a_dataItem.IsEquipped;
		m_amountText.gameObject.SetActive(hasCurrency);
	}

	public void TriggerMysteryLootIn()
	{
		m_animator.SetTrigger(m_mysteryLootInHash);
	}

	public void TriggerLootIdleAnimation(bool a_isFreeLoot)
	{
		if (a_isFreeLoot)
		{
			m_animator.SetTrigger(m_freeLootHash);
		}
		else
		{
			m_animator.SetTrigger(m_lootIdleHash);
		}
	}

	public void MechAnimEvent_OnMysteryLootInFinished()
	{
		// The sprite stands for HasAd as set by SetLootUIDataItem, so that call must come before
		// the animation ends.
		if (m_itemImage.sprite == m_adSprite)
		{
			TriggerLootIdleAnimation(true);
		}
		else
		{
			TriggerLootIdleAnimation(false);
		}
	}
}
