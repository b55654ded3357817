/*
 * Keeps its GameObject alive across scene loads and, unless turned off, wraps the object's name in
 * square brackets so that lookups by the bracketed name find it.
 */
using UnityEngine;

namespace TordeRel
{
    /// <summary>
    /// This behaviour will mark this GameObject as DontDestroyOnLoad().
    /// </summary>
    public class Persistent : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);

            if (useNameConventionWithBrackets)
            {
                gameObject.name = GetPersistentGameObjectName(gameObject);
            }
        }

        public static string GetPersistentGameObjectName(GameObject go)
        {
            // A name already starting with '[' is kept, so "Audio" becomes "[Audio]" but "[Audio]"
            // stays as it is.
            if (string.IsNullOrEmpty(go.name) || go.name[0] != '[')
            {
                return $"[{go.name}]";
            }
            else
            {
                return go.name;
            }
            
        }

        public bool useNameConventionWithBrackets = true;
    }    
}
