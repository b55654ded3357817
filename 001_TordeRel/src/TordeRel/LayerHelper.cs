/*
 * Builds a layer bit mask from layer names by turning each name's layer index into one set bit and
 * OR-ing the bits together.
 */
using UnityEngine;

namespace TordeRel
{
    public static class LayerHelper
    {
        [System.Obsolete("User LayerMask.GetMask instead")]
        static int NameToLayerBitMask(string name)
        {
            int layer = LayerMask.NameToLayer(name);
            if (layer < 0)
            {
                Debug.LogError($"Layer with name {name.Quoted()} does not exist");
                // An unknown name logs an error and yields 0, so it adds no bit to the combined
                // mask.
                return 0;
            }
            else
            {
                // For example, layer 5 becomes 1 << 5 = 32.
                return 1 << layer;
            }
        }

        [System.Obsolete("User LayerMask.GetMask instead")]
        public static int NamesToLayerMask(params string[] names)
        {
            int mask = 0;
            foreach (var name in names)
            {
                mask = mask | NameToLayerBitMask(name);
            }

            return mask;
        }
    }
}
