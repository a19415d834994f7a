/*
 * Shows one upgrade type's token progress as an icon fill that eases toward owned/cost, and plays
 * a shine animation once the fill is full. SetTokens sets the target and restarts the easing
 * clock. Update moves the fill each frame and refreshes the shine flag, while a repeating invoke
 * fires the shine trigger only when that flag is set.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeItemDisplay : MonoBehaviour
{
	[SerializeField] public float m_duration = 3;
	[SerializeField] Image m_iconBackground;
	[SerializeField] Image m_iconFill;
	[SerializeField] TextMeshProUGUI m_tokenRequiredText;
	[SerializeField] TextMeshProUGUI m_tokenOwendText;
	[SerializeField] Animator m_animator;
	[SerializeField] List<Sprite> m_iconBackgrounds;
	[SerializeField] List<Sprite> m_iconFills;
	[SerializeField] AnimationClip m_shineAnimationClip;

	float m_targetFillAmount;
	float m_startTime;
	bool m_isShinning;
	bool m_isShineEnabled;
	int m_timeToWaitBeforeShining;

	readonly int m_shineInOutAnimationBool = Animator.StringToHash("ShineInOut");
	readonly int m_activateShineAnimationTrigger = Animator.StringToHash("ActivateShine");

	void OnEnable()
	{
		UpdateShine();

		// The first call comes after m_timeToWaitBeforeShining seconds, which stays at its default
		// of 0 here, and then repeats once per shine clip length. OnDisable cancels it, so
		// enabling again does not stack repeats.
		InvokeRepeating(nameof(SetActivateShine), m_timeToWaitBeforeShining, m_shineAnimationClip.length);
	}

	void OnDisable() => CancelInvoke();

	/// <summary>
	/// Owned is clamped to cost only for the fill, and the text shows the raw count: cost 10 and
	/// owned 15 give a full fill and "15/" "10"; cost 0 gives a fill target of 0.
	/// </summary>
	public void SetTokens(int a_tokenCost, int a_tokensOwned)
	{
		int ownedWithLimit = a_tokensOwned;
		int costEX = a_tokenCost;

		if (ownedWithLimit > costEX)
		{
			ownedWithLimit = costEX;
		}

		m_startTime = Time.time;

		m_targetFillAmount = Mathf.InverseLerp(0, costEX, ownedWithLimit);
		m_tokenOwendText.text = a_tokensOwned + "/";
		m_tokenRequiredText.text = a_tokenCost.ToString();
	}

	public void SetBackground(UpgradeType a_upgradeType)
	{
		// The enum value is used as a list index, so both sprite lists need an entry at every
		// UpgradeType value used.
		m_iconBackground.sprite = m_iconBackgrounds[(int)a_upgradeType];
		m_iconFill.sprite = m_iconFills[(int)a_upgradeType];
	}

	public void SetFill(Sprite a_sprite)
	{
		m_iconFill.sprite = a_sprite;
	}

	void ShineInEnabled(bool a_isEnabled)
	{
		m_animator.SetBool(m_shineInOutAnimationBool, a_isEnabled);
	}

	void Update()
	{	
		// SmoothStep clamps its step to 0..1 and eases from the current fill, so the fill lands
		// exactly on the target once m_duration seconds have passed since SetTokens.
		float time = (Time.time - m_startTime) / m_duration;

		m_iconFill.fillAmount = Mathf.SmoothStep(m_iconFill.fillAmount, m_targetFillAmount, time);

		UpdateShine();
	}

	void SetActivateShine()
	{
		if (m_isShineEnabled)
		{
			m_animator.ResetTrigger(m_activateShineAnimationTrigger);
			m_animator.SetTrigger(m_activateShineAnimationTrigger);
		}
	}

	void UpdateShine()
	{
		// Shine needs a full target and a fill that has reached it; a partly filled icon never
		// shines.
		m_isShineEnabled = m_targetFillAmount >= 1f && Mathf.Approximately(m_iconFill.fillAmount, m_targetFillAmount);

		ShineInEnabled(m_isShineEnabled);
	}
}
