/*
 * Checks the shop's purchase flow against a store that pays only when a test turns payment on, the
 * rule that picks who serves from the two players' IDs, and a full online match against a second
 * copy of the game. Buy taps a product, waits for the processing popup to show the store's answer,
 * returns that answer and taps the popup away. The online test runs the peer as a child process on
 * a free local port, sends it commands through its standard input and collects its printed lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The shop's products bought with money and two copies playing online.</summary>
public class ShopAndOnlineTests
{
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

    static Host Shop()
    {
        Host host = Play.Boot();
        Play.Ready(host);
        host.Tap("Shop");
        // The shop is ready once its first group is shown and input is back on.
        Assert.True(host.Until(() => Shown("Group0") && InputX.Enabled, 2));
        return host;
    }

    /// <summary>Taps a product, waits for the store's answer and taps the popup away.</summary>
    static string Buy(Host host, string product)
    {
        Assert.True(host.Tap(product));
        host.Wait(0.3f);
        // 0.3 seconds after the tap the popup reads Processing; after another second it holds the
        // store's answer.
        Assert.StartsWith("Processing", Text("ProcessingText"));
        host.Wait(1);
        string answer = Text("ProcessingText");
        Assert.True(host.Until(() => Shown("TapToContinue") && InputX.Enabled, 5));
        host.Tap("ShopProcessing");
        // Tapping the popup closes it and gives input back.
        Assert.True(host.Until(() => !Shown("ShopProcessing") && InputX.Enabled, 1));
        return answer;
    }

    [Fact]
    public void ShopGroupsPacksAndUnpaidProducts()
    {
        Host host = Shop();
        Assert.True(Shown("pack1") && !Shown("Scroll_prev"));
        host.Tap("Scroll_next");
        host.Wait(0.3f);
        Assert.True(Shown("pack2") && !Shown("pack1") && Shown("Scroll_prev"));
        host.Tap("pack2");
        host.Wait(0.3f);
        // Pack2 costs more than the player's 0 coins, so a notice says how many more are needed.
        Assert.Equal("You   need   1000  more  coins   to\nbuy selected    item", Text("NotEnoughCoinsText"));
        host.Tap("NotEnoughCoins_GetCoins");
        host.Wait(0.3f);
        Assert.True(Shown("coins1000") && !Shown("NotEnoughCoins"));
        // Without payment the store reports the purchase as unpaid and the coins stay at 0.
        Assert.Equal("The purchase of coins1000 was not paid: there is no store here.", Buy(host, "coins1000"));
        Assert.Equal("0", Text("CoinsText"));
        host.Tap("_UnlockMore");
        host.Wait(0.3f);
        Assert.Equal("Nothing to restore", Buy(host, "RestorePurchase"));
        host.Tap("Back");
        Assert.True(host.Until(() => Shown("StartScreen"), 1));
    }

    [Fact]
    public void ProductPaidByTheStoreAddsItsCoins()
    {
        Host host = Shop();
        host.Tap("_GetCoins");
        host.Wait(0.3f);
        // Payment is turned off again in finally, so a failed assertion does not leave later tests
        // with paid purchases.
        StoreKitBinding.PayForTests(true);
        try
        {
            Assert.Equal("Purchased successfully", Buy(host, "coins1000"));
        }
        finally { StoreKitBinding.PayForTests(false); }
        Assert.Equal("1000", Text("CoinsText"));
        int saved;
        // The bought coins are also saved in encrypted prefs.
        Assert.True(EncryptedPlayerPrefs.Prefs.GetInt("Coins", out saved) && saved == 1000);
    }

    [Fact]
    public void EqualIdSumsLeaveOneSideToPickWhoServes()
    {
        Host host = Play.Boot();
        Play.Ready(host);
        MultiplayerCode.Instance.matchDone = true;
        // Both IDs sum to 23998 (1000 + 9999 + 1000 + 9999 + 1000), so neither side wins the pick
        // by its sum.
        string[] ids = { "1000_9999_1000_9999_1000", "9999_1000_1000_9999_1000" };
        int picked = 0;
        for (int i = 0; i < 2; i++)
        {
            MultiplayerCode.currentPlayerID.playerID = ids[i];
            // The flag starts opposite to hasSuperControl, so finding them equal afterwards means
            // the message handler made the pick.
            MultiplayerCode.canMainPlayerHitFirst = !MultiplayerCode.hasSuperControl; // no pick yet
            // The message carries the opponent's name and, after a newline, the other ID, so each
            // run sees the two IDs in swapped roles.
            MultiplayerCode.Instance.gameObject.SendMessage("GetOpponentName", "Peer\n" + ids[1 - i]);
            if (MultiplayerCode.canMainPlayerHitFirst == MultiplayerCode.hasSuperControl) picked++;
        }
        // Exactly one of the two sides picks who serves.
        Assert.Equal(1, picked);
    }

    [Fact]
    public void TwoCopiesPlayAnOnlineMatch()
    {
        // Port 0 lets the system pick a free port; the listener is stopped so the game and the
        // peer can use that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // Cleared so the wait below notices when the new match sets it.
        MultiplayerCode.opponentPlayerGameCenterIdentifier = null;
        Host host = Play.Boot(gameCenterPort: port);
        host.RealTime = true;
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["GAME_CENTER_PORT"] = port.ToString();
        // A separate prefs folder per port keeps the peer from sharing saved data with this side.
        start.Environment["GAME_PREFS"] = Path.Combine(Path.GetTempPath(), "tennis-peer-" + port);
        start.Environment["LC_ALL"] = "de_DE.UTF-8"; // the peer writes numbers with a decimal comma
        var printed = new List<string>();
        using (Process peer = Process.Start(start))
        try
        {
            peer.OutputDataReceived += (s, e) => { lock (printed) printed.Add(e.Data); };
            peer.BeginOutputReadLine();
            // Each call writes one command line to the peer's standard input.
            Action<string> type = peer.StandardInput.WriteLine;
            Assert.True(host.Until(() => Shown("RequestObject"), 15));
            // This side's ID sums higher, so it picks who serves; the seeded pick gives the serve to the peer.
            MultiplayerCode.currentPlayerID.playerID = "9999_9999_9999_9999_9999";
            UnityEngine.Random.InitState(2);
            host.Wait(1.5f);
            // Both copies tap the multiplayer button to join the same match.
            type("tap Muliplayer");
            host.Tap("Muliplayer");
            Assert.True(host.Until(() => MultiplayerCode.opponentPlayerGameCenterIdentifier != null && !Shown("WaitingForOtherPlayer"), 20));
            Assert.True(MultiplayerCode.isMultiplayer);
            host.Wait(1.5f);
            type("tap SinglePlayer");
            host.Tap("SinglePlayer");
            host.Wait(1);
            type("tap Country Italy");
            host.Tap("Country France");
            type("tap Next");
            host.Tap("Next");
            host.Wait(3);
            Assert.False(MultiplayerCode.hasSuperControl); // the peer, which serves, picks the ground
            type("tap Scroll_Next");
            type("wait 1");
            type("tap Next");
            Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 10));
            // The peer scrolled once before Next, so both sides play ground 1.
            Assert.Equal(1, PlayerGroundSelection.IndexOfPlayGround);
            host.Wait(2);
            ScoreBoard mine = GameController.Instance.scorePlayer2, theirs = GameController.Instance.scorePlayer1;
            Assert.Equal("France", mine.playerName.text);
            // The peer serves; its hit arrives with the ball where the peer struck it, so it barely moves.
            Assert.False(MultiplayerCode.canMainPlayerHitFirst);
            Transform ball = BallController.Instance.transform;
            Vector3 before = ball.position;
            type("drag 0.5 0.2 0.5 0.6");
            Assert.True(host.Until(() =>
            {
                if (GameController.Instance.lastPlayerWhoHitted == MultiplayerCode.opponentPlayerID) return true;
                // Keeps the ball's last position before the opponent's hit is seen, so the
                // distance below compares it with where the hit arrives.
                before = ball.position;
                return false;
            }, 10));
            Assert.InRange(Vector3.Distance(before, ball.position), 0, 1.5f);
            Assert.True(host.Until(() => mine.score + theirs.score > 0, 10));
            // The peer won the first point, so its score is 15.
            Assert.Equal(15, theirs.score);
            host.Wait(0.5f);
            // The peer's own output shows that it made the remote fault call.
            lock (printed) Assert.Contains("Called FaultRemoteCall ", printed);
            type("quit");
            // When the peer quits, this side shows the disconnect notice.
            Assert.True(host.Until(() => Shown("DisconnectedText") && Text("DisconnectedText") == "Opponent   player   disconnected", 10));
        }
        finally
        {
            // Kills the peer if it is still running and leaves the match, so later tests do not
            // start inside one.
            if (!peer.HasExited) peer.Kill();
            GameCenterMultiplayerBinding.disconnectFromMatch();
        }
    }
}
