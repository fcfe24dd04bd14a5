/*
 * Each test rebuilds the scene through Program.Build, runs Engine.Run for exact spans of time, and
 * checks either scene state or how often a line was printed. Engine, PlayerPrefs, the
 * playerController statics and Console are shared by every test, so parallel test runs are turned
 * off. PlayerPrefs also survive a rebuild, so the tests that depend on purchased set it first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scene that example/Program.cs builds and checks each job against it.
/// </summary>
public class SceneTests {
    StringWriter printed;

    void Build(int musica = 1) {
        Program.Build(musica);
        // Redirected only after building, so output from the build itself is not counted, and each
        // Build starts a fresh count; Printed needs Build to have run first.
        Console.SetOut(printed = new StringWriter());
    }

    /// <summary>
    /// Counts occurrences by splitting. For example, "a sound x sound y" split on "sound " gives
    /// three pieces, so the count is 2.
    /// </summary>
    int Printed(string text) => printed.ToString().Split(text).Length - 1;

    static Transform Bar(string name) => GameObject.Find("BarCamaleon" + name).transform;

    static void ShowCharactersAndShoot() {
        StartScene.FirstTimeToShow = false;
        playerController.IsVisible = true;
        // The 1.1 s run is 55 frames, which the slide-in test shows is enough for the bars to
        // reach their places. Only then is the player made ready.
        Engine.Run(1.1f);
        GameObject.Find("Player").GetComponent<playerController>().readyToShoot = true;
    }

    [Fact]
    public void EffectsPlayWhileMusicaIsOneAndTheThrowClipDoesNotStack() {
        Build();
        // One frame, so every active script has had Start before its sound methods are called.
        Engine.Run(0.02f);
        var sound = SoundController.Static;
        sound.PlayBallUp();
        sound.PlayBallUp();
        sound.PlayScoreIncrease();
        sound.PlayGameOverVoice();
        Assert.Equal(1, Printed("sound NFF-throw-05"));
        Assert.Equal(1, Printed("sound score"));
        Assert.Equal(1, Printed("sound voice-"));
        // 0.6 s runs past the 0.5 s clip length, so the throw sound can print again.
        Engine.Run(0.6f);
        sound.PlayBallUp();
        Assert.Equal(2, Printed("sound NFF-throw-05"));

        PlayerPrefs.SetInt("Musica", 0);
        Engine.Run(0.02f);
        sound.PlayScoreIncrease();
        Engine.Run(0.6f);
        sound.PlayBallUp();
        // Four prints in all: the throw twice, the score and the voice. Nothing prints once Musica
        // is 0.
        Assert.Equal(4, Printed("sound "));
    }

    [Fact]
    public void SoundButtonFollowsMusica() {
        Build();
        Engine.Run(0.02f);
        var button = GameObject.Find("SoundButton").GetComponent<SpriteRenderer>();
        Assert.Equal("on", button.sprite.name);
        PlayerPrefs.SetInt("Musica", 0);
        Engine.Run(0.02f);
        Assert.Equal("off", button.sprite.name);
    }

    [Fact]
    public void SplashFadesTheLogoInThenUncoversTheScreen() {
        PlayerPrefs.SetInt("purchased", 0);
        Build();
        var logo = GameObject.Find("logo").GetComponent<Renderer>().material;
        // 26 frames reach 0.52 s. The next span ends at 3.98 s with the splash still up, and the
        // last one ends at 4.5 s.
        Engine.Run(0.52f);
        Assert.Equal(0.5f, logo.color.a, 0.01f);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Engine.Run(3.46f);
        Assert.NotNull(GameObject.Find("grey_splash"));
        Assert.Equal(1f, logo.color.a);
        Engine.Run(0.52f);
        Assert.Null(GameObject.Find("grey_splash"));
        Assert.Null(GameObject.Find("logo"));
        Assert.Equal(0.5f, GUI.color.a, 0.01f);
        Assert.Equal(1, AdmobShowBanner.SINGLETON.showAd);
    }

    [Fact]
    public void BannerStaysHiddenWhilePurchased() {
        PlayerPrefs.SetInt("purchased", 0);
        Build();
        Engine.Run(4.02f);
        Assert.Equal(1, AdmobShowBanner.SINGLETON.showAd);
        PlayerPrefs.SetInt("purchased", 1);
        Engine.Run(0.02f);
        // The banner is expected to be hidden one frame after purchased turns 1.
        Assert.Equal(0, AdmobShowBanner.SINGLETON.showAd);

        Build();
        // purchased is still 1 here because Engine.Reset leaves PlayerPrefs alone, and the count
        // restarts with this Build.
        Engine.Run(4.5f);
        Assert.Equal(0, Printed("banner shown"));
    }

    [Fact]
    public void CharactersSlideInOnlyOnceShownAndThePlayerIsVisible() {
        Build();
        StartScene.FirstTimeToShow = true;
        playerController.IsVisible = true;
        Engine.Run(1.1f);
        StartScene.FirstTimeToShow = false;
        playerController.IsVisible = false;
        // The first 1.1 s have FirstTimeToShow set and the next 1.1 s have the player hidden;
        // neither run may move the bars off -12 and 12.
        Engine.Run(1.1f);
        Assert.Equal(-12f, Bar("Verde").position.x);
        Assert.Equal(12f, Bar("Azul").position.x);

        playerController.IsVisible = true;
        Engine.Run(1.1f);
        Assert.Equal(1f, Bar("Verde").position.x, 0.001f);
        Assert.Equal(1f, Bar("Azul").position.x, 0.001f);
        Assert.True(GameObject.Find("Verde").GetComponent<TextController>().isOnScreen);
        Assert.True(GameObject.Find("Azul").GetComponent<TextController>().isOnScreen);
    }

    [Fact]
    public void BothCharactersThrowWordsThatFlyToTheDestroyers() {
        Build();
        ShowCharactersAndShoot();
        Engine.Run(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("TextInsult"));
        // 55 + 50 frames reach 2.1 s with no word yet; this one frame brings the time to 2.12 s,
        // when two words are expected.
        Engine.Run(0.02f);
        var words = GameObject.FindGameObjectsWithTag("TextInsult").OrderBy(w => w.transform.position.x).ToArray();
        Assert.Equal(2, Printed("trigger disparo"));
        Assert.InRange(words[0].transform.position.x, -7.95f, -7.85f);
        Assert.InRange(words[1].transform.position.x, 4.85f, 4.95f);
        Assert.All(words, w => Assert.NotEmpty(w.GetComponent<TextMesh>().text));
        Engine.Run(1);
        Assert.InRange(words[0].transform.position.x, -3f, -1.3f);
        Assert.InRange(words[1].transform.position.x, -1.7f, 0);

        Engine.Run(5);
        // A destroyed object converts to false, so both words are expected to be gone within these
        // five seconds.
        Assert.False(words[0]);
        Assert.False(words[1]);
        Assert.InRange(Printed("trigger disparo"), 4, 6);
    }

    [Fact]
    public void DeathStopsTheThrowingAndSlidesTheCharactersOff() {
        Build();
        ShowCharactersAndShoot();
        Engine.Run(1.5f);
        playerController.currentState = playerController.playerStates.dead;
        // Death comes at 2.6 s. The 435th frame ends at 8.7 s, and by then no throw beyond the
        // first two may have happened and the bars must sit at -5 and 5.
        Engine.Run(6.1f);
        Assert.Equal(2, Printed("trigger disparo"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("TextInsult"));
        Assert.Equal(-5f, Bar("Verde").position.x, 0.001f);
        Assert.Equal(5f, Bar("Azul").position.x, 0.001f);
    }

    [Fact]
    public void DestroyerTakesOnlyTaggedWords() {
        Build();
        var tagged = new GameObject("word") { tag = "TextInsult" };
        var other = new GameObject("other");
        foreach (var g in new[] { tagged, other }) {
            g.transform.position = new Vector3(14, 0.5f);
            // At x 14 and y 0.5, both objects overlap the right destroyer, since 2 * 0.5 = 1 < 1 +
            // 1. The engine reports an overlap only when one box of the pair is a trigger.
            g.AddComponent<BoxCollider2D>().isTrigger = true;
        }
        Engine.Run(0.02f);
        Assert.False(tagged);
        Assert.True(other);
    }
}
