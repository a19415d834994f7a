/*
 * Moves the page container vertically, using the reference dot's height and the layout group's
 * spacing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaginationDisplay : MonoBehaviour
{
	[SerializeField] GameObject m_paginationContainer;
	[SerializeField] RectTransform m_paginationReferenceDot;
	[SerializeField] VerticalLayoutGroup m_pageContainer;

	public void SetUpPagination()
	{
		float pages = 3f;
		float sectionSize = 2.0f;
		float distance = m_paginationReferenceDot.rect.height;
		var t = m_pageContainer.transform;
		float spacing = m_pageContainer.spacing;

		// With spacing 10 and a dot height of 20, y becomes (10 + 20) * (3 / 2) + 10 = 55; x is
		// kept and z becomes 0.
		t.localPosition = new Vector3(t.localPosition.x, (spacing + distance) * (pages / sectionSize) + spacing);
	}

	List<PaginationPage> GetAllPages()
	{
		var pages = new List<PaginationPage>();

		GetComponentsInChildren(true, pages);

		return pages;
	}
}
