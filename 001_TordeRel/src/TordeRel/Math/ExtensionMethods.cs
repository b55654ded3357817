using UnityEngine;

namespace TordeRel.Math
{
    public static class ExtensionMethods
    {
        // Unclamped, unlike Mathf.InverseLerp: values outside a..b give results outside 0..1.
        public static float InverseLerp(float a, float b, float value)
        {
            return (value - a) / (b - a);
        }

        public static Vector2 XY(this Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }
}
