/*
 * Base for a clickable control whose click opens a popup that a subclass supplies.
 */
namespace GDPR_Manager
{
    using UnityEngine;

    public abstract class GDPROptOut : MonoBehaviour
    {
        public void OnClick()
        {
            OpenPopup();
        }

        protected abstract void OpenPopup();
    }
}
