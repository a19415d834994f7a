using UnityEngine;

/// <summary>
/// Sets the offsets from fractions of the parent's local rect every frame, so the parent's size
/// always drives this one.
/// </summary>
[ExecuteInEditMode]
public class CustomUILayout : MonoBehaviour
{
  [SerializeField]
  private float m_leftAnchor;
  /// <summary>
  /// Right and bottom fractions default to 1, so defaults give the full parent span.
  /// </summary>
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

    if (m_parentRectTransform == null)
    {
      m_parentRectTransform = m_rectTransform.parent.GetComponent<RectTransform>();
    }

    Vector3[] corners = new Vector3[4];
    // Local corners are ordered bottom-left, top-left, top-right, bottom-right.
    m_parentRectTransform.GetLocalCorners(corners);

    // The plus or minus 0.5 adds to the fraction used, e.g. left 0 is read as 0.5 and right 1 as
    // 0.5.
    float minX = Mathf.LerpUnclamped(corners[0].x, corners[2].x, m_leftAnchor + 0.5f);
    float maxX = Mathf.LerpUnclamped(corners[0].x, corners[2].x, m_rightAnchor - 0.5f);
    float maxY = Mathf.LerpUnclamped(corners[0].y, corners[1].y, m_topAnchor - 0.5f);
    float minY = Mathf.LerpUnclamped(corners[0].y, corners[1].y, m_bottomAnchor + 0.5f);

    // Offsets are added to the anchors; the values here are parent local positions, so they match
    // only for a centred anchor.
    m_rectTransform.offsetMin = new Vector2(minX, minY);
    m_rectTransform.offsetMax = new Vector2(maxX, maxY);
  }
}
