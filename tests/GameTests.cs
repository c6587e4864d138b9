/*
 * Plays whole levels through the host. The constructor queues every root object for removal,
 * clears the saved values and captures the console, then starts the host. Each test sends command
 * strings and checks the active scene, which mainMenu children are active, pieces' tags and
 * positions, saved values and the lines that the ad clients print. Engine objects and saved values
 * are static and outlive a test, so this reset runs before each one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the game through the start's own scenes and commands, as a player types them.
/// </summary>
public class GameTests
{
    readonly StringWriter console = new StringWriter();

    public GameTests()
    {
        // Only roots are queued, because removing a root removes every object under it; passing
        // true includes inactive roots such as hidden menus. Destroy only queues each root with a
        // due time of now, so it leaves at the end of the next frame.
        foreach (Transform root in Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
        {
            Object.Destroy(root.gameObject);
        }
        // The saved values live in a static dictionary for the whole run, so unlocks and game-over
        // flags would otherwise carry into the next test.
        PlayerPrefs.DeleteAll();
        // The ad clients print each change with Console.WriteLine, and Lines() reads the captured
        // text.
        Console.SetOut(console);
        Host.Start();
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    static void Level1(params string[] commands)
    {
        // SplashLoadsTheEntryAfterThreeSeconds shows that the splash gives way between 2.9 and 3.1
        // s, so after this wait button 1 can be clicked.
        Do("wait 3.1", "click 1");
        Do(commands);
    }

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Gives the names of mainMenu's direct children whose own flag is active, in child order, for
    /// example "mainCanvas menu1". Find skips an inactive mainMenu, so this then throws.
    /// </summary>
    static string Shows() => string.Join(" ", GameObject.Find("mainMenu").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

    /// <summary>
    /// Single throws unless the path holds exactly one rhombusTrigger.
    /// </summary>
    static GameObject Piece(string path) => GameObject.Find(path).transform.GetComponentsInChildren<rhombusTrigger>().Single().gameObject;

    /// <summary>
    /// Transform.Find looks only at direct children, so coordinates must sit right under the path,
    /// and the point right under coordinates.
    /// </summary>
    static Renderer Marker(string path, string point) => GameObject.Find(path).transform.Find("coordinates").Find(point).GetComponent<Renderer>();

    static float ObstacleHeight => GameObject.Find("obstacle").transform.position.y;

    string[] Lines() => console.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

    [Fact]
    public void SplashLoadsTheEntryAfterThreeSeconds()
    {
        Do("wait 2.9");
        Assert.Equal("splash", Scene);
        Do("wait 0.2");
        Assert.Equal("entry", Scene);
    }

    /// <summary>
    /// The pairs 8/9 and 24/25 pin where a page ends. A value of 0 stands for a fresh save, since
    /// GetInt gives 0 for a missing key.
    /// </summary>
    [Theory]
    [InlineData(0, "menu1")]
    [InlineData(8, "menu1")]
    [InlineData(9, "menu2")]
    [InlineData(24, "menu3")]
    [InlineData(25, "menu4")]
    [InlineData(40, "menu5")]
    public void MenuOpensOnThePageOfTheLastLevelPlayed(int lastLevelPlayed, string page)
    {
        PlayerPrefs.SetInt("lastLevelPlayed", lastLevelPlayed);
        Do("wait 3.1");
        Assert.Equal("mainCanvas " + page, Shows());
    }

    [Fact]
    public void NextAndBackPageThroughTheLevelsAndStopAtTheEnds()
    {
        Do("wait 3.1", "click back");
        Assert.Equal("mainCanvas menu1", Shows());
        // Four presses would already reach menu5; the fifth checks that next stops on the last
        // page, as the earlier back did on menu1.
        Do("click next", "click next", "click next", "click next", "click next");
        Assert.Equal("mainCanvas menu5", Shows());
        Do("click back");
        Assert.Equal("mainCanvas menu4", Shows());
    }

    [Fact]
    public void LockedLevelCannotBeClickedAndAnOpenOneLoads()
    {
        Do("wait 3.1", "click 2");
        Assert.Equal("entry", Scene);
        // The unset status read 0 and kept level 2 locked; the short wait lets time pass between
        // saving 1 and the second click.
        PlayerPrefs.SetInt("level2status", 1);
        Do("wait 0.02", "click 2");
        Assert.Equal("2", Scene);
        Assert.Equal("gameMenu", Shows());
    }

    [Fact]
    public void LevelNumberShowsForASecond()
    {
        Level1("wait 0.5");
        Assert.Equal("1", Object.FindObjectsOfType<Text>().Single().text);
        Do("wait 0.6");
        Assert.Empty(Object.FindObjectsOfType<Text>());
    }

    [Fact]
    public void GuideHidesOnATap()
    {
        // Find gives null for an inactive object and for a removed one, so this holds whether the
        // guide is hidden or destroyed.
        Level1("click guide");
        Assert.Null(GameObject.Find("guide"));
    }

    [Fact]
    public void TappedPieceRunsItsTrackWithTrailAndGrindSound()
    {
        // The sfenks piece is started first so that the obstacle is toggled and rhomb crushes it
        // instead of crashing; compare LoweredObstacleIsCrushed with the crash test.
        Level1("tap path2/sfenksRhomb", "tap rhomb", "wait 0.6");
        GameObject rhomb = Piece("path1");
        Assert.Equal("2", rhomb.tag);
        Assert.NotNull(rhomb.transform.Find("rhombTrail"));
        Assert.True(rhomb.GetComponent<AudioSource>().isPlaying);
        Assert.False(Marker("path1", "point1").enabled);
        Assert.False(Marker("path1", "finish").enabled);
        Do("wait 0.5");
        // By 1.1 s the piece has reached z 10 at the end of its track, within 0.02, and its grind
        // sound has stopped.
        Assert.Equal(10f, rhomb.transform.position.z, 0.02f);
        Assert.True(Marker("path1", "finish").enabled);
        Assert.False(rhomb.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void GroupTapStartsItsPieceOnEveryPath()
    {
        Level1("tap path3/sfenksRhomb");
        Assert.Equal("1", Piece("path2").tag);
        Assert.Equal("1", Piece("path3").tag);
        Assert.Equal("static", Piece("path1").tag);
    }

    [Fact]
    public void EveryStartOrResumeRaisesOrLowersTheObstacles()
    {
        Level1("tap sfenksRhomb");
        Assert.Equal(0.95f, ObstacleHeight);
        Do("tap obeliskRhomb");
        Assert.Equal(0.1f, ObstacleHeight);
        // The 0.8 s wait lets the obelisk halt at its stopper, as the next test shows, so this tap
        // is a resume, which toggles the height back to 0.95.
        Do("wait 0.8", "tap obeliskRhomb");
        Assert.Equal(0.95f, ObstacleHeight);
    }

    [Fact]
    public void StopperPausesAPieceAndATapResumesItsTrack()
    {
        Level1("tap obeliskRhomb", "wait 0.8");
        GameObject obelisk = Piece("path4");
        Vector3 stopped = obelisk.transform.position;
        Do("wait 0.2");
        Assert.Equal(stopped, obelisk.transform.position);
        Assert.Equal("duraklat", obelisk.tag);
        Assert.False(obelisk.GetComponent<AudioSource>().isPlaying);
        Assert.Null(GameObject.Find("stopper"));
        Do("tap obeliskRhomb");
        Assert.Equal("2", obelisk.tag);
        Assert.True(obelisk.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LoweredObstacleIsCrushed()
    {
        Level1("tap sfenksRhomb", "tap rhomb", "wait 0.6");
        Assert.Null(GameObject.Find("obstacle"));
        // GetInt gives 0 for a key that was never set, so this also holds if the flag is never
        // written.
        Assert.Equal(0, PlayerPrefs.GetInt("gameOvered"));
    }

    [Fact]
    public void RaisedObstacleCrashesAndTheGameOverMenuAndBannerCome2sLater()
    {
        Level1("tap rhomb", "wait 0.6");
        // The crash position is taken 0.6 s in. At 2.2 s the piece hasn't moved and the game menu
        // still shows; at 2.6 s the game-over menu has replaced it.
        Vector3 crash = Piece("path1").transform.position;
        Assert.True(GameObject.Find("tuk").GetComponent<AudioSource>().isPlaying);
        Do("wait 1.6");
        Assert.Equal(crash, Piece("path1").transform.position);
        Assert.Equal("gameMenu", Shows());
        Do("wait 0.4");
        Assert.Equal("gameOverMenu", Shows());
        // Each ad client line is kind, ad unit id and change joined by spaces.
        Assert.Equal("banner BANNER_AD_UNIT_ID shown", Lines().Last());
    }

    [Fact]
    public void AnotherPieceCrashesTheLevel()
    {
        Level1("tap pyramidRhomb", "wait 0.3");
        Vector3 crash = Piece("path5").transform.position;
        Do("wait 0.3");
        Assert.Equal(crash, Piece("path5").transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("gameOvered"));
    }

    [Fact]
    public void FinishingEveryPathSavesTheLevelUnlocksTheNextAndLoadsIt()
    {
        // Paths 1 to 4 finish first, with the obelisk stopped and resumed. Level 2 stays locked
        // until path5's pyramid also finishes; the save comes at once, and scene 2 loads within
        // 1.3 s after that.
        Level1("tap sfenksRhomb", "wait 1.1", "tap rhomb", "wait 1.1", "tap obeliskRhomb", "wait 0.8", "tap obeliskRhomb", "wait 1");
        Assert.Equal(0, PlayerPrefs.GetInt("level2status"));
        Do("tap pyramidRhomb", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("lastLevelPlayed"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2status"));
        Assert.Equal("1", Scene);
        Do("wait 1.3");
        Assert.Equal("2", Scene);
    }

    [Fact]
    public void PauseAndResume()
    {
        Level1("click gameMenuClose");
        Assert.Equal("pauseMenu", Shows());
        Do("click pauseMenuClose");
        Assert.Equal("gameMenu", Shows());
    }

    [Fact]
    public void RetryReloadsTheLevelAndTheThirdShowsTheInterstitialReplacedOnceClosed()
    {
        Level1("tap sfenksRhomb", "click gameMenuClose", "click gameMenuRetry");
        Assert.Equal("staticSfenks", Piece("path2").tag);
        Do("click gameMenuClose", "click gameMenuRetry");
        // Neither of the first two retries shows an interstitial; the third does, after a 1 s
        // wait.
        Assert.DoesNotContain("interstitial INTERSTITIAL_AD_UNIT_ID shown", Lines());
        Do("click gameMenuClose", "click gameMenuRetry", "wait 1");
        Assert.Equal("interstitial INTERSTITIAL_AD_UNIT_ID shown", Lines().Last());
        Do("click interstitial");
        // Split(' ', 3)[2] drops the kind and the unit id. The created line is "created " plus an
        // empty placement, trimmed, so it reads just "created". The order shows that the closed ad
        // is destroyed and a new one is created and loaded.
        Assert.Equal(new[] { "closed", "destroyed", "created", "loaded" }, Lines()[^4..].Select(l => l.Split(' ', 3)[2]));
        Do("click gameMenuClose", "click gameMenuRetry");
        Assert.Single(Lines(), "interstitial INTERSTITIAL_AD_UNIT_ID shown");
    }

    [Fact]
    public void ReturnToTheMainMenuHidesTheBanner()
    {
        Level1("tap rhomb", "wait 2.6", "click returnToMainMenu");
        Assert.Equal("mainCanvas menu1", Shows());
        Assert.Equal(new[] { "banner BANNER_AD_UNIT_ID shown", "banner BANNER_AD_UNIT_ID hidden" }, Lines()[^2..]);
    }

    [Fact]
    public void UnlockAllThenResetLocksLevelsTwoToForty()
    {
        Do("wait 3.1", "click hackGame");
        // Range(2, 39) covers levels 2 to 40.
        Assert.All(Enumerable.Range(2, 39), level => Assert.Equal(1, PlayerPrefs.GetInt("level" + level + "status")));
        Assert.True(GameObject.Find("8").GetComponent<Button>().interactable);
        // Seeded with 9 so that the reset's write of 1 can be seen.
        PlayerPrefs.SetInt("lastLevelPlayed", 9);
        Do("click resetGame");
        Assert.All(Enumerable.Range(2, 39), level => Assert.Equal(0, PlayerPrefs.GetInt("level" + level + "status")));
        Assert.Equal(1, PlayerPrefs.GetInt("lastLevelPlayed"));
        Assert.False(GameObject.Find("8").GetComponent<Button>().interactable);
    }

    [Fact]
    public void UnknownCommandOrNameIsSaidAndChangesNothing()
    {
        Assert.Equal("unknown command: jump 1", Host.Command("jump 1"));
        Assert.Equal("no object named 99", Host.Command("click 99"));
        Assert.Equal("no object named moon", Host.Command("tap moon"));
        Assert.Equal("splash", Scene);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        // Host.Main reads its commands from Console.In and stops after quitGame, so the last line
        // is still unread.
        Console.SetIn(new StringReader("wait 3.1\nclick quitGame\nwait 1\n"));
        Host.Main();
        Assert.Equal("wait 1", Console.In.ReadLine());
    }

    [Fact]
    public void MusicPicksATrackAgainWhenOneEnds()
    {
        Do("wait 3.1");
        mainMenu menu = Object.FindObjectsOfType<mainMenu>().Single();
        // The XOR holds when exactly one of the two tracks plays. A clip that doesn't loop stops
        // once its length has passed, so one still playing 9 s later is the check that a track was
        // started again.
        Assert.True(menu.music1.isPlaying ^ menu.music2.isPlaying);
        Do("wait 9");
        Assert.True(menu.music1.isPlaying ^ menu.music2.isPlaying);
    }
}
