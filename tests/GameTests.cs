/*
 * Each test plays the two scenes that Scenes builds, through Scenes.Run, and checks what Find
 * shows. The constructor gives every test empty PlayerPrefs, a time scale of 1 and a started main
 * menu. Tests that seed PlayerPrefs before PlayButton rely on the game scene reading them when it
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Plays the scenes as the start builds them, each test from empty PlayerPrefs and the main menu.
public class GameTests
{
    private const string PrefsFile = "test-prefs.txt";

    public GameTests()
    {
        // With no file left, Load starts from empty values, and Quit later saves to this file
        // instead of the start's file.
        File.Delete(PrefsFile);
        PlayerPrefs.Load(PrefsFile);
        // Time.timeScale outlives scene loads, so a pause left by an earlier test would otherwise
        // stop auto-mining.
        Time.timeScale = 1;
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        // One frame runs Start on the menu's scripts, as the start does before reading any line.
        Engine.Frame(Scenes.FrameSeconds);
    }

    private static void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            // A false result means the scene had nothing for the line; the line is the failure
            // message.
            Assert.True(Scenes.Run(line), line);
        }
    }

    private static string Shown(string name)
    {
        // Find skips hidden objects, so reading a hidden label throws NullReferenceException
        // rather than returning old text.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    private static int Plays(string name)
    {
        // Nothing here calls Screen, so the count is every play since the scene was built.
        return GameObject.Find(name).GetComponent<AudioSource>().timesPlayed;
    }

    [Fact]
    public void MainMenuShowsCreditsAndPlays()
    {
        // ScoringPoints is wired only in the game scene.
        Assert.False(Scenes.Run("ScoringPoints"));
        Assert.Null(GameObject.Find("CreditPanel"));
        Play("CredButton");
        Assert.NotNull(GameObject.Find("CreditPanel"));
        Play("CredExit");
        Assert.Null(GameObject.Find("CreditPanel"));
        Play("PlayButton");
        Assert.Equal("Game", SceneManager.activeScene);
        Assert.NotNull(GameObject.Find("Money"));
    }

    [Fact]
    public void ExitSavesProgressThatTheNextStartRestores()
    {
        Play("PlayButton", "ScoringPoints", "ScoringPoints", "SellGold", "ScoringPoints", "GoToMainMenu", "ExitButton");
        Assert.True(Application.hasQuit);

        PlayerPrefs.Load(PrefsFile);
        Play("PlayButton");
        // Money 2 is the two tapped gold sold at level 0, and Gold 1 is the tap after the sale.
        Assert.Equal("2", Shown("Money"));
        Assert.Equal("1/100", Shown("Gold"));
    }

    [Fact]
    public void TappingMinesByTheMiningLevelWithItsSoundUntilTheBackpackIsFull()
    {
        PlayerPrefs.SetInt("MiningPowMastery", 2);
        PlayerPrefs.SetInt("Gold", 90);
        Play("PlayButton", "ScoringPoints");
        // 90 gold plus 4 from one tap at mining level 2.
        Assert.Equal("94/100", Shown("Gold"));
        Assert.Equal(1, Plays("MineButton"));
        // 98 + 4 is clamped to the limit on that frame; the next tap adds nothing.
        Play("ScoringPoints", "ScoringPoints", "ScoringPoints");
        Assert.Equal("100/100", Shown("Gold"));
    }

    [Fact]
    public void SellingPaysGoldTimesTheGoldValueLevelPlusOneAndEmptiesTheBackpack()
    {
        PlayerPrefs.SetInt("GoldValueMastery", 2);
        PlayerPrefs.SetInt("Gold", 50);
        PlayerPrefs.SetInt("Money", 1);
        Play("PlayButton", "SellGold");
        // 50 gold times (2 + 1) is 150, added to the 1 already held.
        Assert.Equal("151", Shown("Money"));
        Assert.Equal("0/100", Shown("Gold"));
    }

    [Fact]
    public void UpgradesTakeThePriceOnlyWhenAffordableAndStopAtLevelFive()
    {
        PlayerPrefs.SetInt("Money", 2750);
        PlayerPrefs.SetInt("MiningPowMastery", 4);
        Play("PlayButton");
        // The cost label sits under UpdatePage, which is hidden until HandleUpdatePage.
        Assert.Null(GameObject.Find("BPCost"));
        Play("HandleUpdatePage");
        Assert.Null(GameObject.Find("HomePage"));
        Assert.Equal("Cost: 200$", Shown("BPCost"));

        Play("BackPackBuy");
        Assert.Equal("2550", Shown("Money"));
        Assert.Equal("Update Level: 1", Shown("BPUpdateLevel"));
        Assert.Equal("Cost: 400$", Shown("BPCost"));
        Assert.Equal(1, Plays("MiningMech"));

        Play("MiningPowBuy");
        // 2550 minus the 2500 price of level 5 leaves 50; the backpack level lifts the limit to
        // 200.
        Assert.Equal("50", Shown("Money"));
        Assert.Equal("0/200", Shown("Gold"));
        Assert.Equal("Maxed", Shown("MPCost"));
        Play("MiningPowBuy", "AutoMineBuy");
        Assert.Equal("50", Shown("Money"));
        Assert.Equal("Update Level: 5", Shown("MiningPowUpdateLevel"));
        Assert.Equal("Update Level: 0", Shown("AMUpdateLevel"));
        // Buys that fail play no sound, so the count stays at 2.
        Assert.Equal(2, Plays("MiningMech"));

        Play("HandleHomePage");
        Assert.NotNull(GameObject.Find("HomePage"));
        Assert.Null(GameObject.Find("UpdatePage"));
    }

    [Fact]
    public void AutoMiningAddsTwoGoldALevelEachSecondExceptWhilePaused()
    {
        PlayerPrefs.SetInt("AutoMineMastery", 3);
        Play("PlayButton", "wait 2");
        // Two seconds at level 3 is 2 × 3 × 2 = 12 gold, over eight quarter-second frames.
        Assert.Equal("12/100", Shown("Gold"));

        Play("PauseButton", "wait 2");
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal("12/100", Shown("Gold"));

        Play("ResumeGame", "wait 1");
        Assert.Null(GameObject.Find("PausePanel"));
        // One more second adds 6.
        Assert.Equal("18/100", Shown("Gold"));
    }

    [Fact]
    public void LeavingAPausedGameForTheMenuLetsTheNextGameRun()
    {
        PlayerPrefs.SetInt("AutoMineMastery", 1);
        Play("PlayButton", "PauseButton", "GoToMainMenu", "PlayButton", "wait 1");
        Assert.Equal("2/100", Shown("Gold"));
    }

    [Fact]
    public void TheCursorObjectFollows80PixelsAboveTheMouse()
    {
        Play("PlayButton", "mouse 100 200");
        var position = GameObject.Find("Cursor").transform.position;
        // The cursor follows the mouse 80 units higher, so 200 becomes 280.
        Assert.Equal((100f, 280f), (position.x, position.y));
    }
}
