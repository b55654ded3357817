using UnityEngine;

namespace TordeRel
{
    /// <summary>
    /// Instantiates a prefab at a specific point in time.
    /// </summary>
    public class InstantiatePrefab : MonoBehaviour
    {
        public enum Method
        {
            /// <summary>
            /// Call Instantiate on Awake and delete the component.
            /// </summary>
            Awake = 0,

            /// <summary>
            /// Call Instantiate on Start and delete the component. 
            /// </summary>
            Start = 2,

            /// <summary>
            /// Instantiate on Start and on OnEnable, destroy on OnDisable
            /// </summary>
            AsNeeded,
        }

        /// <summary>
        /// Prefab to instantiate.
        /// </summary>
        public GameObject prefab;

        /// <summary>
        /// The instantiation method.
        /// </summary>
        public Method method;

        /// <summary>
        /// Local position to set on the instance. (equivalent of vector3.zero)
        /// </summary>
        public Vector3 instancePosition = Vector3.zero;

        /// <summary>
        /// Local rotation to set on the instance.  (equivalent of Quaternion.indentity)
        /// </summary>
        public Quaternion instanceRotation = Quaternion.identity;

        /// <summary>
        /// Name to set on the instance.
        /// </summary>
        public string instanceName;

        /// <summary>
        /// True if the instance shoud be active. 
        /// </summary>
        public bool instanceActive = true;

        /// <summary>
        /// Reference to the instantiated object
        /// </summary>
        public GameObject instance;

        private bool startedAlready = false;

        private void Awake()
        {
            if (Application.isPlaying == false)
                return;

            if (!enabled)
                return;

            // With no prefab the component is disabled rather than destroyed, so it stays visible
            // in the hierarchy.
            if (prefab == null)
            {
                // don't destroy this component.
                enabled = false;
                return;
            }

            if (method == Method.Awake)
            {
                _Instantiate();
                // Removes only this component; the instance stays parented under this transform.
                Destroy(this);
            }
        }

        private void OnEnable()
        {
            if (!Application.isPlaying)
                return;

            // With Awake the first instance is made in Awake, so this call only replaces an
            // instance lost to later disables. AsNeeded waits for Start so the first enable does
            // not instantiate twice.
            if (method == Method.Awake || (method == Method.AsNeeded  && startedAlready))
            {
                _Instantiate();
            }
        }

        private void Start()
        {
            if (!Application.isPlaying)
                return;

            // prewarm the pool for the prefab.
            Poolable.Preload(prefab);

            // Set before instantiating so that any OnEnable from here on can rebuild the instance.
            startedAlready = true;
            if (method == Method.Start)
            {
                _Instantiate();
                Destroy(this);
            }
            else if (method == Method.AsNeeded)
            {
                _Instantiate();
            }
        }

        private void OnDisable()
        {
            if (Application.isPlaying == false)
                return;

            if (method == Method.AsNeeded)
            {
                if (instance != null)
                {
                    // Only AsNeeded tears down on disable; the other methods keep their instance.
                    Destroy(instance);
                }
                instance = null;
            }
        }

        private void _Instantiate()
        {
            // only instantiate a new instance if one doesn't exist or was deleted.
            if (instance == null && prefab != null)
            {
                instance = GameObjectHelper.InstantiateLateLoaded(prefab, transform, instancePosition, instanceRotation, null, instanceName, ActivationType.AlwaysActivate);
                // The instance is activated by the helper first, so its own Awake runs before
                // instanceActive is applied.
                instance.SetActive(instanceActive);
            }
        }
    }
}
