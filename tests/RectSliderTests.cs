/*
 * Tests for RectSlider, which drives a content rect inside a 100×100 area through edge, move and
 * rotate handles. A shared fixture builds the area, the content and six handles, then records
 * every slider callback in order. Each test feeds pointer events straight to the slider or a
 * handle and checks the value, the normalized value, the content anchors or rotation, and the
 * event order. The pointer positions line up with the area's local space, which spans -50 to 50 on
 * each axis.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RectSliderTests : SceneTest
{
    /// <summary>
    /// Test handle that stores the name of the last selection state it was told to show.
    /// </summary>
    public class Look : SliderHandle
    {
        public string last;
        protected override void DoStateTransition(SelectionState state, bool instant) => last = state.ToString();
    }

    readonly RectSlider slider;
    readonly RectTransform content;
    /// <summary>
    /// Names of the slider callbacks, in the order they fired.
    /// </summary>
    readonly List<string> events = new List<string>();

    public RectSliderTests()
    {
        var area = new GameObject("area", typeof(RectTransform));
        ((RectTransform)area.transform).sizeDelta = new Vector2(100, 100);
        slider = area.AddComponent<RectSlider>();
        content = Rect("content", area.transform, Vector2.zero, Vector2.zero);
        // Each handle is a 10×10 child of the content, anchored at an edge midpoint or the centre.
        // The rotate handle sits 20 units above the top edge.
        slider.m_ContentRect = content;
        slider.m_HandleRect_Left = Rect("left", content, new Vector2(0, .5f), Vector2.zero);
        slider.m_HandleRect_Right = Rect("right", content, new Vector2(1, .5f), Vector2.zero);
        slider.m_HandleRect_Up = Rect("up", content, new Vector2(.5f, 1), Vector2.zero);
        slider.m_HandleRect_Down = Rect("down", content, new Vector2(.5f, 0), Vector2.zero);
        slider.m_HandleRect_Move = Rect("move", content, new Vector2(.5f, .5f), Vector2.zero);
        slider.m_HandleRect_Rotate = Rect("rotate", content, new Vector2(.5f, 1), new Vector2(0, 20));
        (slider.maxX, slider.minXRange, slider.minYRange) = (2, .25f, .25f);
        // With maxX 2 this normalizes to x .25–.75, so the content spans x -25..25 and y -50..50.
        slider.value = new RectSlider.RectSliderValue { curXMin = .5f, curXMax = 1.5f, curYMax = 1 };
        slider.onValueChanged.AddListener(v => events.Add("changed"));
        slider.moveStarted += () => events.Add("moveStarted");
        slider.moveEnded += () => events.Add("moveEnded");
        slider.rotateEnded += () => events.Add("rotateEnded");
        slider.valueChangeEnded += () => events.Add("valueChangeEnded");
    }

    static RectTransform Rect(string name, Transform parent, Vector2 anchor, Vector2 position)
    {
        // Every rect, the content included, gets a Look so that handle states can be read back.
        var rect = (RectTransform)new GameObject(name, typeof(RectTransform), typeof(Look)).transform;
        rect.SetParent(parent, false);
        (rect.anchorMin, rect.anchorMax, rect.anchoredPosition, rect.sizeDelta) = (anchor, anchor, position, new Vector2(10, 10));
        return rect;
    }

    static PointerEventData Pointer(float x, float y, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        => new PointerEventData(null) { position = new Vector2(x, y), button = button };

    /// <summary>
    /// One full grab, move and release, sent straight to the slider.
    /// </summary>
    void Drag(float x, float y, float toX, float toY)
    {
        slider.OnPointerDown(Pointer(x, y));
        slider.OnDrag(Pointer(toX, toY));
        slider.OnPointerUp(Pointer(toX, toY));
    }

    [Fact]
    public void EdgeHandleFollowsThePointerFromItsGrabPointAndDrivesTheContent()
    {
        // Right-button input must leave the slider untouched and fire nothing.
        slider.OnPointerDown(Pointer(-23, 2, PointerEventData.InputButton.Right));
        slider.OnDrag(Pointer(-43, 0, PointerEventData.InputButton.Right));
        Assert.Empty(events);
        // The left handle sits at x -25 and is grabbed 2 units to its right. Moving the pointer to
        // -43 puts the edge at -45, which normalizes to (−45+50)/100 = .05 and gives a value of
        // .1.
        Drag(-23, 2, -43, 0);
        Assert.Equal(.1f, slider.curXMin);
        Assert.Equal(.05f, slider.normalizedValue.curXMin);
        Assert.True(content.anchorMin == new Vector2(.05f, 0) && content.anchorMax == new Vector2(.75f, 1));
        Assert.Equal(new[] { "changed", "valueChangeEnded" }, events);
    }

    [Fact]
    public void EdgesAndValuesAreClampedToTheAreaAndTheMinimumRange()
    {
        // The bottom edge is dragged far past the top. It stops at curYMax 1 minus minYRange .25.
        Drag(0, -50, 0, 60);
        Assert.Equal(.75f, slider.curYMin);
        // The left edge is dragged toward x 45 (1.9) but is held at curXMax 1.5 minus .25.
        Drag(-25, 37.5f, 45, 37.5f);
        Assert.Equal(1.25f, slider.curXMin);
        slider.normalizedValue = new RectSlider.RectSliderValue { curXMin = -.5f, curXMax = .95f, curYMin = .5f, curYMax = .625f };
        // A normalized curXMin of -.5 clamps to 0. The .125-high y range is widened to .25 by
        // lowering curYMin to .375.
        Assert.True(slider.value == new RectSlider.RectSliderValue { curXMax = 1.9f, curYMin = .375f, curYMax = .625f });
    }

    [Fact]
    public void MoveHandleKeepsTheSizeInsideTheArea()
    {
        // A 40-unit push would move the content to x 15..65. It is held at 0..50 instead, keeping
        // its width of 1.
        Drag(2, 3, 42, 3);
        Assert.True(slider.value == new RectSlider.RectSliderValue { curXMin = 1, curXMax = 2, curYMax = 1 });
        Assert.Equal(new[] { "moveStarted", "changed", "moveEnded" }, events);
    }

    [Fact]
    public void RotateHandleTurnsCounterClockwisePositive()
    {
        // The rotate handle starts at (0, 70), straight above the content centre. Swinging the
        // pointer to the left reads +90 degrees, and swinging it to the right reads -90.
        slider.OnPointerDown(Pointer(0, 70));
        slider.OnDrag(Pointer(-50, 0));
        Assert.Equal(90f, slider.curRotation, 3);
        slider.OnDrag(Pointer(50, 0));
        slider.OnPointerUp(Pointer(50, 0));
        Assert.Equal(-90f, slider.curRotation, 3);
        Assert.True(content.localRotation * Vector3.up == Vector3.right);
        Assert.Equal(new[] { "changed", "changed", "rotateEnded" }, events);
    }

    [Fact]
    public void SliderHandleKeepsItsLookWhileGrabbedAndReplaysTheExitOnRelease()
    {
        new GameObject("events", typeof(EventSystem));
        var handle = slider.m_HandleRect_Left.GetComponent<Look>();
        // While the handle is grabbed, an exit keeps the handle Highlighted. Release then applies
        // the pending exit and shows Normal.
        handle.OnPointerEnter(Pointer(-25, 0));
        handle.OnPointerDown(Pointer(-25, 0));
        handle.OnPointerExit(Pointer(-60, 0));
        handle.OnDrag(Pointer(-45, 0));
        Assert.Equal("Highlighted", handle.last);
        Assert.Equal(.1f, slider.curXMin);
        handle.OnPointerUp(Pointer(-45, 0));
        Assert.Equal("Normal", handle.last);
        var move = slider.m_HandleRect_Move.GetComponent<Look>();
        // Pressing and releasing the move handle without a drag fires only valueChangeEnded. The
        // slider's game object stays selected until the release.
        move.OnPointerEnter(Pointer(-45, 0));
        move.OnPointerDown(Pointer(-45, 0));
        move.OnPointerExit(Pointer(-60, 0));
        Assert.True(move.last == "Normal" && EventSystem.current.currentSelectedGameObject == slider.gameObject);
        move.OnPointerUp(Pointer(-60, 0));
        Assert.Null(EventSystem.current.currentSelectedGameObject);
        Assert.Equal(new[] { "changed", "valueChangeEnded", "valueChangeEnded" }, events);
    }
}
