/*
 * Shows or hides a crosshair through its Renderer and moves it to a screen point converted by a
 * given camera.
 */
using UnityEngine;

using TordeRel;

/// <summary>
/// Displays a mouse crosshair.
/// </summary>
public class Crosshair : MonoBehaviour
{
    internal void Show() {
        SetVisible(true);
    }

    internal void Hide() {
        SetVisible(false);
    }

    private void SetVisible(bool isVisible) {
        GetComponent<Renderer>().enabled = isVisible;
    }

    internal void UpdatePosition(Camera camera, Vector2 screenPosition) {
        // The Vector2 leaves z at zero, so the point lands at the camera's own depth.
        transform.position = camera.ScreenToWorldPoint(screenPosition);
    }
}
