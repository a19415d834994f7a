/*
 * On enable and every LateUpdate, stretches this RectTransform over a fractional region of its
 * parent by setting offsetMin and offsetMax from the parent's local corners. Fractions outside 0
 * to 1 reach past the parent, because the interpolation is unclamped.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CustomUILayout : MonoBehaviour
{
  [SerializeField]
  private float m_leftAnchor;
  [SerializeField]
  private float m_rightAnchor = 1f;
  [SerializeField]
  private float m_topAnchor;
  [SerializeField]
  private float m_bottomAnchor = 1f;

  private RectTransform m_rectTransform;
  private RectTransform m_parentRectTransform;

  private void OnEnable()
  {
    UpdateRectTransform();
  }

  private void LateUpdate()
  {
    UpdateRectTransform();
  }

  private void UpdateRectTransform()
  {
    if (m_rectTransform == null)
    {
      m_rectTransform = GetComponent<RectTransform>();
    }

    // The parent is cached on first use, so after reparenting the old parent's corners are still
    // used.
    if (m_parentRectTransform == null)
    {
      m_parentRectTransform = m_rectTransform.parent.GetComponent<RectTransform>();
    }

    Vector3[] corners = new Vector3[4];
    // GetLocalCorners fills bottom-left, top-left, top-right, bottom-right, so [0] and [2] give
    // the x range and [1] and [0] run from top to bottom.
    m_parentRectTransform.GetLocalCorners(corners);

    // Horizontal fractions run from left to right and vertical fractions from top to bottom, e.g.
    // left 0 is the left edge and bottom 1 the bottom edge.
    float minX = Mathf.LerpUnclamped(corners[0].x, corners[2].x, m_leftAnchor);
    float maxX = Mathf.LerpUnclamped(corners[0].x, corners[2].x, m_rightAnchor);
    float maxY = Mathf.LerpUnclamped(corners[1].y, corners[0].y, m_topAnchor);
    float minY = Mathf.LerpUnclamped(corners[1].y, corners[0].y, m_bottomAnchor);

    // Example: a parent 200 wide centred on its pivot has x from −100 to 100, so a left fraction
    // of 0.25 gives minX −50.
    m_rectTransform.offsetMin = new Vector2(minX, minY);
    m_rectTransform.offsetMax = new Vector2(maxX, maxY);
  }
}
