// The host's part, which Unity's player and the scene files would do: the scenes that the scripts load,
// laid out in code with only the objects the scripts look up or a player clicks; the mouse; the frames.
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Seconds of game time per frame, passed to Engine.Frame; Wait divides by it, so Wait(1) runs
    /// 50 frames.
    /// </summary>
    public const float frame = 0.02f;

    // First launch: the splash shows.
    public static void Start()
    {
        // Made before the first Build, and Engine.Clear in Frames drops it before any later scene
        // is built, so it exists only in the first scene of a run.
        new GameObject("GameStarted");
        Build("main_menu");
    }

    /// <summary>
    /// Index 0 is the menu and index 1 the level, so Application.loadedLevel reads 0 or 1 and
    /// LoadLevel(1) loads "1"; this runs before Start or any other Host member.
    /// </summary>
    static Host() => Application.levels = new[] { "main_menu", "1" };

    public static void Build(string scene)
    {
        Application.loadedLevelName = scene;
        // Clearing the pending load keeps Frames from building this scene again after the next
        // frame.
        Application.loading = null;
        // Tagged so Camera.main finds it; at z -10 it is in front of every object laid out here,
        // which all lie between z -1 and 1.
        Make("Main Camera", 0, 0, -10, typeof(Camera), typeof(AudioSource)).tag = "MainCamera";
        if (scene == "1") Level(); else Menu();
        // Awake and Main go out only once the whole scene exists, so a script's Awake can look up
        // any object built above.
        Engine.Awake();
    }

    static void Menu()
    {
        var m = Make("menu", 0, -99, 0, typeof(menu), typeof(AudioSource)).GetComponent<menu>();
        Make("splash", 0, 0, 0, typeof(SpriteRenderer));
        m.push = Make("push", 20, 7, 0, typeof(SpriteRenderer));
        Button("t_rus", -3, 20);
        Button("t_eng", 3, 20);
        Button("b_start", 0, 32);
        Button("b_rules", 0, 30);
        Button("b_authors", 0, 28);
        m.textes = Make("textes", 0, 0, 0, typeof(SpriteRenderer));
        // textes was placed at the origin, and Transform.parent keeps that local (0, 0, 0), so its
        // world position becomes the rules object's (-30, 30).
        m.textes.transform.parent = Make("rules", -30, 30, 0).transform;
        Make("authors", 30, 30, 0, typeof(SpriteRenderer));
        Button("level1", -3, 40);
        ((SpriteRenderer)Button("level2", 3, 40).AddComponent(typeof(SpriteRenderer))).color = new Color(0.5f, 0.5f, 0.5f);
        Make("lock2", 3, 40, 0, typeof(SpriteRenderer));
        // Two rows of six, 2.5 apart from x -6.25 to 6.25: i = 8 gives 1 * 2.5 - 6.25 = -3.75 on
        // the lower row at y 48.5.
        for (int i = 1; i <= 12; i++) Button(i.ToString(), (i - 1) % 6 * 2.5f - 6.25f, i > 6 ? 48.5f : 51.5f);
        // Each spot gets its own b_back and b_music, 7 to either side and 4 above; Click tells the
        // copies apart by which one is in view.
        foreach (var (x, y) in new[] { (0, 30), (-30, 30), (30, 30), (0, 40), (0, 50) })
        {
            Button("b_back", x - 7, y + 4);
            Button("b_music", x + 7, y + 4);
        }
    }

    static void Level()
    {
        var player = Make("player", 0, -4, 0, typeof(Control), typeof(AudioSource)).GetComponent<Control>();
        player.player_sprite = Make("player_sprite", 0, -4, 0, typeof(SpriteRenderer), typeof(Animator), typeof(flasher));
        player.atk_speed = 1;
        player.delay_shots = 0.1f;
        player.count_bullet = 3;
        // Prefab keeps the bullet out of the scene list, so only its Instantiate copies update or
        // show.
        player.bullet = Engine.Prefab("bullet");
        player.bullet.AddComponent(typeof(SpriteRenderer));
        ((Bullet)player.bullet.AddComponent(typeof(Bullet))).speed = 2;
        player.white_fon = Engine.Prefab("white_fon");
        player.white_fon.AddComponent(typeof(SpriteRenderer));
        Make("target", 999, 0, 0, typeof(AudioSource));
        Make("hp_t", 0, 0, 0, typeof(GUIText));
        Make("score_t", 0, 0, 0, typeof(GUIText));
        var respawn = Make("respawn", 0, 99, 0, typeof(Respawn)).GetComponent<Respawn>();
        respawn.speed = 2;
        respawn.enemy1 = Enemy("enemy1", 3, 1, 5, 100);
        respawn.enemy2 = Enemy("enemy2", 5, 0.7f, 10, 150);
        respawn.enemy3 = Enemy("enemy3", 8, 1.2f, 15, 250);
        respawn.bonus1 = Item("healthpack");
        respawn.bonus2 = Item("bomb");
        respawn.bonus3 = Item("rage");
        foreach (var bg in new[] { "bg1", "bg2" })
            Make(bg, 0, 0, 1, typeof(SpriteRenderer), typeof(Collider)).GetComponent<Collider>().size = new Vector3(20, 12, 1);
        var gui = Make("_GUI", 0, 0, 0).transform;
        ((buttons_allign_side)Button("b_pause", 0, 4.3f, gui).AddComponent(typeof(buttons_allign_side))).allign_right = true;
        Button("b_score", 0, 4.3f, gui).AddComponent(typeof(buttons_allign_side));
        Panel("paus", "b_home", "b_restart", "b_music", "b_reset");
        Panel("lose", "b_home", "b_restart");
        Panel("win", "b_home", "b_restart", "b_next");
        Panel("the_end", "b_home");
    }

    static GameObject Make(string name, float x, float y, float z, params Type[] components)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        foreach (var c in components) o.AddComponent(c);
        return o;
    }

    static GameObject Button(string name, float x, float y, Transform panel = null)
    {
        var b = Make(name, 0, 0, 0, typeof(Collider));
        b.transform.parent = panel;
        // Local z -1 puts the unit collider at z -1.5 to -0.5, ahead of the backgrounds (z 0.5 to
        // 1.5) on a ray along +z from the camera, so a button is the nearer hit.
        b.transform.localPosition = new Vector3(x, y, -1);
        return b;
    }

    // Out of view until the scripts move it to y 0; its buttons side by side.
    static void Panel(string name, params string[] buttons)
    {
        var panel = Make(name, 0, 200, 0, typeof(AudioSource)).transform;
        // x = 2.5 i - 1.25 (n - 1) centres the row on the panel: three buttons land at -2.5, 0 and
        // 2.5; four at -3.75, -1.25, 1.25 and 3.75.
        for (int i = 0; i < buttons.Length; i++) Button(buttons[i], 2.5f * i - 1.25f * (buttons.Length - 1), 0, panel);
    }

    static GameObject Enemy(string name, int hp, float speed, int damage, int points)
    {
        var prefab = Item(name, "enemy");
        // Only enemy prefabs get layer 8, and copies keep it, so a Raycast mask of 1 << 8 picks
        // out enemies among the objects built here.
        prefab.layer = 8;
        var e = (enemy)prefab.AddComponent(typeof(enemy));
        (e.hp, e.speed, e.damage, e.points, e.atk_speed) = (hp, speed, damage, points, 1);
        return prefab;
    }

    static GameObject Item(string name, string tag = "items")
    {
        // Out of the scene list, the prefab is invisible to Find, FindGameObjectsWithTag and Show;
        // its tag carries over to each copy.
        var prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent(typeof(Collider));
        return prefab;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.quitting; i++)
        {
            Engine.Frame(frame);
            // A LoadLevel from a script takes effect after the frame ends: the old scene is
            // cleared, the new one built, and any frames left in count run in it.
            if (Application.loading == null) continue;
            Engine.Clear();
            Build(Application.loading);
        }
    }

    static bool InView(GameObject o)
    {
        // Only x and y are checked; with orthographic size 5 on a 1280 by 720 screen, that is
        // about ±8.89 by ±5 around the camera.
        var p = Camera.main.WorldToScreenPoint(o.transform.position);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    static void Mouse(float x, float y) => Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

    // The mouse over the object that the camera sees, down for a frame, then up for a frame.
    public static bool Click(string name)
    {
        // Names repeat (five b_back copies), so only a copy in view counts; if none is, no frame
        // runs and false comes back.
        var o = Engine.objects.FirstOrDefault(o => o.name == name && InView(o));
        if (o == null) return false;
        Press(o.transform.position.x, o.transform.position.y);
        Release();
        return true;
    }

    public static void Press(float x, float y)
    {
        // Held is set before the frame so that Input.NextFrame sees the button go down in that
        // frame.
        Input.mouseHeld = true;
        Move(x, y);
    }

    public static void Move(float x, float y)
    {
        Mouse(x, y);
        Frames(1);
    }

    public static void Release()
    {
        Input.mouseHeld = false;
        Frames(1);
    }

    /// <summary>
    /// Seconds round to whole frames: Wait(0.3) runs 15.
    /// </summary>
    public static void Wait(float seconds) => Frames((int)Math.Round(seconds / frame));

    /// <summary>
    /// At most two decimals and no trailing zeros: 4.30 prints as 4.3.
    /// </summary>
    static string At(Transform t) => $"{t.position.x:0.##} {t.position.y:0.##}";

    // What the screen would show.
    public static string Show()
    {
        // Listed if in view with a collider or an enabled sprite, so a sprite that flasher has
        // switched off drops out until it is back on; enemies add their hp.
        var seen = Engine.objects.Where(o => InView(o) && (o.GetComponent<Collider>() || o.GetComponent<SpriteRenderer>() is { enabled: true }))
            .Select(o => o.name + " " + At(o.transform) + (o.GetComponent<enemy>() is enemy e ? " hp " + e.hp : ""));
        var texts = Engine.objects.Where(o => o.guiText).Select(o => $"{o.name} \"{o.guiText.text}\"");
        // Prefs print in key order, since PlayerPrefs holds them in a SortedDictionary.
        return $"scene {Application.loadedLevelName}, camera {At(Camera.main.transform)}\n  sees: {string.Join(", ", seen)}\n"
            + $"  texts: {string.Join(", ", texts)}\n  volume {AudioListener.volume}, prefs: {string.Join(" ", PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value))}";
    }
}
