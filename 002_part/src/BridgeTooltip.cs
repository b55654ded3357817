/*
 * A MonoBehaviour that only declares the nested Tip class.
 */
using UnityEngine;

public class BridgeTooltip : MonoBehaviour {
	public class Tip {
	}
}
