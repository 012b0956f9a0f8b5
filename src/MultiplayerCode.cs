/*
 * Sets up both player identities and runs the handshake between peers for online play. Start
 * resets match counters and flags, loads purchases, names the local player after the chosen
 * country and gives both players random IDs. Once a match is made, input is locked, and 10 s later
 * each peer sends its name and ID. When one arrives and matchDone is set, AllocateControls settles
 * who serves. Remote calls arrive by method name through sendMessageToAllPeers, and the static
 * fields keep their values across scene loads.
 */
using System;
using UnityEngine;

public class MultiplayerCode : MonoBehaviour
{

    private int RandomNumber()
    {
        // Range with int bounds excludes 9999, so each part is a four-digit number from 1000 to
        // 9998.
        return UnityEngine.Random.Range(1000, 9999);
    }

    private string GenerateRandomID()
    {
        // Gives five parts joined by underscores, for example 1234_5678_9012_3456_7890.
        return RandomNumber() + "_" + RandomNumber() + "_" + RandomNumber() + "_" + RandomNumber() + "_" + RandomNumber();
    }

    public TextAsset playerNameData;
    string[] playerNames;

    void LoadPlayerName()
    {
        // Expects one name per line. A trailing newline adds an empty last entry, and Windows line
        // endings leave a \r on each name.
        playerNames = playerNameData.text.Split(new char[] { '\n' });
    }

    string GetRandomPlayerName()
    {
        // The upper bound is excluded, so the index is always valid. Empty text still splits into
        // one empty name.
        return playerNames[UnityEngine.Random.Range(0, playerNames.Length)];
    }
    public static MultiplayerCode Instance;

    /// <summary>
    /// Start clears this and MatchMakerSuccess sets it.
    /// </summary>
    public static bool isMultiplayer = false;
    public static string opponentPlayerGameCenterIdentifier;
    public static PlayerID currentPlayerID;
    public static PlayerID opponentPlayerID;
    /// <summary>
    /// Whether this peer serves first. AllocateControls and the two Set_ methods always set it
    /// together with hasSuperControl.
    /// </summary>
    public static bool canMainPlayerHitFirst = true;
    public static bool hasSuperControl;
    /// <summary>
    /// The side length of the square texture created for a received photo.
    /// </summary>
    public static int SizeOfImage = 200;

    public Texture2D BotProfileImg;	
    public static string plrName;

    public static Texture2D OpponentProfilePhoto;
    public static Texture2D PlayerProfilePhoto;
    public static bool hasLoadedPhoto = false;

    void Start()
    {

        GameController.NumberOfMatchesPlayed = 0;
        GameController.win1 = 0;
        GameController.win2 = 0;
        LoadPlayerName();
        Constants.Instance.Init();
        Constants.Instance.LoadPurchases();

        isMultiplayer = false;
        matchDone = false;
        isOpponentReady = false;
        isSelfReady = false;

        // Destroys the opponent photo left over from a previous match.
        if (OpponentProfilePhoto)
        {
            DestroyObject(OpponentProfilePhoto);
        }
        if (PlayerProfilePhoto)
        {
            // Reapplies the player's own stored photo to the player's material.
            LevelUp.Instance.MainPlayerMaterial.mainTexture = PlayerProfilePhoto;
        }

        hasLoadedPhoto = false;
        // Each Start draws a new NPC movement speed between 3 and 15.
        NPCController.speedOfMovement = UnityEngine.Random.Range(3f, 15f);
        currentPlayerID = new PlayerID();
        // Depends on CountrySelection.name having been set; it is null if that screen's Start
        // never ran.
        plrName = CountrySelection.name;
        currentPlayerID.playerName = plrName;
        currentPlayerID.playerID = GenerateRandomID();
        print("Nameeeeeee " + plrName);
        opponentPlayerID = new PlayerID();
        AllocateNewNPCName();
        opponentPlayerID.playerID = GenerateRandomID();
        // Instance is assigned last, so nothing above may reach MultiplayerCode.Instance.
        Instance = this;
    }

    public void AllocateNewNPCName()
    {
        // Separates equal names, so both "France" makes the opponent "France 2". A second call
        // then sees different names and adds nothing.
        if (CountrySelection.name == OpponentSelection.name) {
            OpponentSelection.name+=" 2";
        }
        opponentPlayerID.playerName =OpponentSelection.name ;
        print(opponentPlayerID.playerName);
    }


    public void PlayerAuthenticated()
    {
        PlayerPrefs.SetString("PlayerName", currentPlayerID.playerName);
        PlayerPrefs.Save();
        print("My Data " + currentPlayerID.ToStringFormat());
        LoadScores();
    }
    public void LoadScores()
    {

    }

    public void ScoresLoaded()
    {
    }


    public void inviteRequestReceived()
    {
        Debug.Log("inviteRequestWasReceived. ");
    }

    public void ShowMatchMaker()
    {
        GameCenterMultiplayerBinding.showMatchmaker();
    }
    public void SendMyProfilePhoto()
    {
    }
    static public void GetOpponentProfilePhoto(byte[] imageData)
    {
        print("received : " + imageData.Length);
        // The texture starts as a SizeOfImage square. LoadImage then replaces both its size and
        // its pixels with the decoded PNG or JPG.
        OpponentProfilePhoto = new Texture2D(MultiplayerCode.SizeOfImage, MultiplayerCode.SizeOfImage);

        OpponentProfilePhoto.LoadImage(imageData);
        imageData = null;
        System.GC.Collect();
    }
    /// <summary>
    /// Runs on the peer that did not choose, called by name when the chooser takes the serve
    /// itself.
    /// </summary>
    public void Set_False_canMainPlayerHitFirst()
    {
        canMainPlayerHitFirst = false;
        hasSuperControl = false;
    }
    /// <summary>
    /// Runs on the peer that did not choose, called by name when the chooser gives the serve away.
    /// </summary>
    public void Set_True_canMainPlayerHitFirst()
    {
        canMainPlayerHitFirst = true;
        hasSuperControl = true;
    }

    /// <summary>
    /// Set by MatchMakerSuccess. Until it is set, a received name waits in OpponentAllocation
    /// instead of allocating.
    /// </summary>
    public bool matchDone = false;
    public Texture2D sendThisImage;
    /// <summary>
    /// Runs when a match is made. DataSend starts the name exchange 10 s later; until then the wait
    /// loader shows and InputX swallows all input.
    /// </summary>
    public void MatchMakerSuccess()
    {
        isOpponentReady = false;
            isSelfReady = false;
            matchDone = true;
           isMultiplayer = true;
           InputX.Enabled = false;
           WaitingForOtherPlayer.Instance.ShowWaitLoader();
            Invoke("DataSend", 10);
    }

    /// <summary>
    /// Only the peer with the larger ID character sum chooses who serves, at random, and sends the
    /// opposite choice to the other peer. With equal sums the ID that sorts later chooses.
    /// </summary>
    void AllocateControls()
    {
        // Needs opponentPlayerGameCenterIdentifier, which GetOpponentName sets. For example, "ab"
        // and "ba" both sum to 195, so the ordinal comparison decides and "ba" chooses.
        int mine = PlayerIdToInt(currentPlayerID.playerID), theirs = PlayerIdToInt(opponentPlayerGameCenterIdentifier);
        if (mine > theirs || (mine == theirs && string.CompareOrdinal(currentPlayerID.playerID, opponentPlayerGameCenterIdentifier) > 0))
        {
            // Range(0, 1000) gives 0 to 999, half of them even, so each outcome is equally likely.
            if (UnityEngine.Random.Range(0, 1000) % 2 == 0)
            {
                canMainPlayerHitFirst = true;
                hasSuperControl = true;
                // Sends the opposite setting, so exactly one peer serves first.
                GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name, "Set_False_canMainPlayerHitFirst",null, true);
            }
            else
            {
                hasSuperControl = false;
                canMainPlayerHitFirst = false;
                GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name, "Set_True_canMainPlayerHitFirst", null, true);
            }

        }
        // The loader is hidden on both peers, including the one that did not choose.
        WaitingForOtherPlayer.Instance.HideWaitLoader();
    }

    void DataSend(){
        SendMyName();
        // The photo send follows one second after the name.
        Invoke("SendMyProfilePhoto", 1);
    }
    void SendMyName() {
        // The payload is the name, a newline, then the ID. A name that contains a newline would
        // shift the ID out of place on the receiving side.
        GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name, "GetOpponentName", currentPlayerID.playerName+ "\n" + currentPlayerID.playerID, true);
    }
    void OpponentAllocation() {
        // Checks once a second until this peer's matchDone is set, then allocates.
        if (!this.matchDone)
        {
            Invoke("OpponentAllocation", 1);
        }
        else
        {
            AllocateControls();
        }
    }
    void GetOpponentName(string data) {
        // temp[0] is the name and temp[1] the ID; data without a newline throws on temp[1].
        string[] temp = data.Split(new char[] { '\n' });
        opponentPlayerID.playerName = temp[0];
        opponentPlayerGameCenterIdentifier = opponentPlayerID.playerID = temp[1];
        print("New Update :: " + opponentPlayerID.playerName + "," + opponentPlayerGameCenterIdentifier);
        // The opponent's name can arrive before this peer's own MatchMakerSuccess, so allocation
        // waits for it.
        if (!matchDone)
        {
            Invoke("OpponentAllocation", 1.0f);
        }
        else
        {
            AllocateControls();
        }

    }

    public bool isOpponentReady;
    public bool isSelfReady;
    /// <summary>
    /// Marks this side ready and tells the other peer, whose ExecuteImReadyInRemote records it as
    /// isOpponentReady.
    /// </summary>
    public void SendImReady()
    {
        isSelfReady = true;
        GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name, "ExecuteImReadyInRemote",null, true);
    }

    void ExecuteImReadyInRemote()
    {
        isOpponentReady = true;
        // The side with super control that is already waiting gets control back.
        if (hasSuperControl && isSelfReady)
            LevelUp.Instance.EnableControlIfHasSuperControl();
    }
    int PlayerIdToInt(string ID)
    {
        // Sums UTF-16 code units; a null ID throws.
        char[] chars = ID.ToCharArray();
        int sum = 0;
        for (int i = 0; i < chars.Length; i++)
        {
            sum += chars[i];
        }
        return sum;
    }
    void BothAreReadyStartGame()
    {
        LoadingScreen.LoadLevel("MainGameScene");
    }
}
