using UnityEngine;

namespace TordeRel
{
    public static class ReferenceChecker
    {
        /// <summary>
        /// Logs an error when reference is missing; a destroyed Unity object counts as missing.
        /// </summary>
        public static void Check<T>(GameObject owner, T reference)
        {
            bool missing = reference is Object o ? o == null : reference == null;
            if (missing)
            {
                Debug.LogError($"{owner.name}: missing reference of type {typeof(T).Name}", owner);
            }
        }
    }
}
