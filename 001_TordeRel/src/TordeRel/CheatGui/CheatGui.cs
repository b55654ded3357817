using UnityEngine;

namespace TordeRel.CheatGui
{
    /// <summary>
    /// The cheat panel; switched on and off through enabled.
    /// </summary>
    public class CheatGui : MonoBehaviour
    {
    }
}
