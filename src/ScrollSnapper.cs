using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[AddComponentMenu("Layout/Extensions/Scroll Snapper")]
[RequireComponent(typeof(ScrollRect))]
public class ScrollSnapper : MonoBehaviour
{
    [SerializeField]
    private ScrollRect m_scrollrect;

    // The List Container Object
    [SerializeField]
    private RectTransform m_screensContainer;

    // Optional LayoutGroup To Aid With Page Calculations
    [SerializeField]
    private VerticalLayoutGroup m_verticleLayoutGroup;

    // Coroutine containing snap animation stops when user inputs
    private Coroutine m_snappingCoroutine = null;

    // Child Anchor Point Relative To The Parents
    private Vector2 m_childAnchorPoint;

    // How Many Screens/Panels
    private int m_screens = 1;

    private void Awake()
    {
        m_screensContainer = m_scrollrect.content;

        // The target is 500 units below the container's current world position. It is read after
        // the field is replaced by the scroll rect's content, and the coroutine runs up to its
        // first yield inside StartCoroutine.
        m_snappingCoroutine = StartCoroutine(SnapToNearestChild(new Vector3(m_screensContainer.transform.position.x, m_screensContainer.transform.position.y - 500)));

        m_childAnchorPoint = new Vector2(0.5f, 0.5f);

        DistributePages();
    }

    // Update is called once per frame
    void Update()
    {
    }

    #region SnapToNearestChild

    IEnumerator SnapToNearestChild(Vector3 a_targetPos)
    {
        while (!Mathf.Approximately(m_screensContainer.transform.position.y, a_targetPos.y))
        {
            Vector3 currentPos = m_screensContainer.transform.position;
            // Lerp clamps t to 0..1. For example, a target y of 100 and a current y of 400 give t
            // = 0.25, which moves a quarter of the way each frame.
            float t = Mathf.Abs(a_targetPos.y / currentPos.y);

            m_screensContainer.transform.position = Vector3.Lerp(currentPos, a_targetPos, t);

            yield return null;
        }
    }
    #endregion


    #region IPageArrangable

    /// <summary>
    /// This should be called when Scroll Snap is initiated to distribute
    /// the available panels across the available screens. It is also useful
    /// to call if you add more pages at runtime.
    /// </summary>
    public void DistributePages()
    {
        m_screens = m_screensContainer.childCount;

        m_scrollrect.verticalNormalizedPosition = 0;
        var layoutOffset = m_verticleLayoutGroup != null ? m_verticleLayoutGroup.spacing : 0f;
        float totalHeight = 0f;

        var rect = GetComponent<RectTransform>().rect;

        // The cast truncates any fractional height.
        int height = (int)rect.height;

        int lenght = m_screensContainer.transform.childCount;

        // For example, a height of 800, 3 children and spacing of 20 give 800*3 + 20*2 = 2440.
        totalHeight = (height * lenght) + layoutOffset * (lenght - 1);

        m_screensContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(m_screensContainer.GetComponent<RectTransform>().sizeDelta.x, totalHeight);
        // Placing the container at minus half its height centres it vertically.
        m_screensContainer.transform.localPosition = new Vector3(transform.localPosition.x, -totalHeight / 2);
    }
    #endregion
}
