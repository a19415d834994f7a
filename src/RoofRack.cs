/*
 * Raises OnRoofRackCollision when a 2D trigger touches a collider on a layer in the road mask, but
 * only if a listener is attached.
 */
using System;
using UnityEngine;

public class RoofRack : MonoBehaviour
{
	private int m_roadLayerMask;
	public event Action OnRoofRackCollision;

	private void Awake()
	{
		m_roadLayerMask = LayerMask.GetMask(GameConstants.ROADMASK);
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (((1 << collider.gameObject.layer) & m_roadLayerMask) != 0 && this.OnRoofRackCollision != null)
		{
			this.OnRoofRackCollision();
		}
	}
}
