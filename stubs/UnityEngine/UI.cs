// Stand-in for Unity: the event system and the UI base types that the scripts build on.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public InputButton button { get; set; }
        public Camera enterEventCamera { get; set; }
        public Camera pressEventCamera { get; set; }
        public bool useDragThreshold { get; set; } = true;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// current is set on enable and never cleared in this stub; in Unity, an event system that
        /// is disabled stops being current.
        /// </summary>
        void OnEnable() => current = this;

        /// <summary>The old selection is told it is deselected, the new one that it is selected.</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject) return;
            var old = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            // Only the first component found gets the call here; Unity's event system runs the
            // handler on every component of the object that implements the interface.
            if (old) old.GetComponent<IDeselectHandler>()?.OnDeselect(new BaseEventData(this));
            if (selected) selected.GetComponent<ISelectHandler>()?.OnSelect(new BaseEventData(this));
        }
    }
}

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        void LayoutComplete();
        void GraphicUpdateComplete();
    }

    public enum DrivenTransformProperties { Anchors }

    /// <summary>Only the editor keeps driven properties from being edited; a player build does nothing here.</summary>
    public struct DrivenRectTransformTracker
    {
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
        public void Clear() { }
    }

    public static class RectTransformUtility
    {
        /// <summary>With no camera a screen point is a world point.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // cam is ignored and true is always returned here; Unity, given a camera, casts a ray
            // through the screen point and returns false when it misses the rectangle's plane.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
            => rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
    }

    public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        [NonSerialized] bool isPointerInside, isPointerDown, hasSelection;

        public bool interactable { get; set; } = true;

        public virtual bool IsActive() => isActiveAndEnabled;
        public virtual bool IsInteractable() => interactable;

        SelectionState currentSelectionState =>
            !IsInteractable() ? SelectionState.Disabled :
            isPointerDown ? SelectionState.Pressed :
            hasSelection ? SelectionState.Selected :
            isPointerInside ? SelectionState.Highlighted : SelectionState.Normal;

        void Evaluate() => DoStateTransition(currentSelectionState, false);

        /// <summary>
        /// Empty here; Unity's Selectable applies its colour tint, sprite swap or animation for the
        /// new state.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant) { }

        protected virtual void OnEnable() => Evaluate();

        protected virtual void OnDisable()
        {
            isPointerInside = isPointerDown = hasSelection = false;
            Evaluate();
        }

        protected virtual void OnDidApplyAnimationProperties() => Evaluate();
        protected virtual void OnRectTransformDimensionsChange() { }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable() && EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject);
            isPointerDown = true;
            Evaluate();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            isPointerDown = false;
            Evaluate();
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
            Evaluate();
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            Evaluate();
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
            Evaluate();
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            Evaluate();
        }
    }
}
