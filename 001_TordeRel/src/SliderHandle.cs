/*
 * Forwards pointer down, up and drag to the nearest RectSlider among its parents, looking it and
 * its own RectTransform up lazily on each event. While the slider reports this handle as its
 * selected one, leaving the handle only stores the exit event, so Selectable's exit state is
 * applied at release rather than mid-drag; re-entering first cancels it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class SliderHandle : Selectable, IDragHandler {
	RectSlider sliderParent;
	RectTransform rectTransform;

	bool handleGrabbed;
	PointerEventData exitedWhileGrabbed;

	void UpdateReferences () {
		if (sliderParent == null) {
			sliderParent = GetComponentInParent<RectSlider>();
		}
		if (rectTransform == null) {
			rectTransform = GetComponent<RectTransform>();
		}
	}

	public override void OnPointerDown (PointerEventData eventData) {
		UpdateReferences();
		if (sliderParent != null) {
			sliderParent.OnPointerDown(eventData);
		}
		// Grabbed only when the slider's own hit test chose this handle.
		if (sliderParent != null && sliderParent.currentSelectedHandle == rectTransform && rectTransform != null) {
			handleGrabbed = true;
		}
	}

	public override void OnPointerUp (PointerEventData eventData) {
		UpdateReferences();
		if (sliderParent != null) {
			sliderParent.OnPointerUp(eventData);
		}
		if (exitedWhileGrabbed != null) {
			base.OnPointerExit(exitedWhileGrabbed);
		}
		else {
			// Released over the handle, so the event system's selection is cleared.
			EventSystem.current.SetSelectedGameObject(null);
		}
		handleGrabbed = false;
		exitedWhileGrabbed = null;
	}

	public override void OnPointerExit (PointerEventData eventData) {
		if (handleGrabbed) {
			exitedWhileGrabbed = eventData;
		}
		else {
			base.OnPointerExit(eventData);
		}
	}

	public override void OnPointerEnter (PointerEventData eventData) {
		if (handleGrabbed) {
			exitedWhileGrabbed = null;
		}
		else {
			base.OnPointerEnter(eventData);
		}
	}

	public virtual void OnDrag (PointerEventData eventData) {
		UpdateReferences();
		if (sliderParent != null) {
			sliderParent.OnDrag(eventData);
		}
	}
}
