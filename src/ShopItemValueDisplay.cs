/*
 * Label wrapper the shop cards use to set one price, banner or timer text.
 */
using TMPro;
using UnityEngine;

public class ShopItemValueDisplay : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_valueText;

	public void SetTextField(string a_value)
    {
		m_valueText.text = a_value;
    }
}
