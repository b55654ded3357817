/*
 * A label over a background renderer. Setting text only stores it in the label until the label's
 * Commit, and Awake logs a missing reference for either field.
 */
using UnityEngine;

namespace TordeRel
{
    public class MessageBox : MonoBehaviour
    {
        public TextLabel label;
        public Renderer backgroundSprite;

        public string text { set { label.text = value; } }

        protected virtual void Awake()
        {
            ReferenceChecker.Check(gameObject, label);
            ReferenceChecker.Check(gameObject, backgroundSprite);
        }
    }
}
