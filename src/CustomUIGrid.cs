/*
 * Lays out the direct, active children of this RectTransform as square cells in a fixed number of
 * columns, filling rows left to right from the top left with padding and spacing. With
 * PREFERRED_SIZE vertical fit, it sets its own height from the row count. Layout runs only in
 * OnEnable, which ExecuteInEditMode also triggers in the editor. A ContentSizeFitter on the parent
 * is switched off while sizes change and switched back on afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CustomUIGrid : MonoBehaviour
{
  [System.Serializable]
  public class Padding
  {
    public float m_left;
    public float m_right;
    public float m_top;
    public float m_bottom;
  }

  public float m_spacing;

  public enum Fit
  {
    UNCONSTRAINED, MIN_SIZE, PREFERRED_SIZE
  }

  public Fit m_horizontalFit;
  public Fit m_verticalFit;
  public Padding m_padding = new Padding();
  public int m_collumnCount = 4;

  private RectTransform[] m_childRects = new RectTransform[0];
  private RectTransform m_rectTransform;
  private ContentSizeFitter m_contentSizeFitter;

  private void OnEnable()
  {
    UpdateLayout();
  }

  private void UpdateLayout()
  {
    // The child list is read again on each layout, so a child swapped at the same count is seen.
    m_childRects = GetComponentsInChildren<RectTransform>();

    if (m_rectTransform == null)
    {
      m_rectTransform = GetComponent<RectTransform>();
    }

    // The parent must exist, since parent.GetComponent is called on it without a check.
    if (m_rectTransform.parent.GetComponent<ContentSizeFitter>() != null)
    {
      m_contentSizeFitter = m_rectTransform.parent.GetComponent<ContentSizeFitter>();
    }

    // turn off content size filter to avoid weird bugs :( 
    if (m_contentSizeFitter != null)
      m_contentSizeFitter.enabled = false;

    float width = m_rectTransform.sizeDelta.x;
    // Example: width 400, padding 10 and 10, spacing 8, 4 columns gives (400 − 20 − 24) / 4 = 89.
    float itemWidth = (width - m_padding.m_left - m_padding.m_right - m_spacing * (m_collumnCount - 1)) / m_collumnCount;

    float height = m_rectTransform.sizeDelta.y;
    float itemHeight = (height - m_padding.m_top - m_padding.m_bottom - m_spacing * (m_collumnCount - 1)) / m_collumnCount;

    int currentCollumn = 0;
    int verticalCount = 0;

    for (int i = 0; i < m_childRects.Length; i++)
    {
      // GetComponentsInChildren also returns this object and deeper descendants; only direct,
      // active children get a cell.
      if ((m_childRects[i] == m_rectTransform) || (m_childRects[i].parent != transform) || (!m_childRects[i].gameObject.activeInHierarchy))
      {
        continue;
      }

      RectTransform rect = m_childRects[i];

      // Anchoring at the top left makes anchoredPosition measure from that corner, so y values
      // below it are negative.
      rect.anchorMin = new Vector2(0, 1);
      rect.anchorMax = new Vector2(0, 1);

      Vector2 pos = Vector2.zero;
      // This is the cell centre. With itemWidth 89, left padding 10 and spacing 8, column 2 gives
      // 89 × 2 + 10 + 44.5 + 16 = 248.5.
      pos.x = itemWidth * currentCollumn + m_padding.m_left + itemWidth / 2;
      pos.x += m_spacing * currentCollumn;

      // Rows step by itemWidth too, so every cell is square.
      pos.y = -itemWidth * verticalCount - m_padding.m_top - itemWidth / 2;
      pos.y -= m_spacing * verticalCount;

      rect.anchoredPosition = pos;
      rect.sizeDelta = new Vector2(itemWidth, itemWidth);

      currentCollumn++;
      if (currentCollumn >= m_collumnCount)
      {
        currentCollumn = 0;
        verticalCount++;
      }
    }

    // This turns the loop counter into the ceiling of children over columns. With 8 children and 4
    // columns: 2, then 1, then 2. With 6: 1, then 2. With none: 0, then −1, then 0.
    if (currentCollumn == 0)
    {
      verticalCount--;
    }

    if (currentCollumn < m_collumnCount)
    {
      verticalCount++;
    }

    Vector2 targetSize = m_rectTransform.sizeDelta;

    if (m_verticalFit == Fit.PREFERRED_SIZE)
    {
      // Height is the column pitch without spacing times the row count. For example, (400 − 20) /
      // 4 = 95, and 2 rows gives 190.
      targetSize.y = ((width - m_padding.m_left - m_padding.m_right) / m_collumnCount) * verticalCount;
    }

    m_rectTransform.sizeDelta = targetSize;

    if (m_contentSizeFitter != null)
      m_contentSizeFitter.enabled = true;
  }
}
