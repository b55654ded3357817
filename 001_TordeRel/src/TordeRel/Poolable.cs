using System.Collections.Generic;
using UnityEngine;

namespace TordeRel
{
    /// <summary>
    /// Marks a prefab as pooled: Preload makes preloadCount inactive instances that
    /// GameObjectHelper.InstantiateLateLoaded hands out before instantiating new ones.
    /// </summary>
    public class Poolable : MonoBehaviour
    {
        public int preloadCount;

        private static readonly Dictionary<GameObject, Stack<GameObject>> pool = new Dictionary<GameObject, Stack<GameObject>>();

        // Inactive and persistent, so pooled instances neither wake up nor get unloaded.
        private static Transform holder;

        public static void Preload(GameObject prefab)
        {
            if (prefab == null || pool.ContainsKey(prefab))
                return;

            var poolable = prefab.GetComponent<Poolable>();
            if (poolable == null)
                return;

            if (holder == null)
            {
                var go = new GameObject("[Pool]");
                go.SetActive(false);
                DontDestroyOnLoad(go);
                holder = go.transform;
            }

            var instances = new Stack<GameObject>();
            for (int i = 0; i < poolable.preloadCount; i++)
            {
                instances.Push(Instantiate(prefab, holder));
            }
            pool[prefab] = instances;
        }

        /// <summary>
        /// Returns a preloaded instance, inactive so it wakes only once it is placed, or null.
        /// </summary>
        internal static GameObject Take(GameObject prefab)
        {
            if (prefab != null && pool.TryGetValue(prefab, out var instances))
            {
                while (instances.Count > 0)
                {
                    var instance = instances.Pop();
                    if (instance != null)
                    {
                        instance.SetActive(false);
                        return instance;
                    }
                }
            }
            return null;
        }
    }
}
