// The rules and branches that the jobs rest on, grouped.
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class Rules : World
{
    [Fact]
    public void Locked_stage_2_and_locked_levels_do_nothing()
    {
        // 12 completed levels leave stage 2 locked: the click moves neither the camera nor lock2
        // from y 40.
        PlayerPrefs.SetInt("levelcomplete", 12);
        Menu("b_back", "level2");
        Assert.Equal((40, 40), (At("Main Camera").y, At("lock2").y));
        // With one level done, level 2 is locked, so its click loads nothing and CurLevel stays
        // unset at 0.
        PlayerPrefs.SetInt("levelcomplete", 1);
        Host.Click("level1");
        Host.Click("2");
        Assert.Equal(("main_menu", 0), (Application.loadedLevelName, Pref("CurLevel")));
    }

    [Fact]
    public void Stage_2_counts_its_levels_from_13()
    {
        (PlayerPrefs.ints["CurStage"], PlayerPrefs.ints["levelcomplete"]) = (2, 13);
        // In stage 2, button "2" stands for level 14, which levelcomplete 13 keeps locked. Button
        // "1" starts level 13 with a target of 20000.
        Menu("2");
        Assert.Equal("main_menu", Application.loadedLevelName);
        Host.Click("1");
        Assert.Equal(("1", 13, 20000), (Application.loadedLevelName, Pref("CurLevel"), Pref("CurScore")));
    }

    [Fact]
    public void Next_after_level_12_goes_on_to_stage_2()
    {
        // Winning level 12 and clicking b_next with one frame moves on to stage 2, level 13,
        // target 20000; bg1 is removed, as stage 2 does in Jobs.cs.
        Level(1, 12, 18000);
        Host.Click("b_score");
        Kill(1);
        Host.Click("b_next");
        Host.Frames(1);
        Assert.Equal((2, 13, 20000), (Pref("CurStage"), Pref("CurLevel"), Pref("CurScore")));
        Assert.False(GameObject.Find("bg1"));
    }

    [Fact]
    public void Levelcomplete_is_only_raised_by_a_win()
    {
        // Losing level 5 leaves levelcomplete at 5. Winning level 1 would write 2, yet it also
        // leaves 5.
        PlayerPrefs.SetInt("levelcomplete", 5);
        Level(1, 5, 3000);
        Player.hp = 0;
        Host.Wait(5);
        Assert.Equal((0, 5), (At("lose").y, Pref("levelcomplete")));
        Level(1, 1, 1000);
        Host.Click("b_score");
        Kill(1);
        Assert.Equal((0, 5), (At("win").y, Pref("levelcomplete")));
    }

    [Fact]
    public void A_paused_game_stands_still()
    {
        Level(1, 1, 1000);
        // While paused, neither the enemy's movement nor two seconds of pressing change anything;
        // once unpaused, the enemy moves again.
        var e = Enemy(0, 2, 3);
        e.speed = 1;
        Host.Click("b_pause");
        var at = e.transform.position;
        Host.Press(0, 0.7f);
        Host.Wait(2);
        Host.Release();
        Assert.Equal((at, 3), (e.transform.position, e.hp));
        Host.Click("b_pause");
        Assert.NotEqual(at, e.transform.position);
    }

    [Theory]
    [InlineData(1, "healthpack(Clone)")]
    [InlineData(2, "rage(Clone)")]
    public void The_first_bonus_by_stage_comes_at_15_kills(int stage, string bonus)
    {
        Level(stage, 1, 99999);
        // The 14th kill drops nothing, and the 15th drops exactly one item, which depends on the
        // stage.
        Kill(14);
        Assert.Empty(GameObject.FindGameObjectsWithTag("items"));
        Kill(1);
        Assert.Equal(new[] { bonus }, GameObject.FindGameObjectsWithTag("items").Select(o => o.name));
    }

    [Fact]
    public void No_shooting_while_an_item_is_picked()
    {
        Level(1, 1, 99999);
        Kill(15);
        var e = Enemy(0, 2, 3);
        // The press is at (2, 0), where Kill places its enemies, and is then moved onto the
        // target. The enemy's hp stays at 3.
        Host.Press(2, 0);
        Host.Move(0, 0.7f);
        Host.Wait(2);
        Assert.Equal(3, e.hp);
    }

    // The status file, answered "yes" by a server on this machine that the proxy setting points at.
    [Fact]
    public async Task A_status_of_yes_quits_the_game()
    {
        // Port 0 lets the system choose a free port. The default proxy is pointed at that port so
        // that the WWW request reaches this server.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        var answering = Answer(server);
        var proxy = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = new WebProxy($"http://{server.LocalEndpoint}");
        try
        {
            Menu("b_back");
            Assert.False(Application.quitting);
            // The status fetch finishes outside the frame loop, so frames run with 10 ms pauses,
            // about 10 seconds at most, until WWW's text is "yes".
            for (int i = 0; i < 1000 && !Application.quitting; i++)
            {
                Host.Frames(1);
                await Task.Delay(10);
            }
            Assert.True(Application.quitting);
            Assert.Equal(1, Pref("payss"));
        }
        finally
        {
            // The proxy is restored so that later tests are not affected. Stopping the listener
            // makes the pending accept fail, which ends Answer's loop.
            HttpClient.DefaultProxy = proxy;
            server.Stop();
        }
    }

    // Every request that reaches it gets the answer, as more than one can come while it listens.
    static async Task Answer(TcpListener server)
    {
        while (true)
        {
            using var client = await server.AcceptTcpClientAsync();
            var stream = client.GetStream();
            // One read takes the request and ignores it, because the reply never depends on it.
            await stream.ReadAsync(new byte[4096]);
            // Content-Length 3 covers exactly "yes", and Connection: close ends each exchange. The
            // using declaration disposes the client before the next accept.
            await stream.WriteAsync("HTTP/1.1 200 OK\r\nContent-Length: 3\r\nConnection: close\r\n\r\nyes"u8.ToArray());
        }
    }
}
