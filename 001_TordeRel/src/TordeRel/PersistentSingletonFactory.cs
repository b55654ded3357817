/*
 * Makes sure an instance of each listed prefab exists, found by name, and creates any missing one
 * as an object that survives scene loads and carries a Persistent component. The _validated flag
 * lets this creation pass run only once per factory, whether Awake or ValidateAll starts it. After
 * that pass, a GameObject that carries nothing but its Transform and the factory is destroyed.
 */
using UnityEngine;

namespace TordeRel
{
    [AddComponentMenu("TordeRel/Persistent Singleton Factory")]
    public class PersistentSingletonFactory : MonoBehaviour
    {
        public GameObject[] persistentSingletonPrefabs = new GameObject[1];

        private bool _validated;

        private string _GetInstanceName(GameObject prefab)
        {
            Persistent persistent = prefab.GetComponent<Persistent>();
            if (persistent != null)
            {
                // A Persistent that opts out of brackets means the instance is looked up and named
                // by the plain prefab name.
                if (persistent.useNameConventionWithBrackets == false)
                    return prefab.name;
            }

            return Persistent.GetPersistentGameObjectName(prefab);
        }

        private void _Validate(GameObject prefab)
        {
            if (prefab == null)
            {
                Debug.LogWarning("null specified in PersistentSingletonFactory object " + gameObject.name, gameObject);
                return;
            }
            string instanceName = _GetInstanceName(prefab);

            // GameObject.Find only sees active objects, so an existing instance that is inactive
            // is not found, and another one is created.
            GameObject instance = GameObject.Find(instanceName);
            if (instance == null)
            {
                instance = GameObject.Instantiate(prefab);
                instance.name = instanceName;

                DontDestroyOnLoad(instance);


                // add missing Persistent component if it doesn't exist.
                if (instance.GetComponent<Persistent>() == null)
                {
                    instance.AddComponent<Persistent>();
                }
            }
        }

        private void _Validate()
        {
            if (!_validated)
            {
                foreach (var it in persistentSingletonPrefabs)
                {
                    _Validate(it);
                }
                // The flag is set after the loop, so later calls from ValidateAll skip creation
                // but still reach the removal check.
                _validated = true;
            }
            // If only the Transform and this factory remain, the GameObject serves no other role and is removed.
            if (GetComponents(typeof(Component)).Length == 2)
            {
                Destroy(gameObject);
            }
        }

        private void Awake()
        {
            _Validate();
        }

        public static void ValidateAll()
        {
            foreach (PersistentSingletonFactory psf in FindObjectsOfType(typeof(PersistentSingletonFactory)))
            {
                psf._Validate();
            }
        }
    }    
}
