/*
 * Implements a Selectable control whose value is a rectangle in slider units plus a rotation,
 * shown by anchoring a content RectTransform to the rectangle's normalized fractions and rotating
 * it. OnPointerDown picks the first of six optional handles containing the press and records the
 * grab point; UpdateDrag then turns cursor positions into a new edge, a moved rectangle or an
 * angle. Edge setters round to hundredths and keep the minimum range between opposite edges; all
 * changes reach Set, which clamps when content is locked to the area, stores, redraws and raises
 * onValueChanged. OnPointerUp clears the handle and fires one end event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TordeRel;
using TordeRel.Math;
namespace UnityEngine.UI
{
    [AddComponentMenu("UI/RectSlider")]
    [RequireComponent(typeof(RectTransform))]
    public class RectSlider : Selectable, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
    {
        /// <summary>
        /// Rectangle edges in slider units plus a rotation in degrees that UpdateVisuals applies
        /// about z. Equality compares all five floats exactly, and through IEquatable the comparer
        /// in SetStruct uses it.
        /// </summary>
        [System.Serializable]
        public struct RectSliderValue : System.IEquatable<RectSliderValue>
        {
            [SerializeField]
            public float curXMin;
            [SerializeField]
            public float curXMax;
            [SerializeField]
            public float curYMin;
            [SerializeField]
            public float curYMax;
            [SerializeField]
            public float curRotation;

            public float width { get { return curXMax - curXMin; } }
            public float height { get { return curYMax - curYMin; } }

            public Vector2 center { get { return new Vector2(curXMax + curXMin, curYMax + curYMin) / 2.0f; } }

            public static bool operator ==(RectSliderValue obj1, RectSliderValue obj2)
            {
                return obj1.curXMin == obj2.curXMin && obj1.curXMax == obj2.curXMax &&
                        obj1.curYMin == obj2.curYMin && obj1.curYMax == obj2.curYMax && obj1.curRotation == obj2.curRotation;
            }
            public static bool operator !=(RectSliderValue obj1, RectSliderValue obj2)
            {
                return !(obj1 == obj2);
            }
            public bool Equals(RectSliderValue other)
            {
                return this == other;
            }
        }
        [System.Serializable]
        public class RectSliderEvent : UnityEvent<RectSliderValue>
        { }

        /// <summary>
        /// When true, edges are clamped into minX..maxX and minY..maxY and moves keep the rectangle
        /// inside the area; when false only the minimum ranges are kept.
        /// </summary>
        [SerializeField]
        private bool m_lockContentToRectArea = true;
        /// <summary>
        /// Smallest allowed width in slider units; edge setters and ClampValue keep curXMax at
        /// least this far above curXMin.
        /// </summary>
        [SerializeField]
        private float m_MinXRange;
        [SerializeField]
        private float m_MinYRange;
        /// <summary>
        /// Axis bounds in slider units; drags map the area's rect onto them, and normalizedValue
        /// expresses edges as fractions of them.
        /// </summary>
        [SerializeField]
        private float m_MinXValue;
        [SerializeField]
        private float m_MaxXValue = 1;
        [SerializeField]
        private float m_MinYValue;
        [SerializeField]
        private float m_MaxYValue = 1;
        [SerializeField]
        private bool m_WholeNumbers;

        public RectTransform m_ContentRect;
        /// <summary>
        /// Optional handles; OnPointerDown tests them in this order and takes the first containing
        /// the press, so where they overlap the earlier one wins.
        /// </summary>
        public RectTransform m_HandleRect_Left;
        public RectTransform m_HandleRect_Right;
        public RectTransform m_HandleRect_Up;
        public RectTransform m_HandleRect_Down;
        public RectTransform m_HandleRect_Move;
        public RectTransform m_HandleRect_Rotate;

        [Space]
        [SerializeField]
        private RectSliderEvent m_OnValueChanged = new RectSliderEvent();

        public event System.Action moveStarted;
        public event System.Action moveEnded;
        public event System.Action rotateEnded;
        public event System.Action valueChangeEnded;

        Transform ICanvasElement.transform { get { return transform; } }

        [SerializeField]
        private RectSliderValue m_Value;

        private RectTransform m_AreaRect;
        /// <summary>
        /// Marks contentRect's anchors as driven by this component; rebuilt on every redraw and
        /// cleared on disable.
        /// </summary>
        private DrivenRectTransformTracker m_Tracker;

        /// <summary>
        /// Handle chosen by the last press; set to null on release, and UpdateDrag does nothing
        /// while it is null.
        /// </summary>
        private RectTransform m_currentSelectedHandle;
        /// <summary>
        /// Press point in the chosen handle's local space; drags subtract it from the cursor so
        /// grabbing a handle away from its pivot doesn't make the value jump.
        /// </summary>
        Vector2 m_pointerDownOffset = Vector2.zero;

        /// <summary>
        /// Assigns only when the value differs and reports whether it did, so callers redraw and
        /// notify only on a real change.
        /// </summary>
        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        /// <summary>
        /// Two nulls count as unchanged; otherwise the current value's Equals decides, so assigning
        /// null over a set reference counts as a change.
        /// </summary>
        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
        public RectTransform currentSelectedHandle
        {
            get { return m_currentSelectedHandle; }
        }
        /// <summary>
        /// A change redraws; if null was assigned, UpdateCachedReferences first puts back this
        /// object's own RectTransform.
        /// </summary>
        public RectTransform areaRect { get { return m_AreaRect; } set { if (SetClass(ref m_AreaRect, value))
                    {
                        UpdateCachedReferences();
                        UpdateVisuals();
                    }
                } }

        public RectTransform contentRect { get { return m_ContentRect; } set { if (SetClass(ref m_ContentRect, value)) { UpdateCachedReferences(); UpdateVisuals(); } } }

        /// <summary>
        /// A bound or range change re-runs Set on the stored value, so when locked the new limits
        /// clamp it at once and listeners are told if that changes it.
        /// </summary>
        public float minXRange { get { return m_MinXRange; } set { if (SetStruct(ref m_MinXRange, value)) { Set(m_Value); UpdateVisuals(); } } }
        public float minYRange { get { return m_MinYRange; } set { if (SetStruct(ref m_MinYRange, value)) { Set(m_Value); UpdateVisuals(); } } }

        public float minX { get { return m_MinXValue; } set { if (SetStruct(ref m_MinXValue, value)) { Set(m_Value); UpdateVisuals(); } } }
        public float maxX { get { return m_MaxXValue; } set { if (SetStruct(ref m_MaxXValue, value)) { Set(m_Value); UpdateVisuals(); } } }
        public float minY { get { return m_MinYValue; } set { if (SetStruct(ref m_MinYValue, value)) { Set(m_Value); UpdateVisuals(); } } }
        public float maxY { get { return m_MaxYValue; } set { if (SetStruct(ref m_MaxYValue, value)) { Set(m_Value); UpdateVisuals(); } } }

        public float curXMin
        {
            get { return value.curXMin; }
            set
            {
                // Rounds to hundredths, e.g. 0.456 gives 46 and then 0.46. Locked, the edge stays
                // within minX..curXMax - minXRange, e.g. 0..0.7 with curXMax 0.8 and range 0.1;
                // unlocked, only the upper limit applies.
                value = Mathf.RoundToInt(value * 100.0f) / 100.0f;

                if(m_lockContentToRectArea)
                    value = Mathf.Clamp(value, minX, curXMax - minXRange);
                else
                    value = Mathf.Min(value, curXMax - minXRange);
                

                // Set then gets the already-updated m_Value, so it returns early unless its
                // whole-value clamping changes something; the Invoke below is what reports the
                // edge change.
                if (SetStruct(ref m_Value.curXMin, value))
                {
                    Set(m_Value);
                    UpdateVisuals();
                    m_OnValueChanged.Invoke(m_Value);
                }
            }
        }
        public float curXMax
        {
            get { return value.curXMax; }
            set
            {
                // Mirror of curXMin: locked, clamped to curXMin + minXRange..maxX; unlocked, only
                // kept at least minXRange above curXMin.
                value = Mathf.RoundToInt(value * 100.0f) / 100.0f;

                if(m_lockContentToRectArea)
                    value = Mathf.Clamp(value, curXMin + minXRange, maxX);
                else
                    value = Mathf.Max(value, curXMin + minXRange);

                if (SetStruct(ref m_Value.curXMax, value))
                {
                    Set(m_Value);
                    UpdateVisuals();
                    m_OnValueChanged.Invoke(m_Value);
                }
            }
        }
        public float curYMin
        {
            get { return value.curYMin; }
            set
            {
                // Same rounding and clamping as curXMin, on the y axis with minY and minYRange.
                value = Mathf.RoundToInt(value * 100.0f) / 100.0f;

                if(m_lockContentToRectArea)
                    value = Mathf.Clamp(value, minY, curYMax - minYRange);
                else
                    value = Mathf.Min(value, curYMax - minYRange);

                if (SetStruct(ref m_Value.curYMin, value))
                {
                    Set(m_Value);
                    UpdateVisuals();
                    m_OnValueChanged.Invoke(m_Value);
                }
            }
        }
        public float curYMax
        {
            get { return value.curYMax; }
            set
            {
                value = Mathf.RoundToInt(value * 100.0f) / 100.0f;

                if(m_lockContentToRectArea)
                    value = Mathf.Clamp(value, curYMin + minYRange, maxY);
                else
                    value = Mathf.Max(value, curYMin + minYRange);

                if (SetStruct(ref m_Value.curYMax, value))
                {
                    Set(m_Value);
                    UpdateVisuals();
                    m_OnValueChanged.Invoke(m_Value);
                }
            }
        }

        public float curRotation
        {
            get { return value.curRotation; }
            set
            {
                // Rotation is rounded to hundredths of a degree but never clamped, and ClampValue
                // leaves it alone.
                value = Mathf.RoundToInt(value * 100.0f) / 100.0f;

                if (SetStruct(ref m_Value.curRotation, value))
                {
                    Set(m_Value);
                    UpdateVisuals();
                    m_OnValueChanged.Invoke(m_Value);
                }
            }
        }

        public bool wholeNumbers { get { return m_WholeNumbers; } set { if (SetStruct(ref m_WholeNumbers, value)) { Set(m_Value); UpdateVisuals(); } } }

        /// <summary>
        /// The getter passes m_Value through RoundValue, which returns it unchanged; setting goes
        /// through Set with notification.
        /// </summary>
        public virtual RectSliderValue value
        {
            get
            {
                return RoundValue(m_Value);
            }
            set
            {
                Set(value);
            }
        }

        public RectSliderValue normalizedValue
        {
            // Each edge becomes a fraction of its axis bounds through
            // ExtensionMethods.InverseLerp; rotation passes through. UpdateVisuals uses these
            // fractions as the content's anchors.
            get
            {
                RectSliderValue rval = value;
                rval.curXMin = ExtensionMethods.InverseLerp(minX, maxX, rval.curXMin);
                rval.curXMax = ExtensionMethods.InverseLerp(minX, maxX, rval.curXMax);
                rval.curYMin = ExtensionMethods.InverseLerp(minY, maxY, rval.curYMin);
                rval.curYMax = ExtensionMethods.InverseLerp(minY, maxY, rval.curYMax);
                return rval;
            }
            set
            {
                // Here value is the incoming fractions, not the property; LerpUnclamped maps them
                // back, e.g. 0.25 with bounds 0..200 gives 50, and fractions outside 0..1 land
                // past the bounds.
                RectSliderValue rval = value;
                rval.curXMin = Mathf.LerpUnclamped(minX, maxX, rval.curXMin);
                rval.curXMax = Mathf.LerpUnclamped(minX, maxX, rval.curXMax);
                rval.curYMin = Mathf.LerpUnclamped(minY, maxY, rval.curYMin);
                rval.curYMax = Mathf.LerpUnclamped(minY, maxY, rval.curYMax);
                this.value = rval;
            }
        }

        public RectSliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        float stepSize
        {
            get
            {
                // One unit with wholeNumbers, else a tenth of the x span, e.g. bounds 0..5 give
                // 0.5.
                return wholeNumbers ? 1f : ((maxX - minX) * 0.1f);
            }
        }

        public virtual void Rebuild(CanvasUpdate executing)
        {
            // In the prelayout pass this re-sends the current value to listeners without changing
            // it.
            if (executing == CanvasUpdate.Prelayout)
                onValueChanged.Invoke(value);
        }

        public void LayoutComplete()
        { }

        public void GraphicUpdateComplete()
        { }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateCachedReferences();
            // Re-applies the stored value without notifying, so a locked slider clamps a value
            // saved outside its current bounds.
            Set(m_Value, false);
            // Update rects since other things might affect them even if value didn't change.
            UpdateVisuals();
        }

        /// <summary>
        /// Anchors contentRect to the normalized rectangle with zero offsets so it fills exactly
        /// that fraction of its parent, e.g. normalized x 0.2..0.6 puts its sides at 20% and 60% of
        /// the width.
        /// </summary>
        private void UpdateVisuals()
        {
            m_Tracker.Clear();

            if (contentRect != null)
            {
                m_Tracker.Add(this, contentRect, DrivenTransformProperties.Anchors);
                RectSliderValue normalized = normalizedValue;
                contentRect.anchorMin = new Vector2(normalized.curXMin, normalized.curYMin);
                contentRect.anchorMax = new Vector2(normalized.curXMax, normalized.curYMax);
                contentRect.offsetMin = Vector2.zero;
                contentRect.offsetMax = Vector2.zero;
                contentRect.localRotation = Quaternion.Euler(0, 0, value.curRotation);
            }
        }

        protected override void OnDisable()
        {
            m_Tracker.Clear();
            base.OnDisable();
        }

        protected override void OnDidApplyAnimationProperties()
        {
            // Animation writes serialized fields without going through the setters, so the content
            // is redrawn after it.
            UpdateVisuals();
        }

        /// <summary>
        /// Clamps the mins first, then the maxes against the clamped mins. E.g. bounds 0..1, range
        /// 0.1, xMin 0.95, xMax 1.2: xMin's cap is min(1.2, 1) - 0.1 = 0.9, so xMin 0.9; xMax then
        /// falls in 1.0..1, giving 1.
        /// </summary>
        private RectSliderValue ClampValue(RectSliderValue input)
        {
            float minmaxx = Mathf.Min(input.curXMax, maxX) - minXRange;
            float minmaxy = Mathf.Min(input.curYMax, maxY) - minYRange;
            input.curXMin = Mathf.Clamp(input.curXMin, minX, minmaxx);
            input.curYMin = Mathf.Clamp(input.curYMin, minY, minmaxy);

            float maxminx = (input.curXMin + minXRange);
            float maxminy = (input.curYMin + minYRange);
            input.curXMax = Mathf.Clamp(input.curXMax, maxminx, maxX);
            input.curYMax = Mathf.Clamp(input.curYMax, maxminy, maxY);

            return input;
        }

        private RectSliderValue RoundValue(RectSliderValue value)
        {
            return value;
        }

        private void Set(RectSliderValue input)
        {
            Set(input, true);
        }
        
        /// <summary>
        /// Whole-value write path: clamps when locked, returns with no redraw or event if the
        /// result equals the stored value, otherwise stores, redraws and notifies unless
        /// sendCallback is false.
        /// </summary>
        protected virtual void Set(RectSliderValue input, bool sendCallback)
        {
            if(m_lockContentToRectArea)
                input = ClampValue(input);

            if (m_Value == input)
                return;

            m_Value = input;
            UpdateVisuals();
            if (!sendCallback)
                return;
            m_OnValueChanged.Invoke(input);
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            if (!IsActive())
                return;

            UpdateVisuals();
        }

        /// <summary>
        /// Defaults the area to this object's own RectTransform; an assigned area is kept.
        /// </summary>
        private void UpdateCachedReferences()
        {
            if (m_AreaRect == null)
                m_AreaRect = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Left empty, so the slider shows none of Selectable's colour, sprite or animation
        /// transitions itself.
        /// </summary>
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
        }

        /// <summary>
        /// Maps the cursor, in areaRect's local space, onto the held handle's part of the value;
        /// does nothing with no held handle or area, or when the point can't be projected onto the
        /// area's plane.
        /// </summary>
        void UpdateDrag(PointerEventData eventData, Camera cam)
        {
            if (m_currentSelectedHandle == null)
                return;

            Vector2 localCursor;
            if (m_AreaRect == null)
                return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(areaRect, eventData.position, cam, out localCursor))
                return;

            Vector2 handlePosition = m_currentSelectedHandle.anchoredPosition;
            Rect innerRect = areaRect.rect;
            
            if (m_currentSelectedHandle == m_HandleRect_Left)
            {
                // Cursor x less the handle's anchored x and the grab offset is clamped to the area
                // and made a fraction; e.g. area xMin -100, width 200, adjusted x 0 gives 0.5, so
                // bounds 0..10 set curXMin 5.
                float newVal = (Mathf.Clamp(localCursor.x - handlePosition.x - m_pointerDownOffset.x, innerRect.xMin, innerRect.xMax) - innerRect.xMin) / innerRect.width;
                curXMin = Mathf.Lerp(minX, maxX, newVal);
            }
            else if (m_currentSelectedHandle == m_HandleRect_Right)
            {
                float newVal = (Mathf.Clamp(localCursor.x - handlePosition.x - m_pointerDownOffset.x, innerRect.xMin, innerRect.xMax) - innerRect.xMin) / innerRect.width;
                curXMax = Mathf.Lerp(minX, maxX, newVal);
            }
            else if (m_currentSelectedHandle == m_HandleRect_Up)
            {
                // Up drives the top edge (curYMax), down the bottom one (curYMin).
                float newVal = (Mathf.Clamp(localCursor.y - handlePosition.y - m_pointerDownOffset.y, innerRect.yMin, innerRect.yMax) - innerRect.yMin) / innerRect.height;
                curYMax = Mathf.Lerp(minY, maxY, newVal);
            }
            else if (m_currentSelectedHandle == m_HandleRect_Down)
            {
                float newVal = (Mathf.Clamp(localCursor.y - handlePosition.y - m_pointerDownOffset.y, innerRect.yMin, innerRect.yMax) - innerRect.yMin) / innerRect.height;
                curYMin = Mathf.Lerp(minY, maxY, newVal);
            }
            else if (m_currentSelectedHandle == m_HandleRect_Move)
            {
                float valX = localCursor.x - handlePosition.x - m_pointerDownOffset.x;
                float valY = localCursor.y - handlePosition.y - m_pointerDownOffset.y;

                if(m_lockContentToRectArea)
                {
                    valX = Mathf.Clamp(valX, innerRect.xMin, innerRect.xMax);
                    valY = Mathf.Clamp(valY, innerRect.yMin, innerRect.yMax);
                }

                // The adjusted cursor becomes the rectangle's new centre as a 0..1 fraction of the
                // area.
                Vector2 normPos = new Vector2((valX - innerRect.xMin) / (innerRect.width), (valY - innerRect.yMin) / (innerRect.height));

                // hw and hh are half the current size as fractions of the axis spans. Locked, the
                // centre stays that far from each side; e.g. bounds 0..10, width 4 give hw 0.2, so
                // centre 0.9 becomes 0.8 and x 6..10.
                float hw = m_Value.width / (maxX - minX) / 2f;
                float hh = m_Value.height / (maxY - minY) / 2f;

                if(m_lockContentToRectArea)
                {
                    normPos.x = Mathf.Clamp(normPos.x, hw, 1.0f - hw);
                    normPos.y = Mathf.Clamp(normPos.y, hh, 1.0f - hh);
                }

                RectSliderValue normalized = value;
                normalized.curXMin = Mathf.LerpUnclamped(minX, maxX, normPos.x - hw);
                normalized.curXMax = Mathf.LerpUnclamped(minX, maxX, normPos.x + hw);
                normalized.curYMin = Mathf.LerpUnclamped(minY, maxY, normPos.y - hh);
                normalized.curYMax = Mathf.LerpUnclamped(minY, maxY, normPos.y + hh);
                // One whole-value assignment moves all four edges in a single Set, so listeners
                // get one notification and the size is kept apart from Set's own clamping.
                value = normalized;
            }
            else if (m_currentSelectedHandle == m_HandleRect_Rotate)
            {
                // Angle between the rotate handle's rest direction and the direction from the
                // content's position to the cursor, less the rotated grab offset; it replaces the
                // rotation rather than adding to it.
                var rectCenter = contentRect.transform.localPosition.XY();
                var dir = (localCursor - rectCenter - (contentRect.transform.localRotation * m_pointerDownOffset).XY()).normalized;
                var dirStart = m_HandleRect_Rotate.localPosition.normalized;

                var r = value;
                // Sign from the dot with the rest direction turned 90 degrees counter-clockwise:
                // rest (1,0) with dir (0,1) gives +90, with (0,-1) gives -90; Mathf.Sign(0) is 1,
                // so straight back reads +180.
                r.curRotation = Vector2.Angle(dirStart, dir) * Mathf.Sign(Vector2.Dot(dir, Quaternion.Euler(0, 0, 90) * dirStart));
                value = r;
            }
        }

        private bool MayDrag(PointerEventData eventData)
        {
            // Only the left button on an active, interactable slider starts or continues a drag.
            return IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            // One end event fires, chosen by reference and without MayDrag's button check; with no
            // handle held and no rotate handle assigned, null equals null and rotateEnded fires.
            if (m_currentSelectedHandle == m_HandleRect_Rotate)
                rotateEnded.InvokeNullChecked();
            else if (m_currentSelectedHandle == m_HandleRect_Move)
                moveEnded.InvokeNullChecked();
            else
                valueChangeEnded.InvokeNullChecked();
            
            m_currentSelectedHandle = null;
            base.OnPointerUp(eventData);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!MayDrag(eventData))
                return;

            base.OnPointerDown(eventData);

            m_pointerDownOffset = Vector2.zero;
            Vector2 cursor = Vector2.zero;
            var pos = eventData.position;
            var enterCamera = eventData.enterEventCamera;
            var pressCamera = eventData.pressEventCamera;

            // Hit tests use the enter camera and the local conversion the press camera; the first
            // handle containing the press is held and the press point becomes the grab offset.
            if (m_HandleRect_Left != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect_Left, pos, enterCamera))
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect_Left, pos, pressCamera, out cursor);
                m_currentSelectedHandle = m_HandleRect_Left;
            }
            else if (m_HandleRect_Right != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect_Right, pos, enterCamera))
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect_Right, pos, pressCamera, out cursor);
                m_currentSelectedHandle = m_HandleRect_Right;
            }
            else if (m_HandleRect_Up != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect_Up, pos, enterCamera))
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect_Up, pos, pressCamera, out cursor);
                m_currentSelectedHandle = m_HandleRect_Up;
            }
            else if (m_HandleRect_Down != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect_Down, pos, enterCamera))
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect_Down, pos, pressCamera, out cursor);
                m_currentSelectedHandle = m_HandleRect_Down;
            }
            else if (m_HandleRect_Move != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect_Move, pos, enterCamera))
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect_Move, pos, pressCamera, out cursor);
                m_currentSelectedHandle = m_HandleRect_Move;
                moveStarted.InvokeNullChecked();
            }
            else if (m_HandleRect_Rotate != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect_Rotate, pos, enterCamera))
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect_Rotate, pos, pressCamera, out cursor);
                m_currentSelectedHandle = m_HandleRect_Rotate;
            }

            // A press on no handle leaves the held handle as it was, null after a release, so the
            // drag below does nothing; otherwise the value responds at once on press.
            m_pointerDownOffset = cursor;
            UpdateDrag(eventData, pressCamera);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!MayDrag(eventData))
                return;

            // Each drag re-maps the absolute cursor position, so changes don't accumulate across
            // events.
            UpdateDrag(eventData, eventData.pressEventCamera);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            // With no drag threshold, OnDrag follows the pointer from its first movement.
            eventData.useDragThreshold = false;
        }
    }
}
