using UnityEngine;

using TordeRel;

/// <summary>
/// Forwards animation events from the foldout menu animation to the ingame script.
/// </summary>
[AddComponentMenu("TordeRel/FoldoutAnimationEventForwarder")]
public class FoldoutAnimationEventForwarder : MonoBehaviour
{
    public Ingame ingame;

    void Awake() {
        // Checks in Awake that ingame is assigned, before the animation can fire events.
        ReferenceChecker.Check<Ingame>(gameObject, ingame);
    }

    /// Called when the foldout buttons are toggled in or out.
    public void OnToggleFoldoutButtons() {
        ingame.OnToggleFoldoutButtons();
    }

    /// Called when the buttons under the foldout button are toggled in or out.
    public void OnToggleButtonsUnderFoldout() {
        ingame.OnToggleButtonsUnderFoldout();
    }
}
