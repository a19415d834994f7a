/*
 * Game-over retry prompt. It turns its content on each time it is enabled and passes Yes and No
 * presses on to subscribers as events.
 */
using System;
using TMPro;
using UnityEngine;

public class GameOverRetryPanel : MonoBehaviour
{
    #region Protected Memebers

    [SerializeField] protected GameObject m_gameOverContent;

    #endregion

    #region Events

    public event Action YesPressed;
    public event Action NoPressed;

    #endregion

    #region Monobehaviours

    protected virtual void OnEnable()
    {
        m_gameOverContent.SetActive(true);
    }

    #endregion

    #region Public Methods

    public virtual void OnYesPress()
    {
        // With no subscriber, a press does nothing.
        if (YesPressed != null)
        {
            YesPressed();
        }
    }

    public virtual void OnNoPress()
    {
        if (NoPressed != null)
        {
            NoPressed();
        }
    }

    #endregion
}
