// Stand-in for Unity: the renderer, text, camera, particle, material and games-service types the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;

        /// <summary>
        /// As an unrotated orthographic camera; the screen z is a distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Set by the host.
        /// </summary>
        public int particleCount;

        public bool IsAlive() { return particleCount > 0; }
    }

    public class Material : Object
    {
    }

    /// <summary>
    /// The platform's games service: keeps each reported score under its leaderboard id.
    /// </summary>
    public static class Social
    {
        public static Dictionary<string, long> reportedScores = new Dictionary<string, long>();
        public static int achievementsShown;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reportedScores[board] = score;
            callback?.Invoke(true);
        }

        public static void ShowAchievementsUI()
        {
            achievementsShown++;
        }
    }
}
