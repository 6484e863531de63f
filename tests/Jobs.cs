// One test a job of the game (design: "The jobs"), each run through the example's scenes as a player would.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    // The engine stand-in is one world: each test starts it anew.
    public Jobs()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        (AudioListener.volume, Time.timeScale, Application.quitting, Input.mouseHeld) = (1, 1, false, false);
        UnityEngine.Random.seed = 1;
        System.Console.SetError(TextWriter.Null);
    }

    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    [Fact]
    public void Splash_then_tap_screen_then_language()
    {
        Host.Start();
        Host.Wait(2.9f);
        Assert.Equal(0, At("Main Camera").y);
        Host.Wait(0.2f);
        Assert.Equal(10, At("Main Camera").y);
        Host.Press(0, 10);
        Host.Release();
        Host.Wait(1.5f);
        Assert.Equal(20, At("push").x);
        Assert.Equal(10, At("Main Camera").y);
        Host.Wait(0.2f);
        Assert.Equal(0, At("push").x);
        Host.Click("push");
        Assert.Equal(20, At("Main Camera").y);
    }
}
