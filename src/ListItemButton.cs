/*
 * Component whose Start and Update are empty, so it keeps no state and adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemButton : MonoBehaviour
{
  private void Start()
  {
  }

  private void Update()
  {
  }
}
