/*
 * Turns presses on four cosmetic tabs into a CosmeticTabPressed event carrying the matching
 * CosmeticType, and marks the current tab by making its button non-interactable. Each press
 * handler raises the event with a fixed type, and does nothing when there are no subscribers.
 * SetActive is what changes the buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CosmeticTabs : MonoBehaviour
{
	public event Action<CosmeticType> CosmeticTabPressed;

	[SerializeField] Button m_skinsTabButton;
	[SerializeField] Button m_wheelsTabButton;
	[SerializeField] Button m_toppersTabButton;
	[SerializeField] Button m_trailsTabButton;

	public void OnSkinsPressed()
	{
		CosmeticTabPressed?.Invoke(CosmeticType.SKINS);
	}

	public void OnWheelsPressed()
	{
		CosmeticTabPressed?.Invoke(CosmeticType.WHEELS);
	}

	public void OnToppersPressed()
	{
		CosmeticTabPressed?.Invoke(CosmeticType.TOPPERS);
	}

	public void OnTrailsPressed()
	{
		CosmeticTabPressed?.Invoke(CosmeticType.TRAILS);
	}

	/// <summary>
	/// All four buttons are re-enabled first, so after any call at most one tab is disabled; a type
	/// with no case here leaves all four interactable.
	/// </summary>
	public void SetActive(CosmeticType a_cosmeticType)
	{
		SetAllInteractable();

		switch (a_cosmeticType)
		{
			case CosmeticType.SKINS:
				m_skinsTabButton.interactable = false;
				break;
			case CosmeticType.TOPPERS:
				m_toppersTabButton.interactable = false;
				break;
			case CosmeticType.WHEELS:
				m_wheelsTabButton.interactable = false;
				break;
			case CosmeticType.TRAILS:
				m_trailsTabButton.interactable = false;
				break;
			default:
				break;
		}
	}

	void SetAllInteractable()
	{
		m_skinsTabButton.interactable = true;
		m_wheelsTabButton.interactable = true;
		m_toppersTabButton.interactable = true;
		m_trailsTabButton.interactable = true;
	}
}
