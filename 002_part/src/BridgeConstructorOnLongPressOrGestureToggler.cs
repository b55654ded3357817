/*
 * Toggles the cheat GUI on each long press or custom gesture, but only enables it when cheats
 * allow the GUI.
 */
using TordeRel;
using UnityEngine;

public class BridgeConstructorOnLongPressOrGestureToggler : MonoBehaviour {
	public TordeRel.CheatGui.CheatGui cheatGui;

	void OnCustomGesture(PointCloudGesture gesture) {
		_ToggleCheatGui();
	}

	void OnLongPress() {
		_ToggleCheatGui();
	}

	private void _ToggleCheatGui() {
		// Turning off always works; turning on stays off if allowGui is false.
		cheatGui.enabled = !cheatGui.enabled && Cheat.Instance.allowGui;
	}
}
