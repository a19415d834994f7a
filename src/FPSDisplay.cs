/*
 * While m_active is set, draws a smoothed frame rate with IMGUI in the top-left corner. The text
 * height is 2% of the screen height measured once at Start.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    #region Member Variables

    [SerializeField] private bool m_active;

    private float m_deltaTime;
    private GUIStyle m_style;
    private Rect m_rectangle;
    #endregion

    #region Private Methods

    private void Start()
    {
        int w = Screen.width;
        int h = Screen.height;

        m_rectangle = new Rect( 0.0f, 0.0f, w, h * 2 / 100 );
        m_style = new GUIStyle();
        m_style.alignment = TextAnchor.UpperLeft;
        m_style.fontSize = h * 2 / 100;
        m_style.normal.textColor = new Color( 0.0f, 0.0f, 0.5f, 1.0f );
    }

    private void Update()
    {
        if( !m_active )
        {
            return;
        }

        // Exponential moving average: each frame moves 10% of the way toward the latest delta.
        // Example: an average of 0.020 and a frame of 0.030 give 0.021, which OnGUI shows as 48
        // fps.
        m_deltaTime += ( Time.deltaTime - m_deltaTime ) * 0.1f;
    }

    private void OnGUI()
    {
        if( !m_active )
        {
            return;
        }

        float fps = 1.0f / m_deltaTime;
        string text = string.Format( "{0:00}", fps );

		text += " fps";
        GUI.Label( m_rectangle, text, m_style );
    }

    #endregion
}
