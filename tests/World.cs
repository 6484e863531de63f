// The engine stand-in is one world: each test starts it anew, then lays out a scene with the example's Host.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine state is static, so tests run one at a time and each constructor resets it.
/// </summary>
public abstract class World
{
    protected World()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        (AudioListener.volume, Time.timeScale, Application.quitting, Input.mouseHeld) = (1, 1, false, false);
        // A fixed seed keeps spawns and bonus drops the same on every run.
        UnityEngine.Random.seed = 1;
        System.Console.SetError(TextWriter.Null);
    }

    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static Control Player => GameObject.Find("player").GetComponent<Control>();
    protected static Respawn Spawner => GameObject.Find("respawn").GetComponent<Respawn>();
    protected static enemy[] Enemies => GameObject.FindGameObjectsWithTag("enemy").Select(o => o.GetComponent<enemy>()).ToArray();

    // The menu as it comes back from a level: the level select; then the clicks.
    protected static void Menu(params string[] clicks)
    {
        Engine.Clear();
        Host.Build("main_menu");
        // One frame runs the menu's start-up, which brings it to the level select.
        Host.Frames(1);
        // The failing name is passed as the message.
        foreach (var name in clicks) Assert.True(Host.Click(name), name);
    }

    // Level started as the menu starts it; with calm, after its first frame, the spawned enemy gone and no more coming.
    protected static void Level(int stage, int level, int score, bool calm = true)
    {
        (PlayerPrefs.ints["CurStage"], PlayerPrefs.ints["CurLevel"], PlayerPrefs.ints["CurScore"]) = (stage, level, score);
        Engine.Clear();
        Host.Build("1");
        if (!calm) return;
        // This one frame lets the spawner place its first enemy; the second frame lets the
        // destroyed enemies go.
        Host.Frames(1);
        Spawner.max_enemys = int.MinValue;
        foreach (var e in Enemies) Object.Destroy(e.gameObject);
        Host.Frames(1);
    }

    // An enemy as Respawn makes one, standing still.
    protected static enemy Enemy(float x, float y, int hp)
    {
        // Instantiate returns an Object, so the result is cast.
        var e = ((GameObject)Object.Instantiate(Spawner.enemy1, new Vector3(x, y, 0), Quaternion.identity)).GetComponent<enemy>();
        (e.hp, e.speed) = (hp, 0);
        return e;
    }

    protected static void Kill(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Enemy(2, 0, 0);
            // Two frames per enemy let it die and be counted before the next one.
            Host.Frames(2);
        }
    }
}
