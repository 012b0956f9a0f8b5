/*
 * Plays the game from its scenes the way a player would, using a Host that boots scenes, steps
 * frames and feeds taps, drags, keys and commands, then checks which objects are shown, their
 * texts and textures, and static state. Each test gets its own host from Play.Boot or Menu; the
 * constructor resets statics that outlive scene loads and subscribes to Engine.Printed. The
 * "[scene]" lines gathered that way are how PlaySet and the match tests notice that a set ended.
 * Results repeat between runs because the random seed is fixed and NPCController.speedOfMovement
 * decides whether the computer misses or returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game offers, each played from its scene as a player would.</summary>
public class ScreenTests : IDisposable
{
    /// <summary>
    /// Every line Engine.Printed reports while this instance lives; Loads counts its "[scene]"
    /// entries and some tests search it for log messages.
    /// </summary>
    readonly List<string> printed = new List<string>();

    public ScreenTests()
    {
        // Statics a scene load does not reset: a test that stopped half-way must not leak them.
        Engine.Printed += printed.Add;
        Constants.isSoundOn = true;
        AudioListener.volume = 1;
        GameController.GameScorePause = false;
        OpponentPlayerDisconnected.isPlayerDisconnected = false;
        Application.openedUrls.Clear();
        Application.screenshots.Clear();
        // A fixed seed makes shots and the computer's choices come out the same on every run.
        UnityEngine.Random.InitState(5);
    }

    /// <summary>
    /// A new delegate made from printed.Add compares equal to the one added, because target and
    /// method match, so this removal works; without it a disposed test's list would keep growing.
    /// </summary>
    public void Dispose() { Engine.Printed -= printed.Add; }

    /// <summary>
    /// GameObject.Find skips inactive objects, so anything hidden by deactivating it counts as not
    /// shown.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// Throws if no active object has the name or it has no TextMesh, which fails the test at that
    /// step.
    /// </summary>
    static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

    static string Tex(string name)
    {
        GameObject o = GameObject.Find(name);
        // A GUITexture overlay reports its own texture; any other object falls back to the main
        // texture of its renderer's shared material.
        return o.GetComponent<GUITexture>() ? o.GetComponent<GUITexture>().texture.name : o.GetComponent<Renderer>().sharedMaterial.mainTexture.name;
    }

    /// <summary>Boots to the start screen and waits until the Play button takes input.</summary>
    static Host Menu(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, int locked = 0)
    {
        Host host = Play.Boot(platform: platform);
        // The value is written after boot but before the menu is ready, so the screens that follow
        // read it: with 0, tapping Italy leaves the opponent name at Australia, and with 9 Italy
        // is kept.
        PlayerPrefs.SetInt("locked", locked);
        Play.Ready(host);
        return host;
    }

    static void Tap(Host host, string name) { Assert.True(host.Tap(name), "no " + name); }

    /// <summary>Taps a button and waits for its action and for the camera to settle.</summary>
    static void Press(Host host, string name)
    {
        Tap(host, name);
        host.Wait(0.3f);
        // The 0.3 second wait lets the tap's action start; input stays off while the camera
        // slides, and the test fails if it is still off after 2 seconds.
        Assert.True(host.Until(() => InputX.Enabled, 2));
    }

    /// <summary>
    /// Each scene load prints one line starting with "[scene]", so the count rises by one per load.
    /// </summary>
    int Loads() { return printed.Count(l => l.StartsWith("[scene]")); }

    /// <summary>Plays until the set ends: the player serves the set's first ball; to win it returns every ball, to lose none.</summary>
    void PlaySet(Host host, bool win)
    {
        // The loop ends at the first new scene load, which is when the finished set leaves for the
        // loading screen.
        int loads = Loads();
        // At most 20000 frames. The upward drag is made only when the player may hit and the score
        // is not paused; when losing, it is made only while nobody has hit yet, so the player
        // serves and then lets every ball go.
        for (int i = 0; i < 20000 && Loads() == loads; i++)
            if (Play.Player.canHit && !GameController.GameScorePause && (win || GameController.Instance.lastPlayerWhoHitted == null)) host.Drag(0.5f, 0.2f, 0.5f, 0.6f);
            else host.Frame();
        // Waits for the loading screen to hand over to the next scene before the caller goes on.
        Assert.True(host.Until(() => Application.loadedLevelName != "LoadingScreen", 3));
    }

    [Fact]
    public void BootFillsTheLoadingBarThenShowsPlay()
    {
        Host host = Play.Boot();
        Assert.Equal("LoadingScreen", Application.loadedLevelName);
        Transform bar = GameObject.Find("LoadingBar").transform;
        var fill = new List<float>();
        // Records the bar's width once per frame while the loading screen runs, capped at 120
        // samples.
        while (Application.loadedLevelName == "LoadingScreen" && fill.Count < 120) { host.Frame(); fill.Add(bar.localScale.x); }
        Assert.Equal("MainMenuScreen", Application.loadedLevelName);
        Assert.Contains(fill, x => x > 0.2f && x < 0.8f);
        // The bar passes through the middle, never shrinks, and ends full.
        Assert.Equal(fill.OrderBy(x => x), fill);
        Assert.Equal(1, fill.Last());
        host.Frame();
        // One frame into the menu, a loading message sits where the disconnect notice goes, and
        // Play only appears later.
        Assert.Equal("Loading..", Text("DisconnectedText"));
        Assert.False(Shown("Play"));
        Assert.True(host.Until(() => Shown("Play"), 2));
        Assert.False(Shown("DisconnectedText"));
    }

    [Fact]
    public void MainMenuButtons()
    {
        Host host = Play.Boot();
        // Coins are set before the menu is ready, so the shop shows 250.
        EncryptedPlayerPrefs.Prefs.SetInt("Coins", 250);
        Play.Ready(host);
        Tap(host, "Play");
        Assert.True(host.Until(() => Shown("LevelUp"), 1));
        host.Frame();
        Assert.False(InputX.Enabled);
        // Right after the tap the camera is part-way between x 0 and x 40, and input is off until
        // it arrives.
        Assert.InRange(Camera.main.transform.position.x, 0.1f, 39.9f);
        Assert.True(host.Until(() => InputX.Enabled, 2));
        Assert.Equal(40, Camera.main.transform.position.x);
        Assert.False(Shown("StartScreen"));
        Press(host, "Back");
        Assert.True(Shown("StartScreen") && !Shown("LevelUp"));
        Press(host, "Shop");
        Assert.True(Shown("Group0") && !Shown("Group1") && !Shown("Group2"));
        Assert.Equal("250", Text("CoinsText"));
        Press(host, "Back");
        Assert.True(Shown("StartScreen") && !Shown("ShopScreen"));
        Press(host, "More");
        // More opens exactly one URL.
        Assert.StartsWith("http://www.", Assert.Single(Application.openedUrls));
        Assert.True(Shown("Sound_On") && !Shown("Sound_Off"));
        Press(host, "Sound_On");
        Assert.True(!Constants.isSoundOn && AudioListener.volume == 0 && Shown("Sound_Off") && !Shown("Sound_On"));
        Press(host, "Sound_Off");
        Assert.True(Constants.isSoundOn && AudioListener.volume == 1 && Shown("Sound_On"));
        Assert.False(Engine.QuitRequested);
        // Escape on the start screen asks the engine to quit.
        host.Key(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CountryAndOpponentPicksShowInTheMatch()
    {
        Host host = Menu();
        Press(host, "Play");
        Tap(host, "Country France");
        // Tapping a country moves its border onto the tapped flag.
        Assert.Equal(GameObject.Find("Country France").transform.position, GameObject.Find("CountryBorder").transform.position);
        Assert.Equal("France", GameObject.Find("CountryName").GetComponent<GUIText>().text);
        Vector3 border = GameObject.Find("OpponentBorder").transform.position;
        Tap(host, "Opponent Italy");
        // With nothing unlocked, tapping Italy neither moves the opponent border nor changes the
        // name from Australia.
        Assert.Equal(border, GameObject.Find("OpponentBorder").transform.position);
        Assert.Equal("Australia", GameObject.Find("OpponentName").GetComponent<GUIText>().text);

        // A fresh host with locked set to 9, so Italy can be picked.
        host = Menu(locked: 9);
        Press(host, "Play");
        Tap(host, "Country France");
        Tap(host, "Opponent Italy");
        Assert.Equal("Italy", GameObject.Find("OpponentName").GetComponent<GUIText>().text);
        Press(host, "Next");
        Tap(host, "Next");
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 3));
        host.Wait(1.5f);
        // The player's board is scorePlayer2 and the opponent's is scorePlayer1.
        Assert.Equal("France", GameController.Instance.scorePlayer2.playerName.text);
        Assert.Equal("Italy", GameController.Instance.scorePlayer1.playerName.text);
        Assert.Equal("Flag_France", Tex("PlayerFlag"));
        Assert.Equal("Flag_Italy", Tex("OppFlag"));
        // Italy is the last opponent: after a won match, Next plays it again.
        NPCController.speedOfMovement = 0.05f;
        PlaySet(host, true);
        PlaySet(host, true);
        // One frame lets the win screen build before Next is tapped.
        host.Frame();
        Tap(host, "Next");
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 3));
        host.Wait(1.5f);
        Assert.Equal("Italy", GameController.Instance.scorePlayer1.playerName.text);
    }

    [Fact]
    public void GroundPicksScrollAndPlay()
    {
        Host host = Menu();
        Press(host, "Play");
        Press(host, "Next");
        // The first ground shows no back arrow and no lock.
        Assert.True(Shown("GroundSelection") && !Shown("Scroll_Prev") && !Shown("Lock_Ground"));
        Assert.Equal("Ground0", Tex("GroundColl"));
        // Five scrolls reach Ground5, where the forward arrow disappears.
        for (int i = 1; i <= 5; i++)
        {
            Press(host, "Scroll_Next");
            Assert.Equal(i, PlayerGroundSelection.IndexOfPlayGround);
            Assert.Equal("Ground" + i, Tex("GroundColl"));
            Assert.True(Shown("Scroll_Prev") && Shown("Scroll_Next") == (i < 5));
        }
        Press(host, "Scroll_Prev");
        Assert.Equal("Ground4", Tex("GroundColl"));
        Assert.True(Shown("Scroll_Next"));
        Tap(host, "Next");
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 3));
        host.Frame();
        // The match's Ground object uses the texture of the ground that was picked.
        Assert.Equal("Ground4", Tex("Ground"));
    }

    [Fact]
    public void MatchPointsAndAWonSet()
    {
        Host host = Play.ToMatch();
        NPCController.speedOfMovement = 0.05f; // the computer stands still: it misses each serve
        ScoreBoard you = GameController.Instance.scorePlayer2;
        var seen = new List<string>();
        int loads = Loads();
        // Records each change of the player's score text, for at most 3000 frames or until the set
        // ends with a scene load.
        for (int i = 0; i < 3000 && Loads() == loads; i++)
        {
            if (Play.Player.canHit && !GameController.GameScorePause) host.Drag(0.5f, 0.2f, 0.5f, 0.6f); else host.Frame();
            if (seen.LastOrDefault() != you.playerScore.text) seen.Add(you.playerScore.text);
        }
        // Four points in a row: 0, 15, 30, 40, then the set is won.
        Assert.Equal(new[] { "0", "15", "30", "40", "Won" }, seen);
        Assert.Equal("1", you.playerTotalWins.text);
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 2));
        host.Wait(1.5f);
        // The match scene loads again with the points back at 0-0 and the player one set up.
        Assert.Equal("0-0 sets 1-0 MainGameScene", Play.Scores());
        Assert.Equal("Wins1 Wins0", Tex("YouWins") + " " + Tex("OppWins"));
        int saved;
        Assert.True(EncryptedPlayerPrefs.Prefs.GetInt("Score", out saved));
        // The won set leaves a Score of 5, both in encrypted prefs and in Constants.purchases.
        Assert.Equal(5, saved);
        Assert.Equal(5, Constants.purchases.Score);

        // At this speed the computer reaches and returns the ball.
        NPCController.speedOfMovement = 10;
        you = GameController.Instance.scorePlayer2;
        ScoreBoard computer = GameController.Instance.scorePlayer1;
        host.Drag(0.5f, 0.2f, 0.5f, 0.6f);
        Assert.True(host.Until(() => Play.Player.canHit, 5)); // returned by the computer
        RacketController racket = GameObject.Find("OpponentRacket").GetComponent<RacketController>();
        Assert.True(host.Until(() => !racket.enabled, 1)); // swung back, then forward to 70 degrees
        Assert.InRange(racket.transform.localEulerAngles.y, 69, 71);
        Assert.True(host.Until(() => computer.playerScore.text != "0", 5));
        Assert.Equal("0-15", you.playerScore.text + "-" + computer.playerScore.text);
        // A drag from the lower left to the right sends the ball wide on the computer's side,
        // giving the computer the point.
        Play.ReturnUntilPoint(host, 0.1f, 0.2f, 0.95f, 0.5f);
        Vector3 ball = BallController.Instance.transform.position; // bounced wide on the computer's side
        Assert.True(ball.z > 0 && Mathf.Abs(ball.x) > 3.5f, ball.ToString());
        Assert.Equal("0-30", you.playerScore.text + "-" + computer.playerScore.text);
        // A drag straight down drives the ball into the net.
        Play.ReturnUntilPoint(host, 0.5f, 0.6f, 0.5f, 0.2f);
        Assert.InRange(BallController.Instance.transform.position.z, -0.5f, 0.5f); // stopped in the net
        Assert.Equal("0-40", you.playerScore.text + "-" + computer.playerScore.text);
    }

    [Fact]
    public void PauseStopsTimeTogglesSoundAndGoesHome()
    {
        Host host = Play.ToMatch();
        host.Drag(0.5f, 0.2f, 0.5f, 0.6f);
        Tap(host, "Pause");
        // Pausing sets the time scale to 0, so the ball stays put during the one second wait.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseScreen") && !Shown("Pause"));
        Transform ball = BallController.Instance.transform;
        Vector3 at = ball.position;
        host.Wait(1);
        Assert.Equal(at, ball.position);
        Tap(host, "SoundOn");
        Assert.True(!Constants.isSoundOn && AudioListener.volume == 0 && Shown("SoundOff") && !Shown("SoundOn"));
        Tap(host, "SoundOff");
        Assert.True(Constants.isSoundOn && AudioListener.volume == 1 && Shown("SoundOn") && !Shown("SoundOff"));
        Tap(host, "Back");
        // Back restores normal time, and one frame later the ball has moved.
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseScreen"));
        host.Frame();
        Assert.NotEqual(at, ball.position);
        Assert.True(host.Until(() => Shown("Pause"), 1.5f));
        // Pausing and resuming the application in mid-match brings the game back paused.
        host.Run("pause");
        host.Run("resume");
        host.Wait(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseScreen"));
        Tap(host, "Home");
        Assert.True(host.Until(() => Application.loadedLevelName == "MainMenuScreen", 3));
        // Going home passes through the loading screen after the match scene.
        Assert.Contains("[scene] LoadingScreen", printed.Skip(printed.LastIndexOf("[scene] MainGameScene")));
        Assert.Equal(1, Time.timeScale);
        // A pause button right of the screen's centre takes taps on it too.
        Play.Ready(host);
        Press(host, "Play");
        Press(host, "Next");
        Tap(host, "Next");
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 3));
        // Moves the pause button to the right of the centre before it is tapped.
        GameObject.Find("Pause").transform.localPosition = new Vector3(6, 4, 5);
        host.Wait(1.5f);
        Tap(host, "Pause");
        Assert.True(Time.timeScale == 0 && Shown("PauseScreen"));
    }

    [Fact]
    public void WinScreenAfterALostAndAWonMatch()
    {
        Host host = Play.ToMatch();
        // The computer returns every ball, so each set is lost.
        NPCController.speedOfMovement = 10;
        PlaySet(host, false);
        Assert.Equal("MainGameScene", Application.loadedLevelName);
        PlaySet(host, false);
        // Two lost sets end the match and show the winner screen.
        Assert.Equal("PlayerWonScreen", Application.loadedLevelName);
        host.Frame();
        Assert.Equal("Australia 2", Text("WinnerName"));
        // The winner photo's tint differs between a lost match and a won one, as the check further
        // down shows.
        Assert.Equal(new Color(54f / 255, 124f / 255, 107f / 255, 1), GameObject.Find("WinnerPhoto").GetComponent<Renderer>().sharedMaterial.color);
        // After a lost match there is no Next, only Playagain and Home.
        Assert.False(Shown("Next"));
        Tap(host, "Playagain");
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 3));
        host.Wait(1.5f);
        // Playing again starts from no points and no sets.
        Assert.Equal("0-0 sets 0-0 MainGameScene", Play.Scores());
        PlaySet(host, false);
        host.Wait(1.5f);
        Assert.Equal("0-0 sets 0-1 MainGameScene", Play.Scores());
        PlaySet(host, false);
        Tap(host, "Home");
        Play.Ready(host);

        Press(host, "Play");
        Press(host, "Next");
        Tap(host, "Next");
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 3));
        NPCController.speedOfMovement = 0.05f;
        PlaySet(host, true);
        PlaySet(host, true);
        Assert.Equal("PlayerWonScreen", Application.loadedLevelName);
        host.Frame();
        Assert.Equal("Australia", Text("WinnerName"));
        Assert.Equal(new Color(145f / 255, 145f / 255, 145f / 255, 1), GameObject.Find("WinnerPhoto").GetComponent<Renderer>().sharedMaterial.color);
        Tap(host, "Next");
        // Next after a won match sets locked to 1 and brings France in as the new opponent.
        Assert.Equal(1, PlayerPrefs.GetInt("locked"));
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 3));
        host.Wait(1.5f);
        Assert.Equal("France", GameController.Instance.scorePlayer1.playerName.text);
        Assert.Equal("Flag_France", Tex("OppFlag"));
    }

    [Fact]
    public void AdsFailWithoutANetworkAndAndroidCallsShowAd()
    {
        Menu();
        // On a desktop platform the ad request fails for lack of an ad network and no Java call is
        // made.
        Assert.Contains(printed, l => l.StartsWith("HandleFailedToReceiveAd event received with message: No ad network here"));
        Assert.DoesNotContain(printed, l => l.StartsWith("[java]"));
        // On Android exactly one Java call is made, which shows the ad.
        Menu(RuntimePlatform.Android);
        Assert.Equal("[java] com.tangent.play.tennis.MainActivity.showAd()", Assert.Single(printed, l => l.StartsWith("[java]")));
    }

    [Fact]
    public void DebugPanelOpensAfterTwentyTapsAndIgnoresAWrongPassword()
    {
        Host host = Menu();
        DebugTrapDoor door = GameObject.Find("DebugTrapDoorInit").GetComponent<DebugTrapDoor>();
        // Nineteen taps do not open the panel; the check is read after a tap on More.
        for (int i = 0; i < 19; i++) Tap(host, "DebugTrapDoorInit");
        Tap(host, "More");
        Assert.False(door.enabled);
        Assert.Empty(GUILayout.Shown);
        // The twentieth tap opens the panel with a text field and two buttons.
        Tap(host, "DebugTrapDoorInit");
        Tap(host, "More");
        Assert.True(door.enabled);
        Assert.Equal(new[] { "[text field: default]", "[button: Delete]", "[button: Unlock]" }, GUILayout.Shown);
        int loads = Loads();
        // With a wrong password neither button acts: PlayerName stays, coins stay 0 and no scene
        // loads, but the field shows the typed text.
        host.Run("type wrong");
        host.Run("button Delete");
        host.Run("button Unlock");
        host.Wait(1);
        Assert.Equal("[text field: wrong]", GUILayout.Shown[0]);
        Assert.True(PlayerPrefs.HasKey("PlayerName"));
        Assert.Equal(0, Constants.purchases.Coins);
        Assert.Equal(loads, Loads());
    }

    [Fact]
    public void SandboxToolsAndMenuScreenshot()
    {
        Host host = Play.Boot("Sandbox");
        host.Frame();
        // The hand-built mesh is two triangles over four vertices.
        Assert.Equal(new[] { 0, 1, 3, 1, 2, 3 }, GameObject.Find("MEsh").GetComponent<MeshFilter>().mesh.triangles);
        Transform flyer = GameObject.Find("TestElevation").transform;
        float height = GameObject.Find("Height").transform.position.y;
        var path = new List<Vector3>();
        // Records the flyer's position over 13 frames.
        for (int i = 0; i < 13; i++) { host.Frame(); path.Add(flyer.position); }
        // TestElevation: z rises all along, y climbs to the Height marker's and comes down toward the Target.
        Assert.Equal(path.Select(p => p.z).OrderBy(z => z), path.Select(p => p.z));
        float top = path.Max(p => p.y);
        Assert.InRange(top, height - 0.1f, height + 0.05f);
        Assert.True(path[0].y < top - 0.5f && path.Last().y < top - 0.5f);
        // A drag through the corners of a square builds no mesh until Space is pressed.
        host.Drag(0.3f, 0.3f, 0.7f, 0.3f, 0.7f, 0.7f, 0.3f, 0.7f);
        Assert.False(Shown("mesh"));
        host.Key(KeyCode.Space);
        int[] triangles = GameObject.Find("mesh").GetComponent<MeshFilter>().mesh.triangles;
        // The built mesh has whole triangles, three indices each.
        Assert.True(triangles.Length > 0 && triangles.Length % 3 == 0);

        host = Menu();
        // End takes a screenshot that is written to disk under a name starting with Tennis_.
        host.Key(KeyCode.End);
        string shot = Assert.Single(Application.screenshots);
        Assert.StartsWith("Tennis_", Path.GetFileName(shot));
        Assert.True(File.Exists(shot));
    }
}
