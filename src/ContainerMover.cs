using UnityEngine;

/// <summary>
/// Scrolls the VIP map so that a level's section sits where level 1's does.
/// </summary>
public class ContainerMover : MonoBehaviour
{
    [SerializeField] private Transform m_container;
    [SerializeField] private float m_sectionSpacing = 300f;

    public void PositionContainer(int a_level)
    {
        Vector3 temp_position = m_container.localPosition;
        m_container.localPosition = new Vector3(temp_position.x, -(a_level - 1) * m_sectionSpacing, temp_position.z);
    }
}
