/*
 * Shows or hides the page image's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaginationPage : MonoBehaviour
{
	[SerializeField] Image m_pageImage;

	public void ChangePageState(bool a_state)
	{
		m_pageImage.gameObject.SetActive(a_state);
	}
}
