/*
 * Draws debug shapes with Debug.DrawLine: an X oriented by an up vector, a polyline through
 * points, and circles approximated by straight segments. Every method carries
 * Conditional("UNITY_EDITOR"), so calls to them are removed from builds where that symbol is not
 * defined. Both circle overloads compute segments+1 points around a center and pass them to
 * DrawLines, which joins consecutive points.
 */
namespace TordeRel
{
    using UnityEngine;
    using System.Diagnostics;
    using Debug = UnityEngine.Debug;

    public static class DebugHelper
    {
        [Conditional("UNITY_EDITOR")]
        public static void DrawX(
            Vector3 position,
            Vector3 up,
            float lineLength,
            Color color,
            float duration = 0f,
            bool depthTest = true)
        {
            float halfLineLength = lineLength / 2f;

            // The rotation maps the Z axis onto up, so the diagonals (1,1,0) and (1,-1,0) lie in
            // the plane perpendicular to up. Each diagonal has length halfLineLength times the
            // square root of two, so each drawn stroke is about 1.41 times lineLength long.
            Quaternion rot = Quaternion.FromToRotation(Vector3.forward, up);
            Vector3 firstDirection = rot * new Vector3(1, 1, 0) * halfLineLength;
            Vector3 secondDirection = rot * new Vector3(1, -1, 0) * halfLineLength;

            Debug.DrawLine(position - firstDirection, position + firstDirection,
                color, duration, depthTest);

            Debug.DrawLine(position - secondDirection, position + secondDirection,
                color, duration, depthTest);
        }

        [Conditional("UNITY_EDITOR")]
        public static void DrawLines(Color color, float duration, params Vector3[] positions)
        {
            // Stops one short of the end so that positions[i + 1] stays in range; n positions give
            // n-1 segments, and fewer than two positions draw nothing.
            for (int i = 0; i < positions.Length - 1; i++)
            {
                Vector3 from = positions[i];
                Vector3 to = positions[i + 1];
                Debug.DrawLine(from, to, color, duration);
            }
        }

        [Conditional("UNITY_EDITOR")]
        public static void DrawCircle(Color color, float duration, Vector3 center, Vector3 localXAxis, Vector3 localYAxis, float radius, int segments)
        {
            float deltaAngle = 360f / segments;

            Vector3[] verts = new Vector3[segments + 1];

            // The extra vertex at 360 degrees lands on the first one, which closes the loop; with
            // 4 segments the angles are 0, 90, 180, 270 and 360.
            for (int i = 0; i < segments + 1; i++)
            {
                float angle = i * deltaAngle;
                // localXAxis and localYAxis are used as given, so the result is a true circle only
                // if they are unit length and perpendicular; otherwise it is skewed or stretched.
                verts[i] = center + localXAxis * Mathf.Cos(angle * Mathf.Deg2Rad) * radius + localYAxis * Mathf.Sin(angle * Mathf.Deg2Rad) * radius;
            }
            DrawLines(color, duration, verts);
        }

        [Conditional("UNITY_EDITOR")]
        public static void DrawCircle(Color color, float duration, Vector3 center, Vector3 normal, float radius, int segments)
        {
            float deltaAngle = 360f / segments;

            var verts = new Vector3[segments + 1];

            Vector3 xAxis = Vector3.right;
            // Swaps the reference axis when normal is exactly right or left, since the cross product
            // would be zero.
            if (Mathf.Abs(Vector3.Dot(xAxis, normal)) == 1f)
            {
                xAxis = Vector3.up;
            }

            // forward is normalized, and right is the cross of normal with forward, so right is
            // unit length only when normal is.
            Vector3 forward = Vector3.Cross(xAxis, normal);
            forward.Normalize();

            Vector3 right = Vector3.Cross(normal, forward);

            for (int i = 0; i < segments + 1; i++)
            {
                float angle = i * deltaAngle;
                verts[i] = center + forward * Mathf.Cos(angle * Mathf.Deg2Rad) * radius + right * Mathf.Sin(angle * Mathf.Deg2Rad) * radius;
            }
            DrawLines(color, duration, verts);
        }
    }
}
