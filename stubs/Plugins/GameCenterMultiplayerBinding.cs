// Stand-in for Prime31's Game Center multiplayer binding and its manager. Game Center (a game's
// server and sign-in service) can't be had here: two copies of the game on this machine are linked
// over loopback TCP on the port the host names; the first copy listens, the second connects.
// Without a port there is no peer and it does nothing.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using UnityEngine;

public static class GameCenterMultiplayerBinding
{
    static TcpClient link;
    static StreamWriter toPeer;
    static bool askedForMatch, peerAskedForMatch, matchMade;

    /// <summary>Host side: links with the other copy; what arrives reaches the game on its main loop.</summary>
    public static void linkOnLoopback(int port)
    {
        disconnectFromMatch();
        askedForMatch = peerAskedForMatch = matchMade = false;
        GameCenterMultiplayerManager.Create();
        new Thread(() =>
        {
            TcpClient client;
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
                client = listener.AcceptTcpClient();
                listener.Stop();
            }
            catch (SocketException)
            {
                client = new TcpClient();
                client.Connect(IPAddress.Loopback, port);
            }
            GameCenterMultiplayerManager.pending.Enqueue(() => LinkUp(client));
            var fromPeer = new StreamReader(client.GetStream());
            try
            {
                string line;
                while ((line = fromPeer.ReadLine()) != null)
                {
                    var message = JsonSerializer.Deserialize<Dictionary<string, string>>(line);
                    GameCenterMultiplayerManager.pending.Enqueue(() => Received(client, message));
                }
            }
            catch (IOException) { }
            GameCenterMultiplayerManager.pending.Enqueue(() => Dropped(client));
        }) { IsBackground = true }.Start();
    }

    static void LinkUp(TcpClient client)
    {
        link = client;
        toPeer = new StreamWriter(client.GetStream()) { AutoFlush = true };
        GameCenterMultiplayerManager.RequestReceived();
    }

    static void Received(TcpClient client, Dictionary<string, string> message)
    {
        if (client != link) return;
        if (message["kind"] == "match")
        {
            peerAskedForMatch = true;
            if (askedForMatch) MatchMade();
            return;
        }
        GameObject target = GameObject.Find(message["object"]);
        if (target) target.SendMessage(message["method"], message["param"], SendMessageOptions.DontRequireReceiver);
        else Debug.Log("Game Center: no " + message["object"] + " here for " + message["method"]);
    }

    static void Dropped(TcpClient client)
    {
        if (client != link) return;
        link = null;
        if (matchMade) GameCenterMultiplayerManager.PlayerDisconnected();
        else GameCenterMultiplayerManager.RequestCancelled();
    }

    static void MatchMade()
    {
        matchMade = true;
        GameCenterMultiplayerManager.MatchMade();
    }

    static void Send(Dictionary<string, string> message)
    {
        if (link != null) toPeer.WriteLine(JsonSerializer.Serialize(message));
    }

    /// <summary>Asks for the match with the linked peer; it is made once both have asked.</summary>
    public static void showMatchmaker()
    {
        if (link == null) return;
        askedForMatch = true;
        Send(new Dictionary<string, string> { { "kind", "match" } });
        if (peerAskedForMatch) MatchMade();
    }

    /// <summary>The peer delivers it as that object's SendMessage(method, param).</summary>
    public static void sendMessageToAllPeers(string gameObject, string method, string param, bool reliably)
    {
        Send(new Dictionary<string, string> { { "kind", "message" }, { "object", gameObject }, { "method", method }, { "param", param } });
    }

    public static void disconnectFromMatch()
    {
        if (link == null) return;
        link.Close();
        link = null;
    }
}

/// <summary>Raises Game Center's events on the main loop, once the game listens to them.</summary>
public class GameCenterMultiplayerManager : MonoBehaviour
{
    public static event Action matchRequestReceivedEvent, matchRequestCancelledEvent, matchMadeEvent, playerDisconnectedEvent;
    internal static readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();

    internal static void Create()
    {
        Action drop;
        while (pending.TryDequeue(out drop)) { }
        var go = new GameObject("GameCenterMultiplayerManager");
        go.AddComponent<GameCenterMultiplayerManager>();
        DontDestroyOnLoad(go);
    }

    void Update()
    {
        Action next;
        while (matchRequestReceivedEvent != null && pending.TryDequeue(out next)) next();
    }

    internal static void RequestReceived() { matchRequestReceivedEvent(); }
    internal static void RequestCancelled() { matchRequestCancelledEvent(); }
    internal static void MatchMade() { matchMadeEvent(); }
    internal static void PlayerDisconnected() { playerDisconnectedEvent(); }
}
