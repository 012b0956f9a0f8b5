using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The rules the saved values and the match rest on.</summary>
public class RulesTests
{
    /// <summary>
    /// Gives each test its own folder, named by a fresh GUID, and opens it. Open clears the
    /// in-memory values and the new folder has no prefs.json, so nothing saved by an earlier test
    /// is seen. The folder is returned so a test can reopen it and see only what reached the disk.
    /// </summary>
    static string NewPrefs()
    {
        string dir = Path.Combine(Path.GetTempPath(), "tennis-rules-" + Guid.NewGuid().ToString("N"));
        Engine.Reset();
        PlayerPrefs.Open(dir);
        return dir;
    }

    /// <summary>
    /// A generated name is "Player " followed by a number from 100 to 998; null becomes an empty
    /// string so it fails the match with a message instead of throwing.
    /// </summary>
    static void AssertNewName(string name)
    {
        Match m = Regex.Match(name ?? "", @"^Player (\d+)$");
        Assert.True(m.Success, name);
        Assert.InRange(int.Parse(m.Groups[1].Value), 100, 998);
    }

    /// <summary>
    /// Two vectors count as equal when they lie within 0.001 of each other, which absorbs float
    /// rounding.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + " got " + actual);
    }

    [Fact]
    public void PlayerName_IsSavedAndReadBack_AndAPlainTextNameIsReplaced()
    {
        string dir = NewPrefs();
        string name = new PlayerID().playerName;
        AssertNewName(name);
        Assert.True(PlayerPrefs.HasKey("PlayerName"));
        Assert.Equal(name, new PlayerID().playerName);
        // Reopening rereads prefs.json and drops unsaved values, so getting the same name back
        // shows it was written to disk.
        PlayerPrefs.Open(dir);
        Assert.Equal(name, new PlayerID().playerName);

        // A plain value stored straight through PlayerPrefs is not accepted: a new generated name
        // replaces it, and that new name then stays.
        PlayerPrefs.SetString("PlayerName", "Mallory");
        string made = new PlayerID().playerName;
        AssertNewName(made);
        Assert.Equal(made, new PlayerID().playerName);
    }

    [Fact]
    public void Coins_AreReadBackByANewLoad_AndAfterARestart()
    {
        string dir = NewPrefs();
        var p = new Purchases();
        p.Load();
        p.AddCoins(250);
        var again = new Purchases();
        again.Load();
        Assert.Equal(250, again.Coins);

        // Reopening the folder drops anything unsaved, so 250 coins after this shows AddCoins
        // wrote to disk.
        PlayerPrefs.Open(dir);
        var restarted = new Purchases();
        restarted.Load();
        Assert.Equal(250, restarted.Coins);
    }

    [Fact]
    public void PowerHits_StartAtFive_SavedOnesReadBack_UnreadableOnesCountZero()
    {
        NewPrefs();
        var p = new Purchases();
        p.Load();
        // With nothing saved, both counts start at 5.
        Assert.Equal((5, 5), (p.NumberOfPowerHit_FastBall, p.NumberOfPowerHit_SwingBall));

        p.NumberOfPowerHit_FastBall = 3;
        p.NumberOfPowerHit_SwingBall = 1;
        p.SavePowerBallData();
        var saved = new Purchases();
        saved.Load();
        Assert.Equal((3, 1), (saved.NumberOfPowerHit_FastBall, saved.NumberOfPowerHit_SwingBall));

        // Values written directly in plain form read as 0, not as the starting 5.
        PlayerPrefs.SetString("NumberOfPowerHit_FastBall", "7");
        PlayerPrefs.SetString("NumberOfPowerHit_SwingBall", "7");
        var plain = new Purchases();
        plain.Load();
        Assert.Equal((0, 0), (plain.NumberOfPowerHit_FastBall, plain.NumberOfPowerHit_SwingBall));
    }

    [Fact]
    public void EncryptedPrefs_HideTheValue_AndAValueMovedToAnotherKeyIsUnreadable()
    {
        NewPrefs();
        EncryptedPlayerPrefs.Prefs.SetString("Secret", "swordfish");
        string stored = PlayerPrefs.GetString("Secret");
        // The stored form must not show the value in clear.
        Assert.DoesNotContain("swordfish", stored);
        string value;
        Assert.True(EncryptedPlayerPrefs.Prefs.GetString("Secret", out value));
        Assert.Equal("swordfish", value);

        // The same stored form under another key fails to read, so it only works for the key it
        // was written for.
        PlayerPrefs.SetString("Other", stored);
        Assert.False(EncryptedPlayerPrefs.Prefs.GetString("Other", out value));
    }

    /// <summary>
    /// A score board whose three texts each sit on their own new GameObject.
    /// </summary>
    static ScoreBoard Board()
    {
        Func<TextMesh> text = () => new GameObject("t").AddComponent<TextMesh>();
        return new ScoreBoard { playerName = text(), playerScore = text(), playerTotalWins = text() };
    }

    [Fact]
    public void Scoring_Goes0_15_30_40_ThroughDeuceAndAdvantage_ToWon()
    {
        Engine.Reset();
        ScoreBoard a = Board(), b = Board();
        a.otherPlayer = b;
        b.otherPlayer = a;
        // Both boards are reset and the static matchFinished is cleared, since it outlives a
        // single set.
        a.Reset();
        b.Reset();
        ScoreBoard.matchFinished = false;
        // Scores one point for the given board, checks that the point does not end the set, and
        // returns both scores as "a-b".
        Func<ScoreBoard, string> point = s =>
        {
            Assert.False(s.IncrementScore());
            return a.playerScore.text + "-" + b.playerScore.text;
        };
        Assert.Equal("15-0", point(a));
        Assert.Equal("30-0", point(a));
        Assert.Equal("40-0", point(a));
        Assert.Equal("40-15", point(b));
        Assert.Equal("40-30", point(b));
        Assert.Equal("40-40", point(b));
        // From 40-40 a point gives advantage; a point by the other side then returns to 40-40,
        // never to 30.
        Assert.Equal("Adv-40", point(a));
        Assert.Equal("40-40", point(b));
        Assert.Equal("40-Adv", point(b));
        Assert.Equal("40-40", point(a));
        Assert.Equal("Adv-40", point(a));
        Assert.False(ScoreBoard.matchFinished);
        // The point after advantage wins: it returns true, shows Won and flags the match finished.
        Assert.True(a.IncrementScore());
        Assert.Equal("Won", a.playerScore.text);
        Assert.True(ScoreBoard.matchFinished);

        // From 40 against less than 40 a point wins the set at once.
        ScoreBoard.matchFinished = false;
        a.Reset();
        b.Reset();
        point(b);
        point(b);
        point(b);
        point(a);
        // At 15-40 the point by b wins at once, and a keeps its 15.
        Assert.True(b.IncrementScore());
        Assert.Equal("15-Won", a.playerScore.text + "-" + b.playerScore.text);
        Assert.True(ScoreBoard.matchFinished);
    }

    /// <summary>The next point of the set goes to player1 (first) or player2, from 40-0: the last hitter is the other, who hits the net.</summary>
    static string WinSet(Host host, bool first)
    {
        GameController g = GameController.Instance;
        (first ? g.scorePlayer1 : g.scorePlayer2).score = 40;
        g.lastPlayerWhoHitted = first ? g.player2 : g.player1;
        g.NetFault();
        // Each wait runs frames for up to 3 seconds. Waiting first for the loading screen and then
        // for it to end makes sure a new level has loaded, and the extra 1.5 seconds let it settle
        // before its name is read.
        Assert.True(host.Until(() => Application.loadedLevelName == "LoadingScreen", 3));
        Assert.True(host.Until(() => Application.loadedLevelName != "LoadingScreen", 3));
        host.Wait(1.5f);
        return Application.loadedLevelName;
    }

    [Fact]
    public void BestOfThree_FirstSetAndOneAllGoOn_TwoNilEndsOnTheWinScreen()
    {
        // Two sets won by player1 end the best-of-three on the win screen, and the recorded winner
        // is player1's ID taken after the first set.
        Host host = Play.ToMatch();
        Assert.Equal("MainGameScene", WinSet(host, true));
        string winner = GameController.Instance.player1.playerID;
        Assert.Equal("PlayerWonScreen", WinSet(host, true));
        Assert.Equal(winner, GameController.playerWhoWon);

        // A fresh match with one set each stays in the game and counts 1-1.
        host = Play.ToMatch();
        Assert.Equal("MainGameScene", WinSet(host, true));
        Assert.Equal("MainGameScene", WinSet(host, false));
        Assert.Equal((1, 1), (GameController.win1, GameController.win2));
    }

    [Fact]
    public void BallArc_PassesItsThreePoints_AtSpeedTimesTenClampedTo7_20_OrSentinel100()
    {
        Play.ToMatch();
        // The static swing flag is cleared first, since an earlier test can leave it set.
        BallController.swingPowerActivated = false;
        Transform t = new GameObject("Arc").transform;
        Vector3[] pts = { new Vector3(0, 1, -8), new Vector3(0, 2, -6), new Vector3(0, 1, -4) };
        // Evaluate moves the ball by one frame of deltaTime, which must be positive for the
        // distances below to mean anything.
        float step = Time.deltaTime;
        Assert.True(step > 0);
        foreach (Vector3 p in pts)
        {
            // Speed 1.2 gives 12 units a second along z, so starting one frame's worth of that
            // behind each point, a single Evaluate should land exactly on the point.
            t.position = new Vector3(0, 0, p.z - 12 * step);
            new BallPhysics(pts, t, 1.2f).Evaluate();
            Near(p, t.position);
        }
        // Speed times ten is clamped to 7..20: 0.3 gives 3, raised to 7; 1.5 gives 15; 3 gives 30,
        // cut to 20; -999 gives the sentinel 100. One Evaluate from z -8 must move exactly that
        // rate times step.
        foreach (var (speed, perSecond) in new[] { (0.3f, 7f), (1.5f, 15f), (3f, 20f), (-999f, 100f) })
        {
            t.position = pts[0];
            new BallPhysics(pts, t, speed).Evaluate();
            Assert.Equal(-8 + perSecond * step, t.position.z, 4);
        }
    }

    [Fact]
    public void Ball_ReportsOnlyItsFirstBounce_AsAFaultWhenOutside_AndClimbsBack()
    {
        Host host = Play.ToMatch();
        // Cleared because the static flag can carry over from another test.
        BallController.swingPowerActivated = false;
        GameController g = GameController.Instance;
        g.lastPlayerWhoHitted = g.player1;
        Func<string> scores = () => g.scorePlayer1.playerScore.text + "-" + g.scorePlayer2.playerScore.text;
        Transform t = new GameObject("Bounce").transform;

        // Lands inside the court, then weaves on sideways: its second floor contact is far outside.
        Vector3[] pts = { new Vector3(0, 1, -8), new Vector3(1, 2, -6), new Vector3(2, 1, -4) };
        t.position = pts[0];
        var ball = new BallPhysics(pts, t, 1.2f);
        // Evaluates until the ball reverses at its first bounce, for at most 300 frames; it must
        // land inside the court box and leave the score at 0-0.
        for (int i = 0; i < 300 && !ball.reverse; i++) ball.Evaluate();
        Assert.True(ball.reverse);
        Assert.True(g.GroundBoundingBox.Contains(t.position));
        Assert.Equal("0-0", scores());
        float y = t.position.y;
        // For five frames after the bounce the height must keep rising.
        for (int i = 0; i < 5; i++)
        {
            ball.Evaluate();
            Assert.True(t.position.y > y, "climbs back after the bounce");
            y = t.position.y;
        }
        Vector3 before = Vector3.zero;
        // Runs until z stops changing, for at most 300 frames. The ball ends outside the court,
        // yet the score stays 0-0, so only the first floor contact is judged.
        for (int i = 0; i < 300 && before.z != t.position.z; i++)
        {
            before = t.position;
            ball.Evaluate();
        }
        Assert.Equal(before.z, t.position.z);
        Assert.False(g.GroundBoundingBox.Contains(t.position));
        Assert.Equal("0-0", scores());

        // Lands wide: the last hitter (player1) loses the point.
        Vector3[] wide = pts.Select(p => new Vector3(5, p.y, p.z)).ToArray();
        // The same heights and depths as before, moved to x 5.
        t.position = wide[0];
        ball = new BallPhysics(wide, t, 1.2f);
        for (int i = 0; i < 300 && !ball.reverse; i++) ball.Evaluate();
        Assert.Equal("0-15", scores());
        host.Wait(3); // lets the match resume after the point, so no later test starts paused
    }

    [Fact]
    public void Landing_IsCenterPlusSwipeWidthAndBallX_ForwardByPitchFifthPlusCappedSpeed()
    {
        Play.ToMatch();
        BallController ball = BallController.Instance;
        ball.myTransform.position = new Vector3(1, 0.5f, -8);
        HitParameters h = ball.hitParameters; // StartZ -9, EndZ 9: a fifth of the pitch is 3.6; width 4
        h.Center = new Vector3(0.5f, 0, 0.25f);

        // Destination x is Center 0.5 plus swipe x 0.5 times width 4 plus ball x 1, which gives
        // 3.5; z is Center 0.25 plus the pitch fifth 3.6 plus speed 1.5, which gives 5.35.
        h.CalculateParameters(new Vector2(0.5f, 0.3f), 1.5f, false);
        Near(new Vector3(3.5f, 0, 5.35f), h.Destination);
        Near(new Vector3(0, 1.458218f, 0.1f), h.MidPoint);

        // Here x = 0.5 - 0.25 × 4 + 1 = 0.5 and z = 0.25 - 3.6 - 1.5 = -4.85; the midpoint sits
        // 0.3 lower than in the first case.
        h.CalculateParameters(new Vector2(-0.25f, 0), -1.5f, true);
        Near(new Vector3(0.5f, 0, -4.85f), h.Destination);
        Near(new Vector3(0, 1.158218f, 0.1f), h.MidPoint);

        // Speed 5 adds only 2 along z: 0.25 + 3.6 + 2 = 5.85, while x = 0.5 + 0 + 1 = 1.5.
        h.CalculateParameters(Vector2.zero, 5, false);
        Near(new Vector3(1.5f, 0, 5.85f), h.Destination);
    }

    [Fact]
    public void Computer_HeadsWhereTheBallsPathCrossesItsDepth()
    {
        Play.ToMatch();
        PlayerController opp = GameObject.Find("Opponent").GetComponent<PlayerController>();
        NPCController npc = opp.GetComponent<NPCController>();
        // LerpPoint is private, so it is read by reflection once the computer has aimed.
        FieldInfo lerp = typeof(NPCController).GetField("LerpPoint", BindingFlags.NonPublic | BindingFlags.Instance);
        // The computer stands at depth z 6 and at x 1, the x it keeps when the path never reaches
        // its depth.
        opp.transform.position = new Vector3(1, 0.5f, 6);
        Func<float, float, float, float, Vector3> aim = (sx, sz, bx, bz) =>
        {
            BallController.Instance.StartPosition = new Vector3(sx, 0.5f, sz);
            BallController.Instance.BouncePosition = new Vector3(bx, 0, bz);
            opp.canHit = false;
            opp.canHit = true; // the game turns the computer on this way; it aims in OnEnable
            return (Vector3)lerp.GetValue(npc);
        };
        // z = 4x - 6 crosses z 6 at x 3.
        Vector3 p = aim(1, -2, 2, 2);
        Assert.Equal(3f, p.x, 4);
        Assert.Equal(6f, p.z, 4);
        // Straight down the court: the same x.
        Near(new Vector3(1.5f, 0.5f, 6), aim(1.5f, -8, 1.5f, 4));
        // Flat across the court: holds position.
        Near(new Vector3(1, 0.5f, 6), aim(0, 4, 2, 4));
    }

    /// <summary>
    /// A shape of n corners must give n - 2 triangles of three indices each, use every corner,
    /// contain no flat triangle, and have areas that sum to the shape's area to four places.
    /// </summary>
    static void Triangulated(Vector2[] shape, float area)
    {
        int[] idx = new Triangulator(shape).Triangulate();
        Assert.Equal(3 * (shape.Length - 2), idx.Length);
        Assert.Equal(Enumerable.Range(0, shape.Length), idx.Distinct().OrderBy(i => i));
        float sum = 0;
        for (int i = 0; i < idx.Length; i += 3)
        {
            Vector2 a = shape[idx[i]], b = shape[idx[i + 1]], c = shape[idx[i + 2]];
            // Half the absolute cross product of two edges is the triangle's area.
            float t = Math.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2;
            Assert.True(t > 1e-6f, "a flat triangle");
            sum += t;
        }
        Assert.Equal(area, sum, 4);
    }

    [Fact]
    public void Triangulator_CoversConvexAndConcaveShapesExactly()
    {
        // A unit square: 4 corners give 2 triangles with total area 1.
        Triangulated(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) }, 1);
        // An L shape, a 2 by 1 strip plus a 1 by 1 block for area 3, with one reflex corner at (1,
        // 1).
        Vector2[] l = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) };
        Triangulated(l, 3);
        // Reversing the corner order checks that the other winding gives the same cover.
        Triangulated(l.Reverse().ToArray(), 3);
    }
}
