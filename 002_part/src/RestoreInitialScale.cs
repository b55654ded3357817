/*
 * Records the local scale at Start and reapplies it each frame, undoing other scale changes.
 */
using UnityEngine;

[AddComponentMenu("TordeRel/RestoreInitialScale")]
public class RestoreInitialScale : MonoBehaviour
{
	private Vector3 initialScale;

	void Start () {
		initialScale = transform.localScale;
	}
	
	void Update () {
		transform.localScale = initialScale;
	}
}
