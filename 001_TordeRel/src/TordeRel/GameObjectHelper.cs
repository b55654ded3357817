using UnityEngine;

namespace TordeRel
{
    public enum ActivationType
    {
        AlwaysActivate,
    }

    public static class GameObjectHelper
    {
        /// <summary>
        /// Takes a preloaded instance from the Poolable pool where there is one, else instantiates
        /// the prefab. A null localScale keeps the prefab's scale, an empty name its name.
        /// </summary>
        public static GameObject InstantiateLateLoaded(GameObject prefab, Transform parent, Vector3 localPosition,
            Quaternion localRotation, Vector3? localScale, string name, ActivationType activation)
        {
            var instance = Poolable.Take(prefab);
            if (instance != null)
                instance.transform.SetParent(parent, false);
            else
                instance = Object.Instantiate(prefab, parent);

            var transform = instance.transform;
            transform.localPosition = localPosition;
            transform.localRotation = localRotation;
            if (localScale.HasValue)
                transform.localScale = localScale.Value;

            if (!string.IsNullOrEmpty(name))
                instance.name = name;

            if (activation == ActivationType.AlwaysActivate)
                instance.SetActive(true);

            return instance;
        }
    }
}
