using UnityEngine;

namespace TordeRel
{
    /// <summary>
    /// Holds text and color until Commit applies them to the TextMesh on this GameObject.
    /// </summary>
    public class TextLabel : MonoBehaviour
    {
        public string text;
        public Color color = Color.white;

        public void Commit()
        {
            TextMesh mesh = GetComponent<TextMesh>();
            mesh.text = text;
            mesh.color = color;
        }
    }
}
