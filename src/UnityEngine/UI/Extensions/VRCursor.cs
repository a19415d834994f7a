/*
 * Each frame, moves this object to the scaled mouse position and publishes it to VRInputModule. It
 * also tracks the last trigger collider entered and submits that collider's object on left click.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour {

	    public float xSens;
	    public float ySens;
	    Collider currentCollider;
	
	    // Update is called once per frame
	    void Update () {
		    Vector3 touchPosition;
		    touchPosition.x = (Input.mousePosition.x) * xSens;
		    // For example, mouse y 100 with ySens 0.02 gives 2 - 1 = 1, and z keeps the current
		    // depth.
		    touchPosition.y = (Input.mousePosition.y) * ySens - 1;
		    touchPosition.z = transform.position.z;
            
            transform.position = touchPosition;


            VRInputModule.cursorPosition = transform.position;

            if (Input.GetMouseButtonDown(0) && currentCollider)
		    {
                VRInputModule.PointerSubmit(currentCollider.gameObject);
		    }
	
	    }

	    void OnTriggerEnter(Collider other)
	    {
		    VRInputModule.PointerEnter(other.gameObject);
		    currentCollider = other;
        }

	    void OnTriggerExit(Collider other)
	    {
		    VRInputModule.PointerExit(other.gameObject);
		    // Any exit clears the target, so clicks submit nothing until another trigger is
		    // entered.
		    currentCollider = null;
        }
    }
}
