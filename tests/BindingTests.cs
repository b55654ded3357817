/*
 * Checks the binding components through their frame timing: a Set that lands a frame later against
 * a SetImmediate that lands at once, fetches per key, a binding fed by an injected source, and
 * bindings that read a named service. Each test steps frames with the SceneTest base and checks
 * Data, counters and captured logs. Awaken activates the object only after setup has assigned the
 * new component's fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TordeRel;
using UnityEngine;
using Xunit;

public class BindingTests : SceneTest
{
    public class Echo : Binding<string>
    {
        [Injected] public RootBinding<string> source;
        protected override string GetData() => source.Data + "!";
    }

    /// <summary>
    /// fetches counts every GetData(k) call, so the key test can tell a refetch from a kept value.
    /// </summary>
    public class Keyed : KeyBinding<string, string>
    {
        public string key;
        public int fetches;
        protected override string GetKey() => key;
        protected override string GetData(string k) { fetches++; return k + "!"; }
    }

    public class Service : InitializationBehaviour
    {
        public string value = "a";
        protected override IEnumerable AwakeEx() { yield return null; }
        public void Raise() => SetChanged();
    }

    public class FromService : ServiceToBinding<Service, string>
    {
        protected override string GetData(Service service) => service.value;
    }

    static T Awaken<T>(System.Action<T> setup) where T : Component
    {
        var go = new GameObject("binding");
        go.SetActive(false);
        var component = go.AddComponent<T>();
        setup(component);
        go.SetActive(true);
        return component;
    }

    [Fact]
    public void RootBindingDefersSetAndPublishesEachChangeWithItsPrevious()
    {
        var b = new GameObject("b").AddComponent<RootBinding<string>>();
        var seen = new List<string>();
        b.DataChanged += (before, after) => seen.Add(before + ">" + after + " " + b.DataPrevious);
        Frames(1);
        b.Set("a");
        Assert.Null(b.Data);
        Frames(1);
        Assert.Equal("a", b.Data);
        b.SetImmediate("b");
        Assert.Equal("b", b.Data);
        // With CheckDataToReturn picking Previous, Data reads the value before the last change,
        // "a", until a frame passes; the static hook is reset in finally so later tests see plain
        // Data.
        Binding.CheckDataToReturn = x => Binding.Data.Previous;
        try
        {
            Assert.Equal("a", b.Data);
            Frames(1);
            Assert.Equal("b", b.Data);
        }
        finally
        {
            Binding.CheckDataToReturn = null;
        }
        b.SetImmediate("c");
        b.SetImmediate("d");
        // Two SetImmediate calls in one frame: the test expects Data to read the first, "c", until
        // the next frame.
        Assert.Equal("c", b.Data);
        Frames(1);
        Assert.Equal("d", b.Data);
        b.enabled = false;
        // Each entry is before>after, then DataPrevious when the event fired; the first has null
        // for both before and previous, and disabling raises a last change from "d" to null.
        Assert.Equal(new[] { ">a ", "a>b a", "b>c b", "c>d c", "d> d" }, seen);
    }

    [Fact]
    public void KeyBindingFetchesOnlyForANewKey()
    {
        var b = new GameObject("k").AddComponent<Keyed>();
        b.key = "a";
        Frames(1);
        b.UpdateBindingImmediate();
        Frames(1);
        Assert.Equal(("a!", 1), (b.Data, b.fetches));
        b.key = "b";
        b.UpdateBindingImmediate();
        Assert.Equal(("b!", 2), (b.Data, b.fetches));
        Frames(1);
        // Disabling and re-enabling makes the next frame fetch again, although the key is still
        // "b", so fetches reaches 3.
        b.enabled = false;
        b.enabled = true;
        Frames(1);
        Assert.Equal(("b!", 3), (b.Data, b.fetches));
    }

    [Fact]
    public void DependentBindingUpdatesAfterItsSourceAndNotWhileItIsUnbound()
    {
        var source = new GameObject("s").AddComponent<RootBinding<string>>();
        var echo = Awaken<Echo>(e => e.source = source);
        source.Set("a");
        Frames(1);
        // One frame is enough for Echo to show "a!", so within that frame it updates after its
        // source has taken "a".
        Assert.Equal("a!", echo.Data);
        echo.UpdateBinding();
        source.Set("b");
        Frames(1);
        Assert.Equal("b!", echo.Data);
        source.enabled = false;
        // With its source disabled Echo is unbound, and an immediate update leaves Data null
        // rather than "b!".
        echo.UpdateBindingImmediate();
        Assert.Null(echo.Data);
    }

    [Fact]
    public void ServiceToBindingWaitsForTheNamedServiceAndRereadsOnChanged()
    {
        var service = new GameObject("svc").AddComponent<Service>();
        // SourceName is a non-public instance field, set by reflection to the GameObject's name
        // "svc" before activation.
        var name = typeof(ServiceToBinding<Service, string>).GetField("SourceName", BindingFlags.NonPublic | BindingFlags.Instance);
        var b = Awaken<FromService>(f => name.SetValue(f, "svc"));
        Assert.False(b.IsInitialized);
        Frames(1);
        Assert.Equal("a", b.Data);
        service.value = "b";
        service.Raise();
        Assert.Equal("b", b.Data);
    }

    [Fact]
    public void ServiceToBindingWithoutItsServiceStaysUnbound()
    {
        var b = new GameObject("b").AddComponent<FromService>();
        Frames(1);
        Assert.Null(b.Data);
        Assert.False(b.IsBound);
        Assert.Contains("Error: FromService: service Service \"\" not found", logs);
    }
}
