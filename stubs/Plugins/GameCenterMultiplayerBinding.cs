// Stand-in for Prime31's Game Center multiplayer binding. There is no peer here: sending to the
// match and leaving it do nothing.
public static class GameCenterMultiplayerBinding
{
    public static void sendMessageToAllPeers(string gameObject, string method, string param, bool reliably) { }

    public static void disconnectFromMatch() { }
}
