/*
 * Plays the game through Host, one test per job, the way a player would. Each test starts the host
 * and feeds it text commands such as clicks, holds, waits, toggles and ad results. It then checks
 * the status line, PlayerPrefs or static player state. Play starts a session, Run continues it,
 * and Read pulls one value out of the status line. The tests share static state such as
 * PlayerMover, EngineLoop and PlayerPrefs, so the assembly attribute runs them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using CyneVik.GameConstructor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, started through the host's scenes as the player starts it.
public class JobTests
{
    // Steers into the first coin, passes the first car and crashes into a later one.
    static readonly string[] CoinRun = { "click play", "wait 2.5", "hold right", "wait 0.4", "release right", "wait 6", "wait 30" };

    /// <summary>
    /// Starts the host, then runs the commands in order. Use Run instead to go on with a session
    /// that has already started.
    /// </summary>
    static void Play(params string[] commands)
    {
        Host.Start();
        Run(commands);
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            // Commands are passed as written. Tests pass an empty string after changing objects or
            // scenes directly, before reading any results.
            Host.Run(command);
        }
    }

    static string Read(string key)
    {
        // The status line has the form "key: value | key: value"; a piece with no ": " is the
        // scene name. Splitting with a limit of 2 keeps any later ": " inside the value. Since &&
        // binds tighter than ||, a bare piece matches only for key "scene", and Last() then
        // returns the whole piece. For "Game | coins: 1", Read("coins") gives "1" and
        // Read("scene") gives "Game". First throws if nothing matches.
        return Host.Status().Split(" | ").Select(pair => pair.Split(": ", 2)).First(pair => pair[0] == key || pair.Length == 1 && key == "scene").Last();
    }

    // Garage
    [Fact]
    public void BrowsingClampsSavesAndShowsTheLock()
    {
        // Three nexts starting from car 0 stop at car 2 instead of wrapping, and the index is
        // saved. The locked car shows its price and hides play.
        Play("click next", "click next", "click next");
        Assert.Equal(("2", 2, "on", "Buy: 500", "off"), (Read("car"), PlayerPrefs.GetInt("selectedPlayerCarNumber"), Read("lock"), Read("buy"), Read("play")));
        Run("click prev", "click prev", "click prev");
        Assert.Equal(("0", "off", "-", "on"), (Read("car"), Read("lock"), Read("buy"), Read("play")));
    }

    [Fact]
    public void BuyingTakesTheCostOnlyWhenCoinsCover()
    {
        // Console output is captured so the message from a failed purchase can be checked.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Play("click next", "click buy");
        // With 0 coins, buying the car that costs 500 prints the message and changes neither the
        // balance nor the lock.
        Assert.Equal(("Not have money", "0", "on"), (output.ToString().Trim(), Read("coins"), Read("lock")));
        // The cheat brings the balance to 9999, and 9999 − 9899 = 100, so car 1 costs 100. Its
        // unlock is stored at index 1 of a three-entry bool array.
        Run("hold I", "release I", "click buy");
        Assert.Equal(("9899", "off", "on", true), (Read("coins"), Read("lock"), Read("play"), PlayerPrefsX.GetBoolArray("unlockedListCars", false, 3)[1]));
    }

    [Fact]
    public void MenuShowsSavedBalanceAndBestScore()
    {
        Host.Start();
        PlayerPrefs.SetInt("countCoins", 42);
        PlayerPrefs.SetFloat("highScore", 7);
        // The prefs are written after the host starts, so Menu is reloaded to pick them up.
        SceneManager.LoadScene("Menu");
        Run("");
        Assert.Equal(("42", "7"), (Read("coins"), Read("best")));
    }

    [Fact]
    public void PlayLoadsTheGameOnlyForAnUnlockedCar()
    {
        // Car 1 is still locked, so play keeps the Menu scene. Going back to car 0 loads Game.
        Play("click next", "click play");
        Assert.Equal("Menu", Read("scene"));
        Run("click prev", "click play");
        Assert.Equal("Game", Read("scene"));
    }

    // Game
    [Fact]
    public void PedalsEaseAndTheCarDrivesSteersAndScores()
    {
        Play("click play", "hold right", "wait 0.1");
        // After 0.1 s the input is part of the way up, and it reaches 1 by 0.2 s, so the pedals
        // ease in rather than jump.
        Assert.InRange(Host.pedals["right"].input, 0.5f, 0.9f);
        Run("wait 0.1");
        Assert.Equal(1, Host.pedals["right"].input);
        Run("release right", "hold left", "wait 2");
        // Two seconds on the left pedal take the car to x = -2.
        Assert.Equal((0f, -1f, "-2"), (Host.pedals["right"].input, Host.pedals["left"].input, Read("x")));
        Assert.True(PlayerMover.speed > 1);
        // Total score tracks the player's y position to three decimal places.
        Assert.Equal(Host.player.transform.position.y, PlayerMover.totalScore, 3);
    }

    [Fact]
    public void WavesComeFasterAsSpeedRisesAndStopAfterACrash()
    {
        Play("click play", "wait 1.9");
        // Speed is set directly just before the next waits, so two traffic cars are expected by
        // about 3.1 s.
        PlayerMover.speed = 3;
        Run("wait 0.2");
        BoxCollider2D car = EngineLoop.objects.Find(go => go.tag == "Car").GetComponent<BoxCollider2D>();
        CircleCollider2D coin = EngineLoop.objects.Find(go => go.tag == "Coin").GetComponent<CircleCollider2D>();
        Assert.Equal((0.8f, 0.5f, 0.3f, true, 0.645f), (car.transform.localScale.x, car.size.x, car.size.y, car.isTrigger, coin.radius));
        Assert.Contains(car.GetComponent<SpriteRenderer>().sprite, GameConstructor.Instance.trafficCars);
        Assert.Equal(GameConstructor.Instance.coinSprite, coin.GetComponent<SpriteRenderer>().sprite);
        Run("wait 1");
        Assert.Equal("2", Read("traffic"));
        while (Read("crashed") == "no") Run("wait 0.1");
        string traffic = Read("traffic");
        Run("wait 10");
        Assert.Equal(("yes", traffic), (Read("crashed"), Read("traffic")));
    }

    [Fact]
    public void CoinsCountUpAndACarEndsTheRun()
    {
        // Drops CoinRun's last 30 s wait, so by this point one coin is collected and no crash has
        // happened yet.
        Play(CoinRun.SkipLast(1).ToArray());
        Assert.Equal(("1", "no", "off"), (Read("coins"), Read("crashed"), Read("gameover")));
        Run("wait 30");
        // After the crash, the game-over panel shows and the pedals are hidden.
        Assert.Equal(("yes", "on", false), (Read("crashed"), Read("gameover"), Host.pedals["left"].gameObject.activeInHierarchy));
    }

    [Fact]
    public void DestroyerRemovesOnlyCarsAndCoinsThatLeave()
    {
        Play("click play");
        GameObject[] things = { new GameObject("Car"), new GameObject("Coin"), new GameObject("Other") };
        foreach (GameObject thing in things)
        {
            thing.tag = thing.name;
            // Each object sits at (4, 0) for one step, then moves to y = -20 so that it leaves.
            thing.transform.position = new Vector3(4, 0, 0);
            thing.AddComponent<BoxCollider2D>().isTrigger = true;
            Run("");
            thing.transform.position = new Vector3(4, -20, 0);
        }
        Run("");
        // A destroyed Unity object converts to false. So Car and Coin are gone, while Other
        // survives.
        Assert.Equal((false, false, true), (things[0], things[1], things[2]));
    }

    [Fact]
    public void BeatingTheBestSavesItRounded()
    {
        Host.Start();
        // A low best of 3 ensures the run beats it before it crashes within 30 s.
        PlayerPrefs.SetFloat("highScore", 3);
        Run("click play", "wait 30");
        string best = Math.Round(PlayerMover.totalScore).ToString();
        // The best is rounded, both as shown and as stored.
        Assert.Equal((best, best), (Read("best"), PlayerPrefs.GetFloat("highScore").ToString()));
    }

    // Game over: UiManagerGame banks the run's coins, GameplayManager the whole score.
    [Theory]
    [InlineData("none", "menu", "Menu", 1, 0)]
    [InlineData("none", "restart", "Game", 1, 0)]
    [InlineData("finished", "double", "Game", 2, 0)]
    [InlineData("skipped", "double", "Game", 1, 0)]
    [InlineData("none", "double", "Game", 1, 0)]
    [InlineData("none", "garage", "Menu", 0, 1)]
    [InlineData("none", "replay", "Game", 0, 1)]
    [InlineData("finished", "bonus", "Game", 0, 2)]
    [InlineData("skipped", "bonus", "Game", 0, 0)]
    [InlineData("none", "bonus", "Game", 0, 1)]
    public void GameOverBanksThenLoads(string ads, string button, string scene, int coinsFactor, int scoreFactor)
    {
        Play(CoinRun);
        int coins = PlayerMover.coins;
        float score = PlayerMover.totalScore;
        Run("ads " + ads, "click " + button);
        // Banked coins = coins × coinsFactor + (int)(score × scoreFactor). For example, a finished
        // ad then "double" banks twice the run's coins. A finished ad then "bonus" banks twice the
        // score, and a skipped ad banks nothing.
        Assert.Equal((scene, coins * coinsFactor + (int)(score * scoreFactor)), (Read("scene"), PlayerPrefs.GetInt("countCoins")));
        // The crash flag is expected clear only when Game loads after something was banked. Menu,
        // or a bonus with a skipped ad, leaves it set.
        Assert.Equal(scene == "Menu" || coinsFactor + scoreFactor == 0, PlayerMover.crashed);
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("Home")]
    public void HoldingEscapeOrHomeLeavesWithoutBanking(string key)
    {
        // Holding either key after the crash returns to Menu with 0 coins banked.
        Play(CoinRun.Append("hold " + key).ToArray());
        Assert.Equal(("Menu", "0"), (Read("scene"), Read("coins")));
    }

    // Audio and toggles
    [Fact]
    public void MusicLoopsARandomTrackTogglesAndFades()
    {
        Host.Start();
        AudioSource music = MusicManager.Instance.transform.FindChild("Music").GetComponent<AudioSource>();
        Assert.Contains(music.clip, GameConstructor.Instance.musicMain);
        // The music ignores listener volume, so the sound toggle leaves it audible.
        Assert.True(music.loop && music.isPlaying && music.ignoreListenerVolume);
        Run("toggle music", "toggle sound");
        Assert.Equal((0f, false), (music.volume, PlayerPrefsX.GetBool("musicValue", true)));
        Run("toggle music");
        // With sound off the listener is at 0, yet music comes back at 1.
        Assert.Equal((1f, 0f), (music.volume, AudioListener.volume));
        PlayerPrefsX.SetBool("musicValue", false);
        MusicManager.Instance.FadeOut();
        Run("wait 0.5");
        // Each fade is checked midway, between 0.3 and 0.7 after 0.5 s.
        Assert.InRange(music.volume, 0.3f, 0.7f);
        PlayerPrefsX.SetBool("musicValue", true);
        // Waits out the rest of the fade-out before fading in.
        Run("wait 0.6");
        MusicManager.Instance.FadeIn();
        Run("wait 0.5");
        Assert.InRange(music.volume, 0.3f, 0.7f);
    }

    [Fact]
    public void SoundToggleMutesTheListenerAndSourcesAreBuiltAsDocumented()
    {
        Play("toggle sound");
        Assert.Equal(("0", false), (Read("sound"), PlayerPrefsX.GetBool("soundValue", true)));
        GameObject speaker = new GameObject("Speaker");
        AudioSource plain = SoundManager.NewAudioSource(speaker, "Plain", 1, 2, 0.5f, new AudioClip { length = 1 }, false, true, false, true);
        AudioSource noClip = SoundManager.NewAudioSource(speaker, "NoClip", 1, 2, 1, null, false, false, false, true);
        Transform group = new GameObject("All Audio Sources").transform;
        group.SetParent(speaker.transform);
        AudioSource grouped = SoundManager.NewAudioSource(speaker, "Grouped", 1, 2, 1, null, true, false, false, false);
        // Sources are parented to the given object, with no spatial blend. When the seventh
        // argument is true, they go under its "All Audio Sources" child instead.
        Assert.Equal((speaker.transform, 0f, group), (plain.transform.parent, plain.spatialBlend, grouped.transform.parent));
        Run("");
        // After one step the source without a clip is destroyed. The one with a 1 s clip lasts
        // until that second passes.
        Assert.Equal((true, false), ((bool)plain, (bool)noClip));
        Run("wait 1");
        Assert.False(plain);
    }

    [Fact]
    public void ToggleShowsTheActiveOrInactiveSprite()
    {
        Host.Start();
        // The music button is a Toggle, so it carries the two sprites.
        Toggle toggle = (Toggle)Host.buttons["music"];
        ToggleSprites sprites = toggle.GetComponent<ToggleSprites>();
        Run("toggle music");
        Assert.Equal(sprites.inactiveSprite, toggle.GetComponent<Image>().sprite);
        Run("toggle music");
        Assert.Equal(sprites.activeSrpite, toggle.GetComponent<Image>().sprite);
    }

    [Fact]
    public void CheatAddsCoinsWhileHeldAndGodModeSetsTheBalance()
    {
        Play("hold I", "release I");
        Assert.Equal("9999", Read("coins"));
        EngineLoop.Reset();
        SceneManager.LoadScene("Menu");
        // God mode, set before the Menu loads, gives a balance of 99999 instead.
        GameConstructor.Instance.godmode = true;
        Run("");
        Assert.Equal("99999", Read("coins"));
    }
}
