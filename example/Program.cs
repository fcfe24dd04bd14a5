/*
 * Builds a scene of GameObjects wired the way the game scripts look them up, then Main plays it
 * one second at a time for twenty seconds and prints a status line after each. Build starts from
 * Engine.Reset, so the tests can call it once per case. The scripts and Main share state through
 * statics: the Musica preference, and playerController.IsVisible and currentState, which Main
 * changes at seconds 3, 5 and 13.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the editor's part: builds the scene that the scripts expect, then plays it as the rest of
/// the game would drive it.
/// </summary>
public static class Program {
    public static void Build(int musica) {
        // Clears objects, tweens, contacts and the frame count, so time restarts at 0. PlayerPrefs
        // are left as they were, so Musica has to be set again on every build.
        Engine.Reset();
        PlayerPrefs.SetInt("Musica", musica);
        playerController.IsVisible = false;
        // These are statics and outlive a previous Build, so they are put back to hidden and alive
        // here.
        playerController.currentState = playerController.playerStates.alive;
        new GameObject("Player").AddComponent<playerController>();
        new GameObject("Ads").AddComponent<AdmobShowBanner>();

        var sound = new GameObject("Sound");
        var source = sound.AddComponent<AudioSource>();
        var sc = sound.AddComponent<SoundController>();
        // The throw clip is also the source's own clip. Every clip from Clip lasts 0.5 s, which is
        // how long AudioSource.isPlaying stays true after Play.
        sc.ballUp = source.clip = Clip("NFF-throw-05");
        sc.ClickSound = Clip("click");
        sc.ScoreIncrease = Clip("score");
        sc.GameOver = Clip("game-over");
        sc.scoreIncreaseRecord = Clip("record");
        sc.fall = Clip("fall");
        sc.voicesAudios = new[] { Clip("voice-1"), Clip("voice-2") };
        sc.voicesAudiosShort = new[] { Clip("short-1"), Clip("short-2") };
        sc.audioSources = new[] { source };
        sc.SoundButton = new GameObject("SoundButton");
        sc.SoundButton.AddComponent<SpriteRenderer>();
        sc.SoundOn = new Sprite { name = "on" };
        sc.SoundOff = new Sprite { name = "off" };

        var splash = new GameObject("Splash").AddComponent<SplashScreen>();
        splash.logo = new GameObject("logo");
        splash.logo.AddComponent<SpriteRenderer>();
        splash.theTexture = new Texture2D();
        new GameObject("grey_splash");

        // The insult word prefab, kept out of play; its copies fly.
        var word = new GameObject("TextInsult") { tag = "TextInsult" };
        word.AddComponent<TextMesh>();
        word.AddComponent<Rigidbody2D>();
        // Inactive, so Find and FindGameObjectsWithTag skip it and its components get no Start or
        // Update. Instantiate makes active copies of it.
        word.SetActive(false);

        var bars = new GameObject("barsGroup");
        // Bar0 and Bar1 are added first, so the two chameleon bars become barsGroup's children 2
        // and 3.
        for (int i = 0; i < 2; i++) new GameObject("Bar" + i).transform.parent = bars.transform;
        foreach (var (name, x) in new[] { ("Verde", -12f), ("Azul", 12f) }) {
            var bar = new GameObject("BarCamaleon" + name);
            bar.transform.parent = bars.transform;
            var body = new GameObject(name);
            body.transform.parent = bar.transform;
            body.AddComponent<Animator>();
            var tc = body.AddComponent<TextController>();
            tc.textInsult = word;
            // Verde at x -12 is on the left; Azul at 12 is not.
            tc.isOnLeft = x < 0;
            // The bar moves after its child is attached, so the child keeps a zero offset and ends
            // at the same x.
            bar.transform.position = new Vector3(x, 0);
        }
        // The destroyers sit at x -14 and 14, two units outside the bars, with unit-size colliders
        // that are not triggers.
        foreach (var x in new[] { -14f, 14f }) {
            var edge = new GameObject("Destroyer");
            edge.transform.position = new Vector3(x, 0);
            edge.AddComponent<TextInsultDestroyer>();
            edge.AddComponent<BoxCollider2D>();
        }
        new GameObject("StartScene").AddComponent<StartScene>();
    }

    static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };

    // One optional argument, "Musica": 1 plays, 0 mutes.
    public static void Main(string[] args) {
        // A non-numeric argument makes int.Parse throw before anything is built.
        Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        StartScene.FirstTimeToShow = false;
        var player = GameObject.Find("Player").GetComponent<playerController>();
        var button = GameObject.Find("SoundButton").GetComponent<SpriteRenderer>();
        var verde = GameObject.Find("BarCamaleonVerde").transform;
        var azul = GameObject.Find("BarCamaleonAzul").transform;
        // Each step runs 50 frames of 0.02 s, so the line printed for step s is stamped s.00.
        for (int s = 1; s <= 20; s++) {
            Engine.Run(1);
            var sound = SoundController.Static;
            if (s == 3) playerController.IsVisible = true;
            if (s == 5) player.readyToShoot = true;
            // The second throw comes while the first 0.5 s clip is still playing.
            if (s == 6) { sound.PlayBallUp(); sound.PlayBallUp(); sound.PlayScoreIncrease(); sound.PlayClickSound(); }
            if (s == 13) {
                playerController.currentState = playerController.playerStates.dead;
                sound.PlayFall(); sound.PlayGameOver(); sound.PlayGameOverVoice();
            }
            // Only active tagged objects are found, so the inactive prefab never appears; only its
            // flying copies do.
            var words = GameObject.FindGameObjectsWithTag("TextInsult").Select(w => w.GetComponent<TextMesh>().text);
            Console.WriteLine($"{Time.time:0.00} | verde x {verde.position.x:0.00} | azul x {azul.position.x:0.00} | words [{string.Join(", ", words)}] | overlay alpha {GUI.color.a:0.00} | button {button.sprite.name}");
        }
    }
}
