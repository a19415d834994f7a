using UnityEngine;

/// <summary>
/// On the start and end prefabs: the renderers whose materials MapGenerator sets from the
/// environment.
/// </summary>
public class StartEndMaterialUpdater : MonoBehaviour
{
    [SerializeField] private MeshRenderer m_topMeshRenderer;
    [SerializeField] private MeshRenderer m_frontMeshRenderer;
    [SerializeField] private MeshRenderer m_topStartEndMeshRenderer;

    public MeshRenderer TopMeshRenderer
    {
        get { return m_topMeshRenderer; }
    }

    public MeshRenderer FrontMeshRenderer
    {
        get { return m_frontMeshRenderer; }
    }

    public MeshRenderer TopStartEndMeshRenderer
    {
        get { return m_topStartEndMeshRenderer; }
    }
}
