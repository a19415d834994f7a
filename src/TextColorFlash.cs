/*
 * Each frame colours the sibling Text from a gradient sampled at the absolute sine of time times
 * speed. The colour sweeps from the gradient's start to its end and back, reaching the start again
 * every π divided by speed seconds, about 1.57 at speed 2.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextColorFlash : MonoBehaviour
{
    [SerializeField]
    private Gradient m_gradient;
    [SerializeField, Range(1f, 50f)]
    private float m_speed;
    private Text m_targetText;

    private void Awake()
    {
        m_targetText = GetComponent<Text>();
    }

    private void Update()
    {
        m_targetText.color = m_gradient.Evaluate(Mathf.Abs(Mathf.Sin(Time.time * m_speed)));
    }
}
