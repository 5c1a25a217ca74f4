/*
 * Drives the game end to end through the host with xUnit, capturing the console and seeding Random
 * with 32 before each start. The tests share static state (the host's fields, the object list, the
 * prefs file and the console), so parallel runs are disabled for the assembly. Printed hands back
 * and clears what was written since its last call, so each check sees only the latest commands'
 * output.
 */
using System.IO;
using System.Linq;
using SecPlayerPrefs;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the app afresh with no stored prefs and drives it through the host's commands.</summary>
public class GameTests
{
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        File.Delete("prefs.txt");
        System.Console.SetOut(output);
        // Seeds UnityEngine.Random so its Range draws repeat from run to run.
        Random.InitState(32);
        Program.Start();
    }

    private static Transform Column => Program.game.stackCollection;

    private static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    /// <summary>Repeats the command, a bounded number of times, until the top block is red.</summary>
    private static void RunUntilTopIsRed(string command)
    {
        // The 50-try bound ends the loop even if red never reaches the top, leaving the asserts to
        // fail.
        for (int times = 0; times < 50 && Column.GetChild(0).tag != "red"; times++)
            Run(command);
    }

    /// <summary>Lands on the first red top block; returns the round's score.</summary>
    private static string LoseRound()
    {
        RunUntilTopIsRed("tap");
        Run("land");
        return Program.game.roundScore.text;
    }

    private string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    [Fact]
    public void FirstStartWritesDefaultsAndLaterStartsKeepThem()
    {
        // The first Start has stored these defaults, one key=value line each, in this order.
        Assert.Equal(new[] { "initialized=1", "highscore=0", "music=1", "sfx=1" }, File.ReadAllLines("prefs.txt"));
        Assert.Contains("Sound plays: music", Printed());

        SecurePlayerPrefs.SetInt("highscore", 7);
        SecurePlayerPrefs.SetBool("music", false);
        // A second Start keeps the stored best of 7 and, with music stored off, prints that the
        // music stops.
        Program.Start();
        Assert.Equal(7, SecurePlayerPrefs.GetInt("highscore"));
        Assert.Contains("Sound stops: music", Printed());
    }

    [Fact]
    public void SettingsAndTutorialPanelsOpenAndCloseBack()
    {
        SecurePlayerPrefs.SetBool("sfx", false);
        MainMenuController menu = Program.menu;
        float start = menu.settingsPanel.position.y;

        Run("settings");
        // Opening settings shows the stored choices: music at its default on, sfx off as set
        // above.
        Assert.True(menu.music.isOn);
        Assert.False(menu.sfx.isOn);
        Assert.Equal(0, menu.settingsPanel.position.y);
        Run("close-settings");
        Assert.Equal(start, menu.settingsPanel.position.y);

        Run("tutorial");
        Assert.Equal(0, menu.tutorialPanel.position.y);
        Run("close-tutorial");
        Assert.Equal(start, menu.tutorialPanel.position.y);
    }

    [Fact]
    public void MusicAndSoundTogglesTakeEffectAndAreStored()
    {
        Printed();
        Run("settings", "music");
        Assert.Contains("Sound stops: music", Printed());
        Assert.False(SecurePlayerPrefs.GetBool("music"));
        Run("music");
        Assert.Contains("Sound plays: music", Printed());
        Assert.True(SecurePlayerPrefs.GetBool("music"));

        // With sfx off a shot still scores but prints no bubble sound.
        Run("sfx", "play", "tap");
        Assert.Equal("1", Program.game.currentScore.text);
        Assert.DoesNotContain("bubble", Printed());
    }

    [Fact]
    public void RoundFillsTheColumnUnderThePlayer()
    {
        Run("play");
        Transform[] blocks = Enumerable.Range(0, Column.childCount).Select(Column.GetChild).ToArray();
        Assert.Equal(10, blocks.Length);
        Assert.Equal(new[] { "blue", "green", "red", "yellow" }, blocks.Select(b => b.tag).Distinct().OrderBy(t => t));
        Assert.Equal(0, blocks[0].position.y, 3);
        for (int i = 1; i < blocks.Length; i++)
        {
            Assert.True(blocks[i].position.y < blocks[i - 1].position.y);
            Assert.True(blocks[i].GetComponent<SpriteRenderer>().sortingOrder
                < blocks[i - 1].GetComponent<SpriteRenderer>().sortingOrder);
        }
    }

    [Fact]
    public void ShotRemovesTheTopBlockAndScores()
    {
        Run("play");
        Transform second = Column.GetChild(1);
        Printed();
        Run("tap");
        Assert.Equal("1", Program.game.currentScore.text);
        Assert.Contains("Sound plays: bubble", Printed());
        // The column stays ten long and the old second block is now child 0, moved up to y 0.
        Assert.Equal(10, Column.childCount);
        Assert.Same(second, Column.GetChild(0));
        Assert.Equal(0, second.position.y, 3);

        Run(Enumerable.Repeat("tap", 9).ToArray());
        Assert.Equal("10", Program.game.currentScore.text);
    }

    [Fact]
    public void LandingScoresUntilARedBlockEndsTheRound()
    {
        Run("play");
        // Counts the blocks above the first red one, and each landing on one scores a point. With
        // tags green, blue, red and so on, aboveRed is 2 and the score ends at 2.
        int aboveRed = Enumerable.Range(0, 10).TakeWhile(i => Column.GetChild(i).tag != "red").Count();
        RunUntilTopIsRed("land");
        Assert.Equal(aboveRed.ToString(), Program.game.currentScore.text);

        Printed();
        // Landing on red ends the round; the round score becomes the shown and stored best.
        string best = LoseRound();
        GameplayController game = Program.game;
        Assert.False(Column.gameObject.activeSelf);
        Assert.False(game.currentScore.gameObject.activeSelf);
        Assert.Equal(best, game.highscore.text);
        Assert.Equal(best, SecurePlayerPrefs.GetInt("highscore").ToString());
        Assert.Equal(0, game.gameoverPanel.position.y);
        string printed = Printed();
        Assert.Contains("Sound plays: explode", printed);
        Assert.Contains("Ad: interstitial shown", printed);
        Run("tap");
        Assert.Equal(best, game.roundScore.text);

        Run("retry");
        RunUntilTopIsRed("tap");
        // Land and Run are called directly, skipping Command's two seconds, so the tap comes half
        // a second after the red landing; the lower round score must leave the best unchanged.
        Program.Land();
        Program.Run(0.5f);
        Run("tap");
        Assert.True(int.Parse(Program.game.roundScore.text) < int.Parse(best));
        Assert.Equal(best, Program.game.highscore.text);
    }

    [Fact]
    public void RetryAndMenuAnswerOnceTheRoundIsOver()
    {
        Run("play");
        GameplayController first = Program.game;
        // Before a game over, retry and menu only print the command list, so the same controller
        // stays.
        Run("retry", "menu");
        Assert.Same(first, Program.game);

        LoseRound();
        Run("retry");
        // Retry after a loss brings a new controller, made when Play loads again, with the score
        // at 0.
        Assert.NotSame(first, Program.game);
        Assert.Equal("0", Program.game.currentScore.text);

        LoseRound();
        Run("menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SharingFromMenuAndGameOverSucceedsAndResumes()
    {
        // Sharing runs the hide callback with false then true before the success callback, and the
        // time scale must end at 1.
        Run("share");
        string printed = Printed();
        Assert.Contains("Facebook: shares Stack Smash", printed);
        Assert.Contains("ShareLink success!", printed);
        Assert.Equal(1, Time.timeScale);

        Run("play");
        LoseRound();
        Printed();
        Run("share");
        Assert.Contains("ShareLink success!", Printed());
        Assert.Equal(1, Time.timeScale);
    }
}
