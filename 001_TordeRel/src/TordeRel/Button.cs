using UnityEngine;

namespace TordeRel
{
    /// <summary>
    /// Passes Unity's mouse messages to its handler, when set.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public ButtonHandler handler;

        private void OnMouseUpAsButton()
        {
            if (handler) handler.OnButtonPressed(this);
        }

        private void OnMouseEnter()
        {
            if (handler) handler.OnButtonEntered(this);
        }

        private void OnMouseExit()
        {
            if (handler) handler.OnButtonExited(this);
        }
    }
}
