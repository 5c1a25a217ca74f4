// The host's part of Unity: builds the scenes as the editor would have saved them (blank art and
// sound), runs the frames, and turns typed commands into taps, clicks and contacts.
using System;
using System.Linq;
using Lean.Touch;
using SecPlayerPrefs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Maps each input line to a call on the menu, gameplay or sharing controller, a tap event or a
/// pair of collision messages. It then runs two seconds of frames and prints the scene, the stored
/// best and, in play, the score and column. Start hooks Build to sceneLoaded and loads the menu, so
/// every later load also rebuilds that scene's objects and sets the static fields for it. Run
/// advances frames at 60 a second and delivers bullet hits.
/// </summary>
public static class Program
{
    /// <summary>
    /// Build sets menu on each menu load and game on each play load. After a load of the other
    /// scene, the old value still points at destroyed objects, and Command reads menu only in the
    /// menu and game only in play.
    /// </summary>
    public static MainMenuController menu;
    public static GameplayController game;
    public static FacebookController facebook;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line.Trim());
    }

    /// <summary>Starts as a new run of the app would: no tap subscribed yet, the menu loaded.</summary>
    public static void Start()
    {
        // Start can run more than once in a process, as the tests do, so clearing drops any
        // handler left by an earlier run.
        LeanTouch.OnFingerTap = null;
        // Removing first keeps Build subscribed exactly once however often Start runs; a second
        // subscription would build every object of a scene twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene("MainMenu");
        Run(2);
        Status();
    }

    public static void Command(string command)
    {
        bool inMenu = SceneManager.GetActiveScene().name == "MainMenu";
        // A hidden score label marks the round as over; the && skips reading game in the menu,
        // where it is null before the first play.
        bool over = !inMenu && !game.currentScore.gameObject.activeSelf;
        // Matching the scene with the word lets share mean ShareGame in the menu and ShareScore
        // after a game over, while retry, menu and share during a round fall to null.
        Action action = (inMenu, command) switch
        {
            (true, "settings") => menu.Settings,
            (true, "close-settings") => menu.CloseSettings,
            (true, "tutorial") => menu.Tutorial,
            (true, "close-tutorial") => menu.CloseTutorial,
            (true, "music") => () => Flip(menu.music, menu.ToggleSound),
            (true, "sfx") => () => Flip(menu.sfx, menu.ToggleSfx),
            (true, "play") => menu.LoadPlayScene,
            (true, "share") => facebook.ShareGame,
            (false, "tap") => () => LeanTouch.OnFingerTap?.Invoke(new LeanFinger()),
            (false, "land") => Land,
            (false, "retry") when over => game.Retry,
            (false, "menu") when over => game.MainMenu,
            (false, "share") when over => facebook.ShareScore,
            (_, "wait") => () => { },
            _ => null
        };
        if (action == null)
        {
            Console.WriteLine("Commands: settings close-settings tutorial close-tutorial music sfx play share"
                + " | tap land, after game over retry menu share | wait");
            return;
        }
        action();
        Run(2);
        Status();
    }

    private static void Flip(Toggle toggle, Action<Toggle> onValueChanged)
    {
        // Flips first so the handler, given the toggle, reads the new state: a toggle at true
        // turns false and ToggleSound sees false.
        toggle.isOn = !toggle.isOn;
        onValueChanged(toggle);
    }

    /// <summary>The player comes down on the column's top block; each gets the other's contact.</summary>
    public static void Land()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if (player == null || !game.stackCollection.gameObject.activeSelf)
            return;
        GameObject block = game.stackCollection.GetChild(0).gameObject;
        player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = block });
        block.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
    }

    /// <summary>Runs 60 frames a second; a bullet that has come down to y 0 hits the column's top block.</summary>
    public static void Run(float seconds)
    {
        // Frames run while frame < seconds * 60, so Run(2) gives 120 frames, Run(0.5f) gives 30
        // and a part frame rounds up.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Time.Frame(1 / 60f);
            // Inactive objects are not found, so the bullet prefab itself never hits; only its
            // active copies from Instantiate are checked.
            foreach (BulletController bullet in UnityEngine.Object.FindObjectsOfType<BulletController>())
                if (bullet.transform.position.y <= 0)
                    bullet.gameObject.SendMessage("OnTriggerEnter2D",
                        game.stackCollection.GetChild(0).GetComponent<Collider2D>());
        }
    }

    private static void Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        string status = $"scene {scene}, best {SecurePlayerPrefs.GetInt("highscore")}";
        if (scene == "Play")
        {
            Transform column = game.stackCollection;
            // A visible score label means the round is on; once it is hidden the round score is
            // shown instead, and the column's tags are listed from child 0, the top, downward.
            status += game.currentScore.gameObject.activeSelf
                ? ", score " + game.currentScore.text : ", round score " + game.roundScore.text;
            status += !column.gameObject.activeSelf ? ", column hidden"
                : ", column " + string.Join(" ", Enumerable.Range(0, column.childCount).Select(i => column.GetChild(i).tag));
        }
        Console.WriteLine(status);
    }

    private static GameObject Make(string name, string tag = "Untagged", float y = 0)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(0, y);
        return obj;
    }

    /// <summary>
    /// AddComponent runs Awake and OnEnable at once on an active object, so they see none of the
    /// fields Build assigns afterward; Start, first called in Run's frames, sees them set.
    /// </summary>
    private static T Add<T>(string name, string tag = "Untagged", float y = 0) where T : Component, new() =>
        Make(name, tag, y).AddComponent<T>();

    /// <summary>A prefab: kept inactive, so only Instantiate's copies take part.</summary>
    private static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject prefab = Make(name, tag);
        // Deactivated before anything is added, so Awake and OnEnable never run on the prefab's
        // own components.
        prefab.SetActive(false);
        prefab.AddComponent<Collider2D>();
        return prefab;
    }

    private static void Build(Scene scene, LoadSceneMode mode)
    {
        Add<Camera>("Main Camera", "MainCamera");
        AudioController audio = Add<AudioController>("Audio", "ACTRL");
        audio.music = new AudioClip { name = "music" };
        audio.bubble = new AudioClip { name = "bubble" };
        audio.explode = new AudioClip { name = "explode" };
        facebook = Add<FacebookController>("Facebook");
        if (scene.name == "MainMenu")
        {
            menu = Add<MainMenuController>("Menu");
            menu.settingsPanel = Make("Settings panel", y: 10).transform;
            menu.tutorialPanel = Make("Tutorial panel", y: 10).transform;
            menu.music = Add<Toggle>("Music toggle");
            menu.sfx = Add<Toggle>("Sfx toggle");
            return;
        }

        game = Add<GameplayController>("Gameplay", "GPC");
        game.adsController = Add<AdsController>("Ads");
        GameObject bullet = Prefab("Bullet");
        bullet.AddComponent<BulletController>();
        game.bullet = bullet.transform;
        game.stackCollection = Make("Stack").transform;
        game.prefabsLevel1 = new[] { "yellow", "green", "blue", "red" }.Select(color =>
        {
            GameObject block = Prefab(color + " block", color);
            block.AddComponent<SpriteRenderer>();
            block.AddComponent<StackController>();
            return block.transform;
        }).ToList();
        game.retryButton = Make("Retry button").transform;
        game.gameoverPanel = Make("Game over panel", y: -10).transform;
        game.currentScore = Add<Text>("Score");
        game.currentScore.text = "0";
        game.roundScore = Add<Text>("Round score");
        game.highscore = Add<Text>("Highscore");

        // The player at y 1 and the Shotpoint at 0.5 sit above the top block at y 0, the height at
        // which Run counts a bullet as hitting.
        PlayerController player = Add<PlayerController>("Player", "Player", 1);
        player.particlesYellow = Add<ParticleSystem>("Yellow particles");
        player.particlesGreen = Add<ParticleSystem>("Green particles");
        player.particlesBlue = Add<ParticleSystem>("Blue particles");
        player.particlesRed = Add<ParticleSystem>("Red particles");
        player.particlesPlayer = Add<ParticleSystem>("Player particles");
        Make("Shotpoint", "Shotpoint", 0.5f);
    }
}
