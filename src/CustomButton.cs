/*
 * A button-like pointer handler. It drives an optional Animator through two bool parameters and
 * invokes m_onClick only when the pointer is released while still over the object. With
 * m_usesScrollRect set, drag events go to the parent ScrollRect found in OnEnable, so a scroll
 * list stays draggable when the drag starts on the button. The press and hover flags let leaving
 * and re-entering while held restore the pressed look.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[ExecuteInEditMode]
public class CustomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{

  private Animator m_animator;
  [SerializeField]
  private string m_normal = "Normal";
  [SerializeField]
  private string m_pressed = "Pressed";
  [SerializeField]
  private bool m_usesScrollRect;
  private ScrollRect m_scrollRect;
  public UnityEvent m_onClick;

  private bool m_mouseOver;
  private bool m_mouseDown;

  private void OnEnable()
  {
    if (m_animator == null)
    {
      m_animator = GetComponent<Animator>();
    }

    // The ScrollRect is looked up once and cached; if no parent has one it stays null and all drag
    // forwarding is skipped.
    if ((m_usesScrollRect) && (m_scrollRect == null))
    {
      m_scrollRect = GetComponentInParent<ScrollRect>();
    }
  }

  public void OnPointerDown(PointerEventData a_eventData)
  {
    m_mouseDown = true;
    if (m_animator != null)
    {
      m_animator.SetBool(m_pressed, true);
      m_animator.SetBool(m_normal, false);
    }
  }

  public void OnPointerUp(PointerEventData a_eventData)
  {
    m_mouseDown = false;
    // A release after the pointer has left does not click; OnPointerExit has already reset the
    // animation.
    if (m_mouseOver)
    {
      if (m_animator != null)
      {
        m_animator.SetBool(m_pressed, false);
        m_animator.SetBool(m_normal, true);
      }

      // Any drag on the scroll rect is ended before the click fires.
      if (m_scrollRect != null)
        m_scrollRect.OnEndDrag(a_eventData);

      m_onClick.Invoke();
    }
  }

  public void OnPointerExit(PointerEventData a_eventData)
  {
    // m_mouseDown is left as it is, so re-entering while still held shows the pressed state again.
    m_mouseOver = false;
    if (m_animator != null)
    {
      m_animator.SetBool(m_pressed, false);
      m_animator.SetBool(m_normal, true);
    }
  }

  public void OnPointerEnter(PointerEventData a_eventData)
  {
    m_mouseOver = true;
    // Hovering without a press keeps the normal state.
    if ((m_animator != null) && (m_mouseDown))
    {
      m_animator.SetBool(m_pressed, true);
      m_animator.SetBool(m_normal, false);
    }
  }

  public void OnBeginDrag(PointerEventData a_eventData)
  {
    if (m_scrollRect != null)
      m_scrollRect.OnBeginDrag(a_eventData);
  }

  public void OnDrag(PointerEventData a_eventData)
  {
    if (m_scrollRect != null)
      m_scrollRect.OnDrag(a_eventData);
  }

  public void OnEndDrag(PointerEventData a_eventData)
  {
    if (m_scrollRect != null)
      m_scrollRect.OnEndDrag(a_eventData);
  }
}
