/*
 * Drives single game components through the messages, frames and calls they answer, then checks
 * their state and the errors that the SceneTest base captures in logs. The helpers build objects
 * while inactive where needed, so that activation sees every reference. Several tests expect a
 * missing reference to be logged as an error naming the object and the type.
 */
using System;
using System.Linq;
using TordeRel;
using TordeRel.CheatGui;
using UnityEngine;
using Xunit;

public class GamePartTests : SceneTest
{
    /// <summary>
    /// allowGui lives on the shared Cheat.Instance, so it is put back to false in finally even if
    /// SendMessage throws; the result is whether the GUI ends enabled.
    /// </summary>
    static bool Toggle(bool allowGui, bool on, string message)
    {
        Cheat.Instance.allowGui = allowGui;
        var go = new GameObject("cheat");
        var gui = go.AddComponent<CheatGui>();
        go.AddComponent<BridgeConstructorOnLongPressOrGestureToggler>().cheatGui = gui;
        gui.enabled = on;
        try { go.SendMessage(message, new PointCloudGesture()); }
        finally { Cheat.Instance.allowGui = false; }
        return gui.enabled;
    }

    [Fact]
    public void LongPressOrGestureTogglesCheatGui()
    {
        // With allowGui set, both messages flip the GUI: off to on, and on to off.
        Assert.True(Toggle(true, false, "OnLongPress"));
        Assert.False(Toggle(true, true, "OnCustomGesture"));
    }

    [Fact]
    public void WithoutAllowGuiOnlyOff()
    {
        // Without allowGui the GUI is never turned on, while an enabled one is still turned off.
        Assert.False(Toggle(false, false, "OnCustomGesture"));
        Assert.False(Toggle(false, true, "OnLongPress"));
    }

    [Fact]
    public void LeaderboardIsTheMemberName()
    {
        new BridgeLeaderboard { MemberName = "GP.best" }.Report(42);
        // The score is filed under the MemberName string itself.
        Assert.Equal(42, Social.reportedScores["GP.best"]);
    }

    [Fact]
    public void LinkCounterZeroesEveryType()
    {
        var counter = new BridgeLinkCounter();
        var types = Enum.GetValues<BridgeLinkType>();
        Assert.Equal(types.Length, counter.Count);
        counter[BridgeLinkType.Steel] = 3;
        // SetZero must reset the Steel count of 3 along with every other type, and the counter
        // holds one entry per enum value.
        counter.SetZero();
        Assert.Equal(types.Select(t => (t, 0)), counter.Select(p => (p.Key, p.Value)).OrderBy(p => p.Key));
    }

    [Fact]
    public void TooltipWidgetIsAComponent()
    {
        var go = new GameObject("tip");
        // GetComponent<MonoBehaviour> returning the widget shows that it is a MonoBehaviour.
        Assert.Same(go.AddComponent<BridgeTooltipWidget>(), go.GetComponent<MonoBehaviour>());
    }

    [Fact]
    public void CrosshairShowsHidesAndMoves()
    {
        var camera = new GameObject("c").AddComponent<Camera>();
        camera.transform.position = new Vector3(10, 20, -10);
        var crosshair = new GameObject("x", typeof(Renderer), typeof(Crosshair)).GetComponent<Crosshair>();
        var renderer = crosshair.GetComponent<Renderer>();
        crosshair.Hide();
        Assert.False(renderer.enabled);
        crosshair.Show();
        Assert.True(renderer.enabled);
        crosshair.UpdatePosition(camera, new Vector2(Screen.width / 2f + Screen.height / 2f, Screen.height));
        // The screen point lies half the screen height right of and above the centre; the test
        // expects this to move the crosshair 5 units in x and in y from the camera, (10,20) to
        // (15,25), keeping z at -10.
        Assert.Equal(new Vector3(15, 25, -10), crosshair.transform.position);
    }

    static FacebookBox Box(bool small, bool large)
    {
        var go = new GameObject("fb");
        go.SetActive(false);
        var box = go.AddComponent<FacebookBox>();
        box.label = new GameObject("label", typeof(TextMesh), typeof(TextLabel)).GetComponent<TextLabel>();
        box.backgroundSprite = new GameObject("bg", typeof(Renderer)).GetComponent<Renderer>();
        // The background sits at (1,1,1), where the error test expects the label to be moved.
        box.backgroundSprite.transform.position = Vector3.one;
        if (small) box.smallCogWheel = new GameObject("s").AddComponent<RotatingObject>();
        if (large) box.largeCogWheel = new GameObject("l").AddComponent<RotatingObject>();
        go.SetActive(true);
        return box;
    }

    [Fact]
    public void FacebookErrorIsRedCentredAndStopsWheels()
    {
        var box = Box(true, true);
        box.smallCogWheel.angularSpeed = box.largeCogWheel.angularSpeed = 90;
        box.error = "offline";
        var mesh = box.label.GetComponent<TextMesh>();
        Assert.Equal(("offline", Color.red, Vector3.one), (mesh.text, mesh.color, mesh.transform.position));
        // Setting error must show the text in red at the background's position and stop both
        // wheels, all without logging.
        Assert.Equal((0f, 0f), (box.smallCogWheel.angularSpeed, box.largeCogWheel.angularSpeed));
        Assert.Empty(logs);
    }

    [Fact]
    public void FacebookAwakeReportsAMissingWheel()
    {
        Box(true, false);
        // A missing large wheel logs one error naming "fb"; a missing small wheel then adds a
        // second.
        Assert.Equal("Error: fb: missing reference of type RotatingObject", Assert.Single(logs));
        Box(false, true);
        Assert.Equal(2, logs.Count);
    }

    [Fact]
    public void AnimationEventsReachIngame()
    {
        GameObject a = new GameObject("a"), b = new GameObject("b"), forwarder = new GameObject("f");
        var ingame = new GameObject("ingame").AddComponent<Ingame>();
        ingame.foldoutButtons = new[] { a };
        ingame.buttonsUnderFoldout = new[] { b };
        forwarder.SetActive(false);
        forwarder.AddComponent<FoldoutAnimationEventForwarder>().ingame = ingame;
        forwarder.SetActive(true);
        forwarder.SendMessage("OnToggleFoldoutButtons");
        // Both objects start active; each animation event switches off only its own group, first
        // a, then b.
        Assert.Equal((false, true), (a.activeSelf, b.activeSelf));
        forwarder.SendMessage("OnToggleButtonsUnderFoldout");
        Assert.Equal((false, false), (a.activeSelf, b.activeSelf));
        Assert.Empty(logs);
        new GameObject("bare", typeof(FoldoutAnimationEventForwarder));
        // A forwarder added with no Ingame logs a missing reference at once.
        Assert.Equal("Error: bare: missing reference of type Ingame", Assert.Single(logs));
    }

    static InstantiateEffect Effects(out ParticleSystem first, out ParticleSystem second)
    {
        var fx = new GameObject("fx").AddComponent<InstantiateEffect>();
        fx.ParticlePrefab = Host.CreatePrefab("one", typeof(ParticleSystem));
        fx.ParticlePrefab2 = Host.CreatePrefab("two", typeof(ParticleSystem));
        Frames();
        fx.InstatiateNow();
        first = GameObject.Find("one(Clone)").GetComponent<ParticleSystem>();
        second = GameObject.Find("two(Clone)").GetComponent<ParticleSystem>();
        // Both particle counts start at 5, so neither effect is done until a test sets its count
        // to 0.
        first.particleCount = second.particleCount = 5;
        return fx;
    }

    [Fact]
    public void EffectIsDestroyedWhenItsParticlesAreDone()
    {
        var fx = Effects(out var first, out var second);
        Assert.Equal((fx.transform, fx.transform), (first.transform.parent, second.transform.parent));
        first.particleCount = 0;
        Frames();
        // Only the effect whose count reached 0 is destroyed on the next frame; the bool cast is
        // false for a destroyed object.
        Assert.Equal((false, true), ((bool)first, (bool)second));
        second.particleCount = 0;
        Frames();
        Assert.False(second);
    }

    [Fact]
    public void DisablingDestroysBothEffects()
    {
        var fx = Effects(out var first, out var second);
        // Disabling the spawner destroys both effects even though each still has 5 particles.
        fx.enabled = false;
        Frames();
        Assert.Equal((false, false), ((bool)first, (bool)second));
    }

    [Fact]
    public void PopupButtonPressShowsAchievements()
    {
        var go = new GameObject("p", typeof(TordeRel.Button), typeof(PopupGUIButtonHandler));
        go.GetComponent<TordeRel.Button>().handler = go.GetComponent<PopupGUIButtonHandler>();
        int shown = Social.achievementsShown;
        go.SendMessage("OnMouseEnter");
        go.SendMessage("OnMouseExit");
        // The three messages together must show the achievements exactly once.
        go.SendMessage("OnMouseUpAsButton");
        Assert.Equal(shown + 1, Social.achievementsShown);
    }

    [Fact]
    public void ScaleIsRestoredEveryFrame()
    {
        var go = new GameObject("s", typeof(RestoreInitialScale));
        go.transform.localScale = Vector3.one * 2;
        Frames();
        // The 2 set before the first frame is the scale that gets restored, not the 1 set after
        // it.
        go.transform.localScale = Vector3.one;
        Frames();
        Assert.Equal(Vector3.one * 2, go.transform.localScale);
    }
}
