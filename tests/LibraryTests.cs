/*
 * Tests the TordeRel library helpers, from parsing, formatting and sequence searches to prefab
 * spawning with a pool, persistent singletons, the PlayerPrefs Bool with its hook, the
 * serializable dictionaries and screen size. Ticker, Pooled and Hook are small types whose
 * counters or stored values the tests observe. Tests that change static or global state restore it
 * in finally blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TordeRel;
using TordeRel.PlayerPreferences;
using UnityEngine;
using Xunit;

public class LibraryTests : SceneTest
{
    public class Ticker : MonoBehaviour
    {
        public int ticks;
        /// <summary>
        /// Ticks once on start and once more each time it resumes, forever, until it is stopped.
        /// </summary>
        public IEnumerator Tick() { for (;;) { ticks++; yield return null; } }
    }

    public class Pooled : Poolable
    {
        public static int made;
        public Pooled() => made++;
    }

    class Hook : IExternalPlayerPrefsHook<bool>
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        public bool GetValue(string key, out bool value) => values.TryGetValue(key, out value);
        public void SetValue(string key, bool value) => values[key] = value;
        public bool hasKey(string key) => values.ContainsKey(key);
    }

    static T Awaken<T>(GameObject go, Action<T> setup) where T : Component
    {
        go.SetActive(false);
        var component = go.AddComponent<T>();
        setup(component);
        go.SetActive(true);
        return component;
    }

    static InstantiatePrefab Spawner(InstantiatePrefab.Method method, GameObject prefab)
        => Awaken<InstantiatePrefab>(new GameObject("host"), i => { i.prefab = prefab; i.method = method; });

    [Fact]
    public void CultureNeutralParseIgnoresTheCurrentCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so parsing "1.5" with the current culture would not
        // give 1.5.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal(1.5f, CultureNeutralParse.Float("1.5"));
            Assert.Equal(2.25, CultureNeutralParse.Double("2.25"));
            Assert.Equal(-1000, CultureNeutralParse.Int("-1000"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void SortableUtcStringPadsEachField()
    {
        // Every field is zero-padded to two digits, date and time are joined by a space, and a Z
        // ends the string.
        Assert.Equal("2024-03-07 09:05:02Z", new DateTime(2024, 3, 7, 9, 5, 2).ToSortableUtcStringFast());
        Assert.Equal("1999-12-31 23:59:58Z", new DateTime(1999, 12, 31, 23, 59, 58).ToSortableUtcStringFast());
    }

    [Fact]
    public void EnumerableHelperPicksFindsAndDetects()
    {
        var items = new[] { 1, 2, 3, 4 };
        var picked = new HashSet<int>();
        var even = new HashSet<int>();
        // With 200 draws, the chance that one of the four values is never picked is about 4 ×
        // 0.75^200, near 4e-25, so the set should hold all of them.
        for (int i = 0; i < 200; i++)
        {
            picked.Add(items.TakeRandom());
            even.Add(items.TakeRandomOrDefault(x => x % 2 == 0));
        }
        Assert.Equal(items, picked.OrderBy(x => x));
        Assert.Equal(new[] { 2, 4 }, even.OrderBy(x => x));
        // No match throws for TakeRandom but gives default(int), 0, for TakeRandomOrDefault, as an
        // empty array does.
        Assert.Throws<InvalidOperationException>(() => items.TakeRandom(x => x > 4));
        Assert.Equal(0, items.TakeRandomOrDefault(x => x > 4));
        Assert.Equal(0, new int[0].TakeRandomOrDefault());
        Assert.True(new[] { "a", "b", "a" }.HasDuplicates());
        Assert.False(items.HasDuplicates());
        Assert.True(new[] { "a", "A" }.HasDuplicates(StringComparer.OrdinalIgnoreCase));
        // IndexOf gives the index of the first match, 2, and outputs its value, 3; with no match
        // it gives -1.
        Assert.Equal(2, items.IndexOf(x => x > 2, out var found));
        Assert.Equal(3, found);
        Assert.Equal(-1, items.IndexOf(x => x > 4));
    }

    [Fact]
    public void InstantiatePrefabOnAwakeOrStartThenRemovesItself()
    {
        var prefab = Host.CreatePrefab("p");
        var awake = Spawner(InstantiatePrefab.Method.Awake, prefab);
        var start = Spawner(InstantiatePrefab.Method.Start, prefab);
        Assert.True(awake.instance.transform.parent == awake.transform);
        Assert.Null(start.instance);
        // Awake spawns during activation, under the spawner; Start spawns only after a frame; a
        // null prefab leaves the component disabled.
        Assert.False(Spawner(InstantiatePrefab.Method.Awake, null).enabled);
        Frames(1);
        Assert.True(start.instance.transform.parent == start.transform);
        Assert.Null(awake.gameObject.GetComponent<InstantiatePrefab>());
        Assert.Null(start.gameObject.GetComponent<InstantiatePrefab>());
    }

    [Fact]
    public void InstantiatePrefabAsNeededRebuildsFromThePreloadedPool()
    {
        Pooled.made = 0;
        var prefab = Host.CreatePrefab("p", typeof(Pooled));
        prefab.GetComponent<Pooled>().preloadCount = 3;
        var spawner = Spawner(InstantiatePrefab.Method.AsNeeded, prefab);
        Assert.Null(spawner.instance);
        Frames(1);
        var first = spawner.instance;
        Assert.True(first.activeInHierarchy);
        spawner.gameObject.SetActive(false);
        Frames(1);
        // == is used rather than Assert.Null, since a destroyed Unity object only compares equal
        // to null while its reference remains.
        Assert.True(first == null);
        spawner.gameObject.SetActive(true);
        Assert.True(spawner.instance.activeInHierarchy && spawner.instance.transform.parent == spawner.transform);
        // made was reset before the prefab was created, so this 4 includes the prefab's own Pooled
        // as well as every copy made since.
        Assert.Equal(4, Pooled.made);
    }

    [Fact]
    public void NamesToLayerMaskCombinesBitsAndReportsUnknownNames()
    {
#pragma warning disable CS0618
        // Unity's built-in Water and UI layers are 4 and 5, and the repeated "Water" sets no new
        // bit; "Default" is layer 0, giving 1, while the unknown "Nope" adds nothing but logs an
        // error.
        Assert.Equal(1 << 4 | 1 << 5, LayerHelper.NamesToLayerMask("Water", "UI", "Water"));
        Assert.Equal(1, LayerHelper.NamesToLayerMask("Default", "Nope"));
#pragma warning restore CS0618
        Assert.Contains("Error: Layer with name \"Nope\" does not exist", logs);
    }

    [Fact]
    public void CoroutineStartsAndStopsByItsMethod()
    {
        var ticker = new GameObject("t").AddComponent<Ticker>();
        ticker.StartCoroutine(ticker.Tick);
        Frames(2);
        // One tick on start and one per frame gives 1 + 2 = 3; stopping by the same method keeps
        // it at 3.
        Assert.Equal(3, ticker.ticks);
        ticker.StopCoroutine(ticker.Tick);
        Frames(2);
        Assert.Equal(3, ticker.ticks);
    }

    [Fact]
    public void PersistentBracketsItsNameOnce()
    {
        Assert.Equal("[Audio]", new GameObject("Audio", typeof(Persistent)).name);
        Assert.Equal("[Audio]", new GameObject("[Audio]", typeof(Persistent)).name);
    }

    [Fact]
    public void FactorySpawnsEachPrefabOnceAndRemovesItsEmptyObject()
    {
        var plain = Host.CreatePrefab("Audio");
        var kept = Host.CreatePrefab("Net", typeof(Persistent));
        kept.GetComponent<Persistent>().useNameConventionWithBrackets = false;
        Action<PersistentSingletonFactory> prefabs = f => f.persistentSingletonPrefabs = new[] { plain, kept };
        var empty = Awaken(new GameObject("f1"), prefabs);
        var busy = Awaken(new GameObject("f2", typeof(Ticker)), prefabs);
        // The plain prefab takes the bracketed name, while the one with the convention off keeps
        // "Net"; the second factory adds no copies, so there are two Persistent objects.
        Assert.True(GameObject.Find("[Audio]") && GameObject.Find("Net"));
        Assert.Equal(2, GameObject.FindObjectsOfType(typeof(Persistent)).Length);
        GameObject.Destroy(GameObject.Find("Net"));
        Frames(1);
        PersistentSingletonFactory.ValidateAll();
        Assert.Null(GameObject.Find("Net"));
        new GameObject("f3").AddComponent<PersistentSingletonFactory>();
        Assert.Contains("Warning: null specified in PersistentSingletonFactory object f3", logs);
        Assert.True(busy);
        // After ValidateAll, the destroyed "Net" stays gone; the factory on an object with nothing
        // else is removed, while the one beside a Ticker stays.
        Assert.True(empty == null);
    }

    [Fact]
    public void BoolStoresItsDefaultOnFirstRead()
    {
        var changes = new List<bool>();
        var b = new Bool("LibraryTests.plain", true) { Changed = changes.Add };
        Assert.False(b.hasKey);
        Assert.True(b.value);
        // The first read stores the default, so hasKey turns true; that store does not fire
        // Changed, and a new Bool on the same key sees the stored false.
        Assert.True(b.hasKey);
        b.value = false;
        Assert.False(new Bool("LibraryTests.plain", true).value);
        Assert.Equal(new[] { false }, changes);
    }

    [Fact]
    public void BoolGoesThroughTheHookAndAnnouncesItsDefault()
    {
        Bool.hook = new Hook();
        try
        {
            var changes = new List<bool>();
            var b = new Bool("LibraryTests.hooked", true) { Changed = changes.Add };
            Assert.True(b.value);
            b.value = false;
            Assert.False(b.value);
            Assert.True(b.hasKey);
            Assert.False(PlayerPrefs.HasKey("LibraryTests.hooked"));
            // Through the hook nothing reaches PlayerPrefs, and Changed fires for the default,
            // true, on the first read as well as for the later false.
            Assert.Equal(new[] { true, false }, changes);
        }
        finally
        {
            Bool.hook = null;
        }
    }

    [Fact]
    public void SerializableDictionariesOverwriteTheFirstMatchAndInsertOnRead()
    {
        var d = new SerializableDictionary<int, string>();
        d.Add(1, "a");
        d[1] = "b";
        Assert.Equal("b", d[1]);
        Assert.False(d.ContainsKey(2));
        Assert.Null(d[2]);
        Assert.True(d.ContainsKey(2));
        d.Clear();
        Assert.False(d.ContainsKey(1));
        var s = new SerializableStringDictionary();
        s.Add("k", "a");
        s.Add("k", "b");
        s["k"] = "c";
        Assert.Equal("c", s["k"]);
        Assert.True(s.Remove("k"));
        // The string dictionary keeps duplicate keys: the indexer overwrites the first, "a" to
        // "c", and Remove takes the first, leaving "b".
        Assert.Equal("b", s["k"]);
        Assert.True(s.Remove("k") && !s.Remove("k"));
        Assert.Null(s["x"]);
        Assert.True(s.ContainsKey("x"));
    }

    [Fact]
    public void ScreenDimensionUsesTheDpiOnlyOnTouchPlatforms()
    {
        var (platform, width, dpi) = (Application.platform, Screen.width, Screen.dpi);
        try
        {
            (Screen.width, Screen.dpi) = (960, 254);
            // 254 dpi / 2.54 = 100 dots per cm, and 960 / 100 = 9.6 cm on Android.
            Application.platform = RuntimePlatform.Android;
            Assert.Equal(100f, ScreenDimension.GetDotsPerCentimeter(), 3);
            Assert.Equal(9.6f, ScreenDimension.GetScreenWidthInCm(), 3);
            Application.platform = RuntimePlatform.WindowsPlayer;
            // On desktop the expected 1920 × 2.54 / 175 ≈ 27.87 cm does not depend on the 960 and
            // 254 just set.
            Assert.Equal(1920 * 2.54f / 175, ScreenDimension.GetScreenWidthInCm(), 3);
            Screen.dpi = 0;
            Application.platform = RuntimePlatform.IPhonePlayer;
            // With dpi 0 on iPhone the expected width is 1920 × 2.54 / 320 = 15.24 cm, and for the
            // cast value 99 the test expects 320 / 2.54 ≈ 125.98 dots per cm.
            Assert.Equal(1920 * 2.54f / 320, ScreenDimension.GetScreenWidthInCm(), 3);
            Application.platform = (RuntimePlatform)99;
            Assert.Equal(320 / 2.54f, ScreenDimension.GetDotsPerCentimeter(), 3);
        }
        finally
        {
            (Application.platform, Screen.width, Screen.dpi) = (platform, width, dpi);
        }
    }
}
