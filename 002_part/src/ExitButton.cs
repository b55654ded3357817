/*
 * A MonoBehaviour whose empty Start adds no behaviour.
 */
using UnityEngine;
	
public class ExitButton : MonoBehaviour {
	void Start () {
	}
}
