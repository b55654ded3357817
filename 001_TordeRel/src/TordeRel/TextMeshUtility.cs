using UnityEngine;

namespace TordeRel
{
    public static class TextMeshUtility
    {
        /// <summary>
        /// Puts the label at the background's centre plus offset.
        /// </summary>
        public static void CenterLabelWithScaleWorkaround(Renderer background, TextLabel label, Vector3 offset)
        {
            label.transform.position = background.transform.position + offset;
        }
    }
}
