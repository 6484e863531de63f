// One test for each job of the game, run through the example's scenes as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

public class Jobs : World
{
    [Fact]
    public void Splash_then_tap_screen_then_language()
    {
        // The camera is still at y 0 after 2.9 seconds and at y 10 after 3.1, so the move from the
        // splash to the tap screen lands between the two.
        Host.Start();
        Host.Wait(2.9f);
        Assert.Equal(0, At("Main Camera").y);
        Host.Wait(0.2f);
        Assert.Equal(10, At("Main Camera").y);
        // A press and release, with no frames between them, make the tap on the tap screen.
        Host.Press(0, 10);
        Host.Release();
        Host.Wait(1.5f);
        // 1.5 seconds after the tap, push is still at x 20 and the camera has not moved; 0.2
        // seconds later, push has reached x 0.
        Assert.Equal(20, At("push").x);
        Assert.Equal(10, At("Main Camera").y);
        Host.Wait(0.2f);
        Assert.Equal(0, At("push").x);
        // Clicking push moves the camera up to y 20, where the language buttons are.
        Host.Click("push");
        Assert.Equal(20, At("Main Camera").y);
    }

    [Theory]
    [InlineData("t_rus", 0)]
    [InlineData("t_eng", 1)]
    public void Language_is_kept_then_the_main_menu(string language, int lang)
    {
        Host.Start();
        // 4.8 seconds is the total that the test above waits before it clicks push.
        Host.Wait(4.8f);
        Host.Click("push");
        Host.Click(language);
        // The InlineData pairs give the stored value: t_rus keeps 0 and t_eng keeps 1 under
        // "lang".
        Assert.Equal(lang, PlayerPrefs.ints["lang"]);
        Assert.Equal(30, At("Main Camera").y);
    }

    [Fact]
    public void Main_menu_screens_music_and_quit()
    {
        // Menu starts at the level select, so the first b_back goes to the stage select and the
        // second goes to the main menu; b_rules then moves the camera to x -30.
        Menu("b_back", "b_back", "b_rules");
        Assert.Equal(-30, At("Main Camera").x);
        Host.Click("b_back");
        Host.Click("b_authors");
        Host.Click("b_music");
        // Authors is at (30, 30). b_music there sets the global volume to 0, and b_music on the
        // stage select at (0, 40) sets it back to 1.
        Assert.Equal((30, 30), (At("Main Camera").x, At("Main Camera").y));
        Assert.Equal(0, AudioListener.volume);
        Host.Click("b_back");
        Host.Click("b_start");
        Assert.Equal((0, 40), (At("Main Camera").x, At("Main Camera").y));
        Host.Click("b_music");
        Assert.Equal(1, AudioListener.volume);
        Host.Click("b_back");
        // Back from the stage select only returns to the main menu; back on the main menu quits.
        Assert.False(Application.quitting);
        Host.Click("b_back");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void Rules_text_drags_between_0_and_10()
    {
        Menu("b_back", "b_back", "b_rules");
        var textes = GameObject.Find("textes").transform;
        // The press is at the rules screen's centre. A 3-unit drag moves the text by about 3, and
        // the range allows for float error. Dragging further up stops at 10, and dragging down
        // stops at 0.
        Host.Press(-30, 30);
        Host.Move(-30, 33);
        Assert.InRange(textes.localPosition.y, 2.9f, 3.1f);
        Host.Move(-30, 50);
        Assert.Equal(10, textes.localPosition.y);
        Host.Move(-30, 20);
        Assert.Equal(0, textes.localPosition.y);
    }

    [Fact]
    public void Stage_select_opens_stage_2_after_12_levels()
    {
        Menu("b_back", "level1");
        // level1 sends the camera to y 50 and sets CurStage to 1.
        Assert.Equal((50, 1), (At("Main Camera").y, Pref("CurStage")));
        Host.Click("b_back");
        // A levelcomplete of 13 unlocks stage 2, and the next frame shows it: lock2 is moved to y
        // 999 and level2's red channel is 255. Rules.cs checks that 12 is not enough.
        PlayerPrefs.SetInt("levelcomplete", 13);
        Host.Frames(1);
        Assert.Equal(999, At("lock2").y);
        Assert.Equal(255, GameObject.Find("level2").GetComponent<SpriteRenderer>().color.r);
        Host.Click("level2");
        Assert.Equal((50, 2), (At("Main Camera").y, Pref("CurStage")));
    }

    [Fact]
    public void Level_select_starts_the_level()
    {
        // With CurStage 1, the level button "1" loads scene "1" and sets level 1 with a target of
        // 1000.
        PlayerPrefs.SetInt("CurStage", 1);
        Menu("1");
        Assert.Equal("1", Application.loadedLevelName);
        Assert.Equal((1, 1000), (Pref("CurLevel"), Pref("CurScore")));
        Assert.Equal("0 / 1000", GameObject.Find("score_t").guiText.text);
    }

    [Theory]
    [InlineData(1, 1, 2, "bg2")]
    [InlineData(2, 13, 3, "bg1")]
    public void Enemies_spawn_from_the_sides_by_stage(int stage, int level, int kinds, string removed)
    {
        // With calm set to false, the spawner keeps running. The three prefabs get speed 0 so that
        // enemies made from them can be checked where they appear.
        Level(stage, level, 1000, calm: false);
        foreach (var prefab in new[] { Spawner.enemy1, Spawner.enemy2, Spawner.enemy3 }) prefab.GetComponent<enemy>().speed = 0;
        Host.Wait(40);
        // After 40 seconds there are level + 4 enemies: 5 for level 1 and 17 for level 13.
        Assert.Equal(level + 4, Enemies.Length);
        // Each enemy stands at x ±9 (a side) or at y 5.5 (the top).
        Assert.All(Enemies, e => Assert.True(System.Math.Abs(e.transform.position.x) == 9 || e.transform.position.y == 5.5f));
        // Stage 1 uses two enemy kinds and stage 2 uses three, counted by their distinct names.
        Assert.Equal(kinds, Enemies.Select(e => e.name).Distinct().Count());
        Assert.False(GameObject.Find(removed));
        Assert.True(GameObject.Find(removed == "bg1" ? "bg2" : "bg1"));
    }

    [Fact]
    public void Bursts_hit_the_enemy_under_the_target_and_count_its_kill()
    {
        Level(1, 1, 1000);
        // The enemy stands 1.3 units above the press point. After 0.9 seconds its hp has dropped
        // from 4 to 1 and no score has been given yet.
        var e = Enemy(0, 2, 4);
        Host.Press(0, 0.7f);
        Host.Wait(0.9f);
        Assert.Equal(1, e.hp);
        Assert.Equal(0, Player.score);
        // 0.7 seconds later it is gone: one kill and 100 points, shown against the target of 1000.
        Host.Wait(0.7f);
        Assert.False(e);
        Assert.Equal((1, 100), (Spawner.killed, Player.score));
        Assert.Equal("100 / 1000", GameObject.Find("score_t").guiText.text);
    }

    [Fact]
    public void Enemy_bites_until_the_player_dies_and_the_lose_panel_comes()
    {
        Level(1, 1, 1000);
        // The enemy stands 2.5 units below the player and bites for 30, so the first second takes
        // hp from 100 to 70, and by 4 seconds hp is 0.
        var e = Enemy(0, -2.5f, 3);
        (e.speed, e.damage) = (1, 30);
        Host.Wait(1);
        Assert.Equal("70", GameObject.Find("hp_t").guiText.text);
        Host.Wait(3);
        Assert.Equal(0, Player.hp);
        var sprite = GameObject.Find("player_sprite").GetComponent<SpriteRenderer>();
        // Both true and false are seen in 20 single frames, so the dead player's sprite blinks.
        Assert.Equal(2, Enumerable.Range(0, 20).Select(_ => { Host.Frames(1); return sprite.enabled; }).Distinct().Count());
        // The lose panel is still at y 200, out of sight. After 4 more seconds it is at y 0 and
        // _GUI has moved to y 300.
        Assert.Equal(200, At("lose").y);
        Host.Wait(4);
        Assert.Equal((0, 300), (At("lose").y, At("_GUI").y));
    }

    [Fact]
    public void Bonuses_drop_and_a_tap_picks_them()
    {
        // A target of 99999 keeps the kills from winning the level. The 15th kill drops the
        // healthpack, which raises hp from 40 to 100.
        Level(1, 1, 99999);
        Kill(15);
        Player.hp = 40;
        Assert.True(Host.Click("healthpack(Clone)"));
        Assert.Equal(100, Player.hp);
        // Kills 16 to 20 bring the bomb, and tapping it destroys an enemy of 50 hp that stands
        // elsewhere.
        Kill(5);
        var standing = Enemy(-3, 2, 50);
        Assert.True(Host.Click("bomb(Clone)"));
        Assert.False(standing);
        while (!GameObject.Find("rage(Clone)")) Kill(1);
        Assert.True(Host.Click("rage(Clone)"));
        var target = Enemy(0, 2, 20);
        Host.Wait(1);
        Host.Press(0, 0.7f);
        Host.Wait(0.9f);
        // Under rage, 0.9 seconds of bursts take 6 hp (20 to 14), against 3 in the burst test
        // above.
        Assert.Equal(14, target.hp);
    }

    [Theory]
    [InlineData(1, 1, 1000, "win")]
    [InlineData(2, 24, 99999, "the_end")]
    public void Reaching_the_score_wins(int stage, int level, int score, string panel)
    {
        Level(stage, level, score);
        // b_score sets the score one below the target, so one kill wins. levelcomplete becomes
        // level + 1, and stage 2 level 24 shows the_end instead of win.
        Host.Click("b_score");
        Kill(1);
        Assert.Equal(level + 1, Pref("levelcomplete"));
        Assert.Equal(0, At(panel).y);
        Assert.Equal(300, At("_GUI").y);
    }

    [Fact]
    public void In_game_buttons()
    {
        Level(1, 1, 1000);
        // levelcomplete is set to 5 so that b_reset has a value to clear.
        PlayerPrefs.SetInt("levelcomplete", 5);
        Host.Click("b_score");
        Assert.Equal("999 / 1000", GameObject.Find("score_t").guiText.text);
        Host.Click("b_pause");
        // Pause brings the paus panel to y 0 and stops time.
        Assert.Equal((0, 0), (At("paus").y, Time.timeScale));
        Host.Click("b_music");
        Assert.Equal(0, AudioListener.volume);
        // After restart and one frame, the panel is back at y 200, time runs again and the score
        // is 0.
        Host.Click("b_restart");
        Host.Frames(1);
        Assert.Equal((200, 1, 0), (At("paus").y, Time.timeScale, Player.score));
        Host.Click("b_pause");
        Host.Click("b_home");
        // b_home goes to main_menu at the level select (y 50) and sets time running again.
        Assert.Equal(("main_menu", 50, 1), (Application.loadedLevelName, At("Main Camera").y, Time.timeScale));
        Level(1, 1, 1000);
        Host.Click("b_pause");
        Host.Click("b_reset");
        Assert.Equal(("main_menu", 0, 1), (Application.loadedLevelName, Pref("levelcomplete"), Time.timeScale));
    }

    [Fact]
    public void Gui_buttons_go_to_the_screen_sides()
    {
        Level(1, 1, 1000);
        // Placed for the 1280×720 screen, b_pause and b_score end up 7.822 units to either side,
        // and the placing component is removed afterwards.
        Assert.Equal(7.822f, GameObject.Find("b_pause").transform.localPosition.x, 3);
        Assert.Equal(-7.822f, GameObject.Find("b_score").transform.localPosition.x, 3);
        Assert.Null(GameObject.Find("b_pause").GetComponent<buttons_allign_side>());
    }
}
