using UnityEngine;

namespace TordeRel
{
    public class RotatingObject : MonoBehaviour
    {
        /// <summary>
        /// Degrees a second about the local z axis.
        /// </summary>
        public float angularSpeed;

        private void Update()
        {
            transform.localRotation = transform.localRotation * Quaternion.Euler(0, 0, angularSpeed * Time.deltaTime);
        }
    }
}
