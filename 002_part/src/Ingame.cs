using UnityEngine;

/// <summary>
/// The in-game screen; the foldout animation toggles its button groups.
/// </summary>
public class Ingame : MonoBehaviour {
	public GameObject[] foldoutButtons;
	public GameObject[] buttonsUnderFoldout;

	public void OnToggleFoldoutButtons() {
		Toggle(foldoutButtons);
	}

	public void OnToggleButtonsUnderFoldout() {
		Toggle(buttonsUnderFoldout);
	}

	private static void Toggle(GameObject[] group) {
		foreach (GameObject go in group)
			go.SetActive(!go.activeSelf);
	}
}
