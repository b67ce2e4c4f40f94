using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds the game's scene from its real classes, as a scene file does in the engine, and runs its frames.
public class Scene
{
    public Camera camera;
    public levelManager level;
    public Player player;
    public ParticleSystem explosion;
    public Sparky sparky;
    public SpecialBlox special;
    public UFO ufo;
    public ZarethsSword sword;
    public Text board;
    public touchControls controls;
    public Attractor attractor;
    /// <summary>
    /// Assignable static fields of the assembly that holds Player, with the values first seen;
    /// since the dictionary is static, the first Scene in the process fills it and every later one
    /// reuses it.
    /// </summary>
    static Dictionary<FieldInfo, object> initial;
    /// <summary>
    /// TextMesh components that newTexts has already reported; Add returns false for these, so each
    /// one is listed once even if its text changes later.
    /// </summary>
    HashSet<TextMesh> shown = new HashSet<TextMesh>();

    public Scene()
    {
        // Clears the engine's objects, pending invokes, contacts and prefs, and reseeds Random
        // with 1, so nothing from an earlier scene keeps running.
        Engine.Reset();
        // The game's state is static, so a fresh scene puts back what it held when the game began.
        initial ??= typeof(Player).Assembly.GetTypes()
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(field => !field.IsInitOnly && !field.IsLiteral).ToDictionary(field => field, field => field.GetValue(null));
        foreach (var (field, value) in initial) field.SetValue(null, value);
        // With size 10 on the 1920 by 1080 screen, the view is 20 units high and about 35.6 wide,
        // centred on (0, 3).
        camera = make("camera", 0, 3, -10).AddComponent<Camera>();
        camera.orthographicSize = 10;

        // The platform to copy, kept inactive as a template, with its spikes.
        GameObject platform = make("platform", 0, 0, 0);
        platform.layer = 8;
        platform.AddComponent<SpriteRenderer>();
        platform.AddComponent<BoxCollider2D>().size = new Vector2(16, 1);
        platform.AddComponent<PlatformDestroy>();
        // As children, the spikes are copied with every platform and deactivated with it; each
        // sits one unit above the platform, at x -4, 0 or 4.
        foreach (float x in new[] { -4f, 0f, 4f }) {
            GameObject spike = make("spike", x, 1, 0, platform.transform);
            spike.AddComponent<SpriteRenderer>();
            spike.AddComponent<PolygonCollider2D>().isTrigger = true;
            spike.AddComponent<randomActive>();
        }
        // Inactive, so FindObjectsOfType skips the template and its behaviours and colliders never
        // run; Instantiate activates each copy.
        platform.SetActive(false);
        // levelManager copies the platform at its own position, so every platform appears at (4,
        // 0, 0), and its 16-wide box spans x from -4 to 12.
        level = make("levelManager", 4, 0, 0).AddComponent<levelManager>();
        level.platform = platform;

        GameObject hitText = make("hitText", 0, 0, -20);
        hitText.AddComponent<TextMesh>();
        hitText.SetActive(false);
        explosion = make("explosion", 0, 0, 0).AddComponent<ParticleSystem>();

        GameObject body = make("player", 0, 3, 0);
        body.tag = "Player";
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>();
        body.AddComponent<EdgeCollider2D>();
        body.AddComponent<AudioSource>();
        body.AddComponent<Animator>();
        player = body.AddComponent<Player>();
        player.level = level;
        player.hitText = hitText.transform;
        player.explode = explosion;
        player.impact = clip("impact");
        player.jumpAudio = clip("jump");
        player.spawnAudio = clip("spawn");
        player.impactWithBlox = clip("impactWithBlox");

        sparky = make("sparky", -12, 7, -5).AddComponent<Sparky>();
        sparky.player = body.transform;
        sparky.text = make("indicator", 0, 2, 0, sparky.transform).transform;

        GameObject blox = make("rainbow blox", -12, 10, 0);
        blox.AddComponent<BoxCollider2D>();
        blox.AddComponent<AudioSource>();
        special = blox.AddComponent<SpecialBlox>();
        special.isRainbow = true;
        special.bloxGained = 5;
        special.player = body.transform;
        special.sparky = sparky.transform;
        special.hitText = hitText.transform;
        special.got = clip("got");

        ufo = make("ufo", 0, 12, 0).AddComponent<UFO>();
        ufo.player = body.transform;
        sword = make("sword", 0, 4, -2).AddComponent<ZarethsSword>();
        sword.squareroot2 = body.transform;

        GameObject score = make("score board", 0, 0, 0);
        board = score.AddComponent<Text>();
        score.AddComponent<timer>();

        GameObject touch = make("touch controls", 0, 0, 0);
        touch.AddComponent<AudioSource>();
        controls = touch.AddComponent<touchControls>();
        controls.touchAudio = clip("touch");
        controls.goButton = button("go");
        controls.jumpButton = button("jump");
        controls.exitButton = button("exit");
        controls.relaxButton = button("relax");
        controls.learnButton = button("learn");
        controls.blockB = button("blockB");

        attractor = make("attractor", 12, 10, 0).AddComponent<Attractor>();
    }

    /// <summary>
    /// The parent is set before the position because localPosition is relative to the parent; with
    /// no parent, the object is a root and local equals world.
    /// </summary>
    static GameObject make(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static Transform button(string name)
    {
        GameObject made = make(name, 0, 0, 0);
        made.AddComponent<SpriteRenderer>();
        return made.transform;
    }

    static AudioClip clip(string name) => new AudioClip { name = name };

    public void run(float seconds)
    {
        // Runs round(seconds / 0.02) frames: 1 s gives 50, 2.9 s gives 145 and 0.1 s gives 5;
        // Math.Round takes halves to the even number, so 0.01 s gives none.
        for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++) Engine.Frame();
    }

    // The floating texts that have appeared since the last call.
    public List<string> newTexts() =>
        UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(shown.Add).Select(text => text.text).ToList();
}
