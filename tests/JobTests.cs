using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of ../shared/JOBS.md played as the host plays it: a fresh engine with the host's scenes, its own
/// PlayerPrefs file, and the player's actions given as host lines. The screen is what the stand-in writes.
/// </summary>
public class JobTests : IDisposable {

    /// <summary>
    /// Set as Console.Out, it takes every Engine.Say line and every host "?" line; print goes to
    /// standard error and is not here.
    /// </summary>
    readonly StringWriter screen = new StringWriter();
    /// <summary>
    /// GetTempFileName creates the file empty, so a test that writes no lines starts with no saved
    /// records.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    /// <summary>
    /// Length of the screen text already handed out by Seen.
    /// </summary>
    int seen;

    public JobTests() { Console.SetOut(screen); }
    public void Dispose() { File.Delete(prefs); }

    string Open(params string[] prefsLines) {
        // The records are written before Host.Start, whose Reset points PlayerPrefs at this file
        // and clears its values; the result is what the first frame, which loads the Menu, showed.
        File.WriteAllLines(prefs, prefsLines);
        Host.Start(prefs);
        return Seen();
    }

    string Play(params string[] actions) {
        // A wait runs frames, while a button name calls its method at once, with no frame run.
        foreach (var a in actions) { Host.Do(a); }
        return Seen();
    }

    /// <summary>What the screen showed since the last look.</summary>
    string Seen() {
        var all = screen.ToString();
        // If the screen holds 120 characters and 80 were seen, the last 40 come back and seen
        // becomes 120.
        var since = all[seen..];
        seen = all.Length;
        return since;
    }

    /// <summary>From the menu into the Game scene; time then counts from the frame it loaded.</summary>
    string InGame(params string[] prefsLines) {
        Open(prefsLines);
        Play("wait 1", "Play");
        // The Game scene loads at the start of some frame after the Loading wait; stepping one
        // frame at a time, for at most 400 frames or 8 s, stops right after it, so later waits
        // count from that frame.
        for (var n = 0; n < 400 && SceneManager.GetActiveScene().buildIndex != 1; n++) { Engine.Run(Engine.Step); }
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        return Seen();
    }

    /// <summary>
    /// Each takes the first live script of that type; First throws if the scene has none.
    /// </summary>
    static Transform Rider => Engine.Behaviours().OfType<Player>().First().transform;
    static float Offset => Engine.Behaviours().OfType<Scroller>().First().GetComponent<Renderer>().material.mainTextureOffset.x;
    static float Wheel => Engine.Behaviours().OfType<PutarRoda>().First().transform.eulerAngles.z;

    [Fact]
    public void Menu_opens_with_the_saved_records_and_shows_its_ui_after_the_fade() {
        var opened = Open("Highscore=7", "BestDistance=3");
        Assert.Contains("[text] HighScore: \"HighScore : 7 \"", opened);
        Assert.Contains("[text] BestDistance: \" Best Distance : 3M \"", opened);
        Assert.Contains("[sound] music volume 0.7", opened);
        // Reset sets SleepTimeout.SystemSetting, so -1 shows that the menu changed it.
        Assert.Equal(-1, Screen.sleepTimeout);
        // Open ran one frame; 0.9 s more makes 0.92 s and another 0.2 s makes 1.12 s, so MainUI
        // shows between the two, about 1 s after the menu loads.
        Assert.DoesNotContain("[show] MainUI", Play("wait 0.9"));
        Assert.Contains("[show] MainUI", Play("wait 0.2"));
    }

    [Fact]
    public void Play_goes_through_the_loading_screen_to_the_game_after_5_s() {
        Open();
        var pressed = Play("wait 1.1", "Play");
        Assert.Contains("[sound] click plays", pressed);
        Assert.Contains("[sound] bike ride stops", pressed);
        Assert.Contains("[show] Fade", pressed);
        var loading = Play("wait 1");
        Assert.Contains("[scene] Loading loaded", loading);
        // The spinner's speed is -6 in Scenes, so its angle goes negative.
        Assert.Matches(@"\[motion\] Spinner at -[1-9]", loading);
        // Game loads about 5 s after Loading: not within 4.8 s, but within 5 s.
        Assert.DoesNotContain("[scene] Game", Play("wait 4.8"));
        Assert.Contains("[scene] Game loaded", Play("wait 0.2"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Exit_form_opens_with_a_video_ad_and_closes_back_to_the_menu() {
        Open();
        var opening = Play("wait 1.1", "ShowExitForm true");
        Assert.Contains("[hide] MainUI", opening);
        Assert.DoesNotContain("[show] ExitForm", opening);
        var open = Play("wait 1");
        Assert.Contains("[show] ExitForm", open);
        Assert.Contains("[ad] video shown", open);
        Assert.Contains("[hide] ExitForm", Play("ShowExitForm false"));
        Assert.Contains("[show] MainUI", Play("wait 1"));
    }

    [Fact]
    public void Quit_ends_the_run() {
        // Main takes the prefs path from PLAYERPREFS_FILE and its lines from this reader; the
        // output must end with [quit] and hold no click sound from either line.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Console.SetIn(new StringReader("Quit\nShowExitForm true\n"));
        Host.Main();
        var shown = Seen();
        Assert.EndsWith("[quit]", shown.Trim());
        Assert.DoesNotContain("[sound] click", shown);
    }

    [Fact]
    public void Game_starts_with_zero_score_quieter_music_the_tutorial_and_a_metre_each_5_s() {
        var loaded = InGame();
        Assert.Contains("[text] Score: \" Score : 0\"", loaded);
        Assert.Contains("[text] Distance: \"Distance : 0M\"", loaded);
        Assert.Contains("[sound] music volume 0.3", loaded);
        Assert.Contains("[anim] Fade fadeOut on", loaded);
        // The tutorial shows between 0.4 s and 1.1 s, and TutorsOut and the first metre come
        // between 4.4 s and 5.4 s; the distance text has no leading space at 0M but one at 1M, and
        // each assert matches it exactly.
        Assert.DoesNotContain("[show] Tutorial", Play("wait 0.4"));
        var shown = Play("wait 0.7");
        Assert.Contains("[show] Tutorial", shown);
        Assert.Contains("[hide] Fade", shown);
        Assert.DoesNotContain("TutorsOut", Play("wait 3.3"));
        var later = Play("wait 0.2", "wait 0.8");
        Assert.Contains("[anim] Tutorial TutorsOut on", later);
        Assert.Contains("[text] Distance: \" Distance : 1M\"", later);
        Assert.DoesNotContain("[hide] Tutorial", later);
        Assert.Contains("[hide] Tutorial", Play("wait 0.2"));
    }

    [Fact]
    public void Spawners_make_obstacles_and_coin_groups_after_times_then_every_rates() {
        InGame();
        // With the coin spawner's times of 2 and the obstacle spawner's of 3, nothing spawns by
        // 1.9 s, coins by 2.1 s and an obstacle by 3.1 s.
        Assert.DoesNotContain("[spawn]", Play("wait 1.9"));
        Assert.Contains("[spawn] Coins(Clone)", Play("wait 0.2"));
        Assert.Matches(@"\[spawn\] (Rock|Barrel)\(Clone\)", Play("wait 1"));
        Play("wait 4");
        // By 7.1 s obstacles were spawned at 3 s and 7 s; the prefabs are out of Engine.objects
        // and are not counted. Copies are appended to Engine.objects, so index 1 is the newer one,
        // still at the spawner's x of 12.
        var obstacles = GameObject.FindGameObjectsWithTag("Obstekel");
        Assert.Equal(2, obstacles.Length);
        Assert.Equal(12, obstacles[1].transform.position.x);
    }

    [Fact]
    public void Spawning_skips_while_paused_and_stops_for_good_at_game_over() {
        InGame();
        // Pause comes at 1.5 s, before the first spawn is due at 2 s, and time freezes only about
        // 1 s later, so this wait also checks that nothing spawns in that unfrozen time.
        Play("wait 1.5", "Pause true");
        Assert.DoesNotContain("[spawn]", Play("wait 10"));
        Assert.Contains("[spawn]", Play("Pause false", "wait 8"));
        Play("crash");
        Assert.DoesNotContain("[spawn]", Play("wait 12"));
    }

    [Fact]
    public void A_tap_on_the_ground_jumps_and_the_landing_sounds_after_the_jump_sound() {
        InGame();
        var jump = Play("tap");
        Assert.Contains("[force] Rider (0, 1000)", jump);
        Assert.Contains("[sound] jump plays", jump);
        Assert.Contains("[sound] bike ride muted", jump);
        // The jump clip has a length of 1 s in Scenes, and the landing is heard between 0.9 s and
        // 1.1 s after the tap.
        Assert.DoesNotContain("landing", Play("wait 0.9"));
        var landing = Play("wait 0.2");
        Assert.Contains("[sound] landing plays", landing);
        Assert.Contains("[sound] bike ride unmuted", landing);
    }

    [Fact]
    public void A_tap_on_a_button_or_in_the_air_does_not_jump() {
        InGame();
        // tap ui marks the touch as on a button, which IsPointerOverGameObject reports; lifting
        // the rider to y 3 takes GroundCheck off the ground before the tap 0.1 s later.
        Assert.DoesNotContain("[force]", Play("tap ui"));
        Rider.position = new Vector3(0, 3, 0);
        Assert.DoesNotContain("[force]", Play("wait 0.1", "tap"));
    }

    [Fact]
    public void A_coin_scores_2_plays_its_sound_and_hides() {
        InGame();
        // The coin group spawns at 2 s; coin meets the rider with its first coin, and the hidden
        // coin drops out of FindGameObjectsWithTag, leaving 2.
        var got = Play("wait 2.1", "coin");
        Assert.Contains("[text] Score: \" Score : 2\"", got);
        Assert.Contains("[sound] coin plays", got);
        Assert.Contains("[hide] Coin", got);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Coin").Length);
    }

    [Fact]
    public void A_crash_ends_the_game_counts_up_and_saves_only_higher_records() {
        InGame("Highscore=50", "BestDistance=0");
        // The score of 2 stays under the saved 50, so Highscore is left alone, while 1M, reached
        // by about 5 s, beats 0 and is written.
        var crash = Play("wait 2.1", "coin", "wait 3", "crash");
        foreach (var s in new[] { "[sound] death plays", "[physics] Rider off", "[anim] Enemy stops", "[sound] enemy muted", "[sound] bike ride stops" }) {
            Assert.Contains(s, crash);
        }
        var over = Play("wait 0.6");
        Assert.Contains("[show] GameoverPanel", over);
        Assert.Contains("[ad] banner shown", over);
        var counted = Play("wait 1.5");
        Assert.Contains("[ad] interstitial shown", counted);
        Assert.Contains("[text] CountScore: \"2\"", counted);
        Assert.Contains("[text] CountDistance: \"1M\"", counted);
        Assert.Equal(new[] { "Highscore=50", "BestDistance=1" }, File.ReadAllLines(prefs));
        // After the crash the rider meets nothing, and the distance never goes on to 3M.
        Assert.Contains("? no contact", Play("crash"));
        Assert.DoesNotContain("Distance : 3M", Play("wait 8"));
    }

    [Fact]
    public void Pause_freezes_the_game_after_1_s_and_resume_brings_it_back_after_1_s() {
        InGame();
        var paused = Play("wait 1.2", "Pause true", "tap ui");
        foreach (var s in new[] { "[sound] click plays", "[ad] banner hidden", "[sound] enemy muted", "[anim] Enemy stops", "[show] PausePanel", "[sound] bike ride muted", "[anim] Rider stops" }) {
            Assert.Contains(s, paused);
        }
        // The other pause effects come at once, but the time scale drops to 0 only within the next
        // second; Pause false sets it back to 1 at once, while the panel hides between 0.9 s and
        // 1.1 s later.
        Assert.Contains("[time] scale 0", Play("wait 1"));
        Assert.Contains("[time] scale 1", Play("Pause false"));
        Assert.DoesNotContain("[hide] PausePanel", Play("wait 0.9"));
        var resumed = Play("wait 0.2");
        foreach (var s in new[] { "[hide] PausePanel", "[ad] banner shown", "[sound] enemy unmuted", "[sound] bike ride unmuted", "[anim] Rider plays" }) {
            Assert.Contains(s, resumed);
        }
        // A resume before time has frozen is not undone by the pause's wait.
        Assert.Contains("[hide] PausePanel", Play("Pause true", "wait 0.5", "Pause false", "wait 1.1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Nothing_counts_or_turns_while_paused() {
        InGame();
        // After 1.1 s the pause has frozen time; at scale 0 the engine skips FixedUpdate and
        // deltaTime is 0, so 10 s must bring no distance text and leave the wheel angle and
        // texture offset as they were.
        Play("Pause true", "wait 1.1");
        float wheel = Wheel, offset = Offset;
        Assert.DoesNotContain("Distance", Play("wait 10"));
        Assert.Equal(wheel, Wheel);
        Assert.Equal(offset, Offset);
    }

    [Fact]
    public void Restart_from_a_pause_starts_the_game_afresh_at_full_speed() {
        InGame();
        var pressed = Play("wait 2.1", "coin", "Pause true", "wait 1.1", "Restart");
        // Restart from a frozen pause must set the scale back to 1 itself.
        Assert.Contains("[time] scale 1", pressed);
        Assert.Contains("[ad] banner hidden", pressed);
        Assert.Contains("[sound] click plays", pressed);
        var again = Play("wait 0.1");
        Assert.Contains("[scene] Game loaded", again);
        Assert.Contains("[text] Score: \" Score : 0\"", again);
        // The new Game scene is a Single load, which removes the old scene's objects, so the
        // spawned coin group is gone.
        Assert.Empty(GameObject.FindGameObjectsWithTag("CoinGroup"));
        Play("wait 3.1", "coin", "crash", "wait 0.6", "Restart");
        // The last run scores 2 in 3.1 s, short of the 5 s a metre takes; the file, empty at the
        // start, ends holding only Highscore=2.
        Assert.Equal(new[] { "Highscore=2" }, File.ReadAllLines(prefs));
    }

    [Fact]
    public void Back_reaches_the_menu_after_2_s_with_the_new_records_from_game_over_and_from_a_pause() {
        InGame();
        var pressed = Play("wait 2.1", "coin", "wait 3", "crash", "wait 2", "Back");
        Assert.Contains("[ad] banner hidden", pressed);
        Assert.Contains("[scene] Loading loaded", Play("wait 0.1"));
        Assert.DoesNotContain("[scene] Menu", Play("wait 1.8"));
        var menu = Play("wait 0.2");
        Assert.Contains("[scene] Menu loaded", menu);
        Assert.Contains("[text] HighScore: \"HighScore : 2 \"", menu);
        Assert.Contains("[text] BestDistance: \" Best Distance : 1M \"", menu);

        // Back is then pressed from a frozen pause after 1.1 s and from one still unfrozen after
        // 0.5 s; both reach the Menu, index 0.
        Play("wait 1", "Play", "wait 6", "Pause true", "wait 1.1", "Back", "wait 2.2");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Play("wait 1", "Play", "wait 6", "Pause true", "wait 0.5", "Back", "wait 2.2");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void An_obstacle_or_coin_group_at_the_screen_edge_is_destroyed() {
        InGame();
        // By 3.1 s one coin group, from 2 s, and one obstacle, from 3 s, exist. pass meets the
        // screen edge with the lower instance id, the coin group, and its coins go with it because
        // Remove takes children; the third pass finds nothing.
        Play("wait 3.1");
        Assert.Contains("[gone] Coins(Clone)", Play("pass"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Coin"));
        Assert.Matches(@"\[gone\] (Rock|Barrel)\(Clone\)", Play("pass"));
        Assert.Contains("? nothing there", Play("pass"));
    }

    [Fact]
    public void Background_scrolls_and_wraps_and_wheels_turn_until_game_over_while_coins_spin() {
        InGame();
        var moving = Play("wait 3.1");
        // Motion lists one entry per type in the order objects were made: the wheels come before
        // the background, and coin copies come last. An offset of 0.3x after 3.1 s fits 0.1 per
        // second, the startingSpeed set in Scenes.
        Assert.Matches(@"BackWheel at -\d+°, Background offset 0\.3\d, Coin at [1-9]\d*°", moving);
        Play("wait 7.4");
        // At 10.5 s that rate gives 1.05, which wraps to about 0.05.
        Assert.InRange(Offset, 0.04f, 0.06f);
        Play("crash");
        var wheel = Wheel;
        Play("wait 1");
        Assert.Equal(wheel, Wheel);
    }

    [Fact]
    public void One_sound_manager_is_kept_across_scene_loads() {
        InGame();
        var kept = SoundManager.inc;
        // Back leads through Loading to the Menu, whose new SoundManager is destroyed; the kept
        // one must not restart its music, must set the volume back to 0.7 and must be the only one
        // left.
        var back = Play("Back", "wait 2.2");
        Assert.Contains("[gone] SoundManager", back);
        Assert.DoesNotContain("[sound] music plays", back);
        Assert.Contains("[sound] music volume 0.7", back);
        Assert.Same(kept, Engine.Behaviours().OfType<SoundManager>().Single());
    }

    [Fact]
    public void Each_game_over_shows_a_fresh_interstitial() {
        InGame();
        Assert.Contains("[ad] interstitial shown", Play("wait 3.1", "crash", "wait 2"));
        Assert.Contains("[ad] interstitial shown", Play("Restart", "wait 3.2", "crash", "wait 2"));
    }

    [Fact]
    public void The_host_says_when_it_cannot_read_a_line_or_there_is_nothing_to_meet() {
        Open();
        // jump is no host line, maybe is not a bool, the Menu has no Restart method, and no coin
        // exists in the Menu.
        Assert.Contains("? cannot read \"jump\"", Play("jump"));
        Assert.Contains("? cannot read \"Pause maybe\"", Play("Pause maybe"));
        Assert.Contains("? no Restart button on screen", Play("Restart"));
        Assert.Contains("? nothing there to meet", Play("coin"));
    }
}
