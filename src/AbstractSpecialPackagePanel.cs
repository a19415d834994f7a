/*
 * Base for popup panels that hide themselves and tell listeners which SpecialPackagePanel kind was
 * closed.
 */
using System;
using UnityEngine;

public abstract class AbstractSpecialPackagePanel : MonoBehaviour 
{
	public event Action<SpecialPackagePanel> CloseButtonPressed;

	protected void Close(SpecialPackagePanel a_panelType)
	{
		gameObject.SetActive(false);

		if (CloseButtonPressed != null)
		{
			CloseButtonPressed(a_panelType);
		}
	}
}
