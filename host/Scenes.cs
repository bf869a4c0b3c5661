using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The build scenes, 0 Menu, 1 Game, 2 Loading, set up as their scene files would: every serialized and public
/// field of the scripts is set, private ones by reflection. Missing art is left out.
/// </summary>
public static class Scenes {

    /// <summary>
    /// The array order is the build index that SceneManager loads by: Menu 0, Game 1, Loading 2.
    /// Host.Start adds these to Engine.scenes before it loads index 0.
    /// </summary>
    public static readonly (string, Action)[] Build = { ("Menu", Menu), ("Game", Game), ("Loading", Loading) };

    /// <summary>
    /// Ground is put on this layer, and Player's Tile mask is the single bit 1 &lt;&lt; 8, that is
    /// 256, so the two must change together.
    /// </summary>
    const int TileLayer = 8;

    static void Menu() {
        var sounds = Go("SoundManager");
        sounds.AddComponent<SoundManager>();
        Sound(sounds, "music", true);
        Sound(sounds, "click");
        Go("AdManager").AddComponent<AdManager>();
        var fade = Go("Fade");
        var mainUI = Go("MainUI", active: false);
        var menu = Go("MenuManager");
        // The two record labels sit under MainUI, so they are hidden with it until it is shown.
        Add<MenuManager>(menu, "fade", fade, "exitForm", Go("ExitForm", active: false), "mainUI", mainUI, "animFade", fade.AddComponent<Animator>(),
            "HighScoreTxt", Label("HighScore", mainUI), "BestDistanceText", Label("BestDistance", mainUI), "bikeRide", Sound(menu, "bike ride", true));
    }

    static void Loading() {
        // global:: is needed because inside Scenes the name Loading means this method, not the
        // Loading script type.
        Go("Loading").AddComponent<global::Loading>();
        Add<PutarObj>(Go("Spinner"), "speed", -6f);
    }

    static void Game() {
        var enemy = Go("Enemy", x: -5);
        var gameover = Go("GameoverPanel", active: false);
        var pause = Go("PausePanel", active: false);
        var fade = Go("Fade");
        var tutor = Go("Tutorial", active: false);
        var manager = Go("GameManager");
        // The score and distance labels have no parent, so they stay visible, while the count
        // labels sit under GameoverPanel and show only with it.
        Add<GameManager>(manager, "EnemyAnimator", new[] { enemy.AddComponent<Animator>() }, "animGameover", gameover.AddComponent<Animator>(),
            "animPause", pause.AddComponent<Animator>(), "animFade", fade.AddComponent<Animator>(), "animTutor", tutor.AddComponent<Animator>(),
            "objTutor", tutor, "fadeObj", fade, "GameoverPanel", gameover, "panelPause", pause,
            "scoreTxtView", Label("Score", null), "distanceTxtView", Label("Distance", null),
            "countScoreTxt", Label("CountScore", gameover), "countDistanceTxt", Label("CountDistance", gameover),
            "coinCunds", Sound(manager, "coin count"), "soundEnemy", new[] { Sound(enemy, "enemy", true) });
        Go("EventSystem").AddComponent<EventSystem>();

        var rider = Go("Rider");
        rider.AddComponent<Animator>();
        rider.AddComponent<Rigidbody2D>();
        Box(rider, 1, 1, false);
        // The rider's 1×1 box spans y -0.5 to 0.5, so GroundCheck at y -0.5 marks its bottom edge.
        Go("GroundCheck", rider, y: -0.5f);
        Add<Player>(rider, "Tile", (LayerMask)(1 << TileLayer), "coinSound", Sound(rider, "coin"), "bikeRide", Sound(rider, "bike ride", true),
            "bikeJump", Sound(rider, "jump", length: 1), "bikeDeath", Sound(rider, "death"), "bikeDown", Sound(rider, "landing"));
        Add<PutarRoda>(Go("BackWheel", rider, x: -0.5f, y: -0.3f), "speed", -10f);
        Add<PutarRoda>(Go("FrontWheel", rider, x: 0.5f, y: -0.3f), "speed", -10f);
        // A ground 1 high centred at y -1 has its top at -0.5, the same line as GroundCheck, so
        // the rider starts resting on it.
        Box(Go("Ground", layer: TileLayer, y: -1), 40, 1, false);

        var background = Go("Background");
        background.AddComponent<Renderer>();
        Add<Scroller>(background, "startingSpeed", 0.1f, "speedMultiplier", 1f);

        // The coin group is built in the scene so that its three coins, at x -1, 0 and 1, can be
        // parented to it; it becomes a prefab only after they are added.
        var coins = Go("Coins", tag: "CoinGroup");
        Box(coins, 3, 1, true);
        for (var i = 0; i < 3; i++) {
            var coin = Go("Coin", coins, tag: "Coin", x: i - 1);
            Box(coin, 0.5f, 0.5f, true);
            Add<PutarObj>(coin, "speed", 5f);
        }
        // Both spawners stand at x 12, and the screen edge at x -12; the tests expect a first
        // spawn after times seconds and then one every rates seconds.
        Add<ObstekelManager>(Go("ObstacleSpawner", x: 12), "Obstekels", new[] { Obstacle("Rock"), Obstacle("Barrel") }, "times", 3f, "rates", 4f);
        Add<ObstekelManager>(Go("CoinSpawner", x: 12, y: 2), "Obstekels", new[] { Engine.Prefab(coins) }, "times", 2f, "rates", 6f);
        // Box returns the collider, so its gameObject is the ScreenEdge that gets DestroyManager.
        Box(Go("ScreenEdge", x: -12), 1, 20, false).gameObject.AddComponent<DestroyManager>();
    }

    static GameObject Obstacle(string name) {
        var obstacle = Go(name, tag: "Obstekel");
        Box(obstacle, 1, 1, false);
        // Engine.Prefab takes the object out of Engine.objects, so it is never woken or found by
        // tag; Instantiate makes the copies that run.
        return Engine.Prefab(obstacle);
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged", int layer = 0, float x = 0, float y = 0) {
        var go = new GameObject(name) { tag = tag, layer = layer };
        // The implicit bool of Object turns a null or destroyed parent into a root object.
        go.transform.SetParent(parent ? parent.transform : null);
        go.transform.localPosition = new Vector3(x, y, 0);
        // In a build, Engine.building silences the show or hide line and skips waking.
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and sets its fields from name, value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new() {
        var c = go.AddComponent<T>();
        // fields holds name, value pairs. Each name must be a field that GetField finds on T with
        // these flags, or SetValue is called on null and throws; an odd count runs past the end.
        for (var i = 0; i < fields.Length; i += 2) {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        }
        return c;
    }

    /// <summary>
    /// A looping sound is also marked playOnAwake and a one-shot one is not; length defaults to 0,
    /// and the jump clip alone is given 1 s.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip, bool loop = false, float length = 0) =>
        Add<AudioSource>(go, "clip", new AudioClip { name = clip, length = length }, "loop", loop, "playOnAwake", loop);

    /// <summary>
    /// A null parent leaves the label a root object.
    /// </summary>
    static Text Label(string name, GameObject parent) => Go(name, parent).AddComponent<Text>();

    static Collider2D Box(GameObject go, float width, float height, bool trigger) =>
        Add<Collider2D>(go, "size", new Vector2(width, height), "isTrigger", trigger);
}
