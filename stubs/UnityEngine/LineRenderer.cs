// Stand-in for Unity's UnityEngine.LineRenderer: a line through a list of points.
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[0];

        public int positionCount
        {
            get { return m_positions.Length; }
            set { Array.Resize(ref m_positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_positions[index] = position;
        }
    }
}
