/*
 * Shows the booster token count and a time string, switching between a countdown with a clock icon
 * and a label for when all timed boosters are held.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class BoosterTokenPanel : MonoBehaviour 
{
	[SerializeField]
	private TextMeshProUGUI m_timeText;

	[SerializeField]
	private TextMeshProUGUI m_tokensText;

	[SerializeField]
	private TextMeshProUGUI m_boostersFullText;

	[SerializeField]
	private GameObject m_clock;


	public void Populate(string a_time, int a_tokens, bool a_hasAllTheTimedTokenBoosters)
	{
		// When all timed token boosters are held, a_time goes to the full label and the countdown
		// text and clock are hidden. Otherwise the reverse applies.
		if (a_hasAllTheTimedTokenBoosters) 
		{
			m_timeText.enabled = false;
			m_boostersFullText.enabled = true;
			m_boostersFullText.text = a_time;
			m_clock.SetActive(false);
		}
		
		if(!a_hasAllTheTimedTokenBoosters) 
		{
			m_timeText.enabled = true;
			m_boostersFullText.enabled = false;
			m_timeText.text = a_time;
			m_clock.SetActive(true);
		}

		m_timeText.text = a_time;
		m_tokensText.text = a_tokens.ToString();
	}
}
