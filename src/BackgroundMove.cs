/*
 * Moves a UI element sideways at a quarter of another content area's horizontal offset, so it
 * trails that content like a parallax layer.
 */
using UnityEngine;

public class BackgroundMove : MonoBehaviour 
{
	[SerializeField]
	private RectTransform m_areaContent;

	private RectTransform m_rectTransform;

	private float m_startX;

	private Vector3 m_tempPos;

	private void Awake ()
	{
		m_rectTransform = GetComponent<RectTransform>();
		m_startX = m_rectTransform.anchoredPosition.x;
	}

	private void LateUpdate ()
	{
		// Runs every frame and keeps this element's own y. Example: content at x -400 puts this
		// element at m_startX - 100.
		m_rectTransform.anchoredPosition = new Vector2(m_startX + (m_areaContent.anchoredPosition.x / 4), m_rectTransform.anchoredPosition.y);
	}
}
