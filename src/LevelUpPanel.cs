/*
 * Level-up popup. Enabling it turns on an interaction blocker and hides its visuals, and after a
 * delay a coroutine shows them, fires the In trigger and raises ShowLevelup. SetItems fills the
 * level, text and sprite. GoHome only raises HideLevelup and leaves hiding the panel to listeners.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPanel : MonoBehaviour 
{
	[SerializeField] private TextMeshProUGUI m_levelAmount;
	[SerializeField] private TextMeshProUGUI m_unlockedText;
	[SerializeField] private Image m_unlockImage;

	[SerializeField]
	private GameObject m_backgroundInteractionBlocker;

	[SerializeField]
	private GameObject m_background;

	[SerializeField]
	private GameObject m_scaleContainer;

	[SerializeField]
	private GameObject m_gemIcon;

	[SerializeField]
	private TextMeshProUGUI m_plusGemAmount;

	private Animator m_animator;

	private int m_triggerInHash = Animator.StringToHash("In");

	private MessageService m_messageService;

	/// <summary>
	/// Seconds between enabling the panel and showing its content. During this time only the
	/// blocker is visible.
	/// </summary>
	private float m_waitForSeconds = 1;

	public event Action HideLevelup;
	public event Action ShowLevelup;

	private void Awake ()
	{
		m_animator = GetComponent<Animator>();
		m_messageService = ServiceLocator.GetService<MessageService>();
	}

	public void GoHome()
	{
		if(HideLevelup != null)
		{
			HideLevelup();
		}
	}

	public void SetItems(UpgradeUIDataItem a_upgradeUIDataItem)
	{
		// The gem reward widgets are hidden here, and nothing in this class turns them back on.
		m_gemIcon.SetActive(false);
		m_plusGemAmount.gameObject.SetActive(false);

		m_levelAmount.text = a_upgradeUIDataItem.UnlockLevel.ToString();
		m_unlockedText.text = a_upgradeUIDataItem.TopButtonText;
		m_unlockImage.sprite = a_upgradeUIDataItem.ButtonSprite;
	}

	private void OnEnable()
	{
		m_backgroundInteractionBlocker.SetActive(true);

		m_background.SetActive(false);
		m_scaleContainer.SetActive(false);

		// The coroutine runs on this component, so disabling the panel during the delay stops it
		// and ShowLevelup is not raised.
		StartCoroutine(DelayedShow());
	}

	private IEnumerator DelayedShow()
	{
		yield return new WaitForSeconds(m_waitForSeconds);

		m_background.SetActive(true);
		m_scaleContainer.SetActive(true);
		m_animator.SetTrigger(m_triggerInHash);

		if (ShowLevelup != null)
		{
			ShowLevelup();
		}
	}
}
