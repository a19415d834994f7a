/*
 * Holds a skin index and a layer index as public fields.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SaveLayer : MonoBehaviour
{
	public int m_thisSkinIndex;

	public int m_thisLayerIndex;
}
