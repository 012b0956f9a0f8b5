/*
 * Registers a builder for each scene name with Engine. When a scene loads, its builder creates the
 * GameObjects through small helpers and fills each component's fields with the objects it uses.
 * Positions given to Obj are local to the parent, so children sit and move with their screen. The
 * main menu lays its five screens side by side at x 0, 20, 40, 60 and 80 and lists them with the
 * same x in _AllScreenManager. Art is a 1 by 1 texture named after the art, and that name is what
 * Host.Show prints in brackets.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds each scene the game loads by name, as the game's scene files did: the objects, the
/// game's components on them and the fields those read. Art and sound are blank placeholders with
/// names. Screens are laid out in x-y planes 10 units in front of the camera that shows them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Ten entries. Their order is shared by the two flag grids, the lock icons and the game's flag
    /// textures, so index i means the same entry in each.
    /// </summary>
    public static readonly string[] Countries = { "Australia", "France", "New-Zeeland", "New-Zeeland", "United Kingdom", "Belgium", "Singapore", "United States", "Philippines", "Italy" };

    public static void Register()
    {
        Engine.RegisterScene("LoadingScreen", LoadingScreenScene);
        Engine.RegisterScene("MainMenuScreen", MainMenuScreen);
        Engine.RegisterScene("MainGameScene", MainGameScene);
        Engine.RegisterScene("PlayerWonScreen", PlayerWonScreen);
        // This scene is a single object carrying the PlayAgain script.
        Engine.RegisterScene("PlayAgain", () => Obj("PlayAgain").AddComponent<PlayAgain>());
        Engine.RegisterScene("Sandbox", Sandbox);
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent, or to the
    /// world when it is null.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns its argument so a call can wrap Obj inline.
    /// </summary>
    static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

    static GameObject Scaled(GameObject go, float x, float y, float z) { go.transform.localScale = new Vector3(x, y, z); return go; }

    /// <summary>
    /// A 1 by 1 texture that only carries a name for the scene dump.
    /// </summary>
    static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

    /// <summary>
    /// Names run from prefix0 to prefix(count-1); for example, Ground0 to Ground5 for six.
    /// </summary>
    static Texture2D[] Texs(string prefix, int count)
    {
        var all = new Texture2D[count];
        for (int i = 0; i < count; i++) all[i] = Tex(prefix + i);
        return all;
    }

    /// <summary>
    /// The material and its texture both take the art name. sharedMaterial is set so callers can
    /// hand that same material on to scripts.
    /// </summary>
    static T Visible<T>(GameObject go, string art) where T : Renderer
    {
        var r = go.AddComponent<T>();
        r.sharedMaterial = new Material(art) { mainTexture = Tex(art) };
        return r;
    }

    /// <summary>
    /// The size is in local units, so the object's scale multiplies it.
    /// </summary>
    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A button named after its Action_ method: a collider, a renderer and the click animation.</summary>
    static GameObject Button(string name, Transform parent, float x, float y, float z = 10)
    {
        var go = Obj(name, parent, x, y, z);
        // A 1.6 by 0.8 by 0.2 box around the button. The default z of 10 puts it in the screen's
        // plane in front of the camera.
        Box(go, 1.6f, 0.8f, 0.2f);
        Visible<MeshRenderer>(go, "Btn_" + name);
        go.AddComponent<ButtonClickAnimation>();
        return go;
    }

    static TextMesh Text(string name, Transform parent, float x, float y, string text, float z = 10)
    {
        var t = Obj(name, parent, x, y, z).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    static GUITexture Gui(string name, Transform parent, float x, float y, float w, float h, string art)
    {
        var go = Obj(name, parent);
        // The position is set after parenting, in world units. For a GUITexture, x and y are
        // screen fractions, so 0.1, 0.7 sits a tenth from the left and seven tenths up; w and h
        // are fractions of the screen size.
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(w, h, 1);
        var g = go.AddComponent<GUITexture>();
        g.texture = Tex(art);
        return g;
    }

    static Camera MainCamera(float x, float y, float z)
    {
        // The tag lets Camera.main find this camera, and Host.ScreenPoint tries Camera.main first.
        var cam = Obj("Main Camera", null, x, y, z).AddComponent<Camera>();
        cam.tag = "MainCamera";
        return cam;
    }

    static void LoadingScreenScene()
    {
        MainCamera(0, 0, 0);
        Text("LoadingText", null, 0, 1, "Loading...");
        // An x scale of 0 starts the bar with no width. LoadingScreen is handed this transform as
        // loadingBar.
        var bar = Scaled(Obj("LoadingBar", null, 0, -1, 10), 0, 1, 1);
        Visible<MeshRenderer>(bar, "LoadingBar");
        Obj("LoadingScreen").AddComponent<LoadingScreen>().loadingBar = bar.transform;
    }

    static void MainMenuScreen()
    {
        // The camera at the origin faces the start screen; the other screens sit 20 units apart
        // along x.
        Camera camera = MainCamera(0, 0, 0);
        Obj("ClickSoundHolder").AddComponent<ClickSoundHolder>().btnClickSound = new AudioClip("ButtonClick");
        var multiplayer = Obj("MultiplayerCode").AddComponent<MultiplayerCode>();
        // Six names, one per line.
        multiplayer.playerNameData = new TextAsset("Alex\nSam\nRiya\nMarco\nYuki\nLena");
        multiplayer.BotProfileImg = Tex("BotProfileImg");
        Obj("StoreKitEventListener").AddComponent<StoreKitEventListener>();
        Obj("GameCenterMultiplayerEventListener").AddComponent<GameCenterMultiplayerEventListener>();
        Obj("GoogleMobileAdsDemoScript").AddComponent<GoogleMobileAdsDemoScript>();
        Obj("ShowAndroidAd").AddComponent<ShowAndroidAd>();
        Obj("ScreenShotInEditor").AddComponent<ScreenShotInEditor>().tag = "EditorOnly";

        var start = Obj("StartScreen").AddComponent<StartScreen>();
        Transform s = start.transform;
        Button("Play", s, 0, 2);
        Button("Shop", s, 0, 1);
        Button("More", s, 0, 0);
        // Both sound buttons sit at the same spot, and StartScreen holds a reference to each.
        start.SoundOn = Button("Sound_On", s, -5, -3);
        start.SoundOff = Button("Sound_Off", s, -5, -3);
        Button("GameCenterBtn", s, 5, -3).AddComponent<HideButtonOnOtherPlatforms>();
        var disconnected = Obj("OpponentPlayerDisconnected", s).AddComponent<OpponentPlayerDisconnected>();
        disconnected.text = Text("DisconnectedText", disconnected.transform, 0, -2, "");
        // Find only succeeds because Play was built a few lines above. Run before Button("Play"),
        // it would return null and leave PlayBtn empty.
        disconnected.PlayBtn = GameObject.Find("Play");
        var trapDoor = Obj("DebugTrapDoorInit", s, 6, 4, 10);
        Box(trapDoor, 1, 1, 0.2f);
        trapDoor.AddComponent<DebugTrapDoorInit>();
        // The trap door gets a 1 by 1 collider and a DebugTrapDoor that starts disabled.
        trapDoor.AddComponent<DebugTrapDoor>().enabled = false;

        var gameMode = Obj("GameMode", null, 20, 0, 0).AddComponent<GameMode>();
        Transform g = gameMode.transform;
        Button("Back", g, -5, 4);
        Button("SinglePlayer", g, 0, 1);
        Button("Muliplayer", g, 0, -1);
        gameMode.RequestObject = Obj("RequestObject", g, 0, -2.5f, 10);
        Text("RequestText", gameMode.RequestObject.transform, 0, 0, "Match request received", 0);
        // MP_Lock sits at z 9, one unit nearer the camera than the buttons and one unit right of
        // the Muliplayer button.
        gameMode.MP_Lock = Obj("MP_Lock", g, 1, -1, 9);
        Visible<MeshRenderer>(gameMode.MP_Lock, "Lock");

        var levelUp = Obj("LevelUp", null, 40, 0, 0).AddComponent<LevelUp>();
        Transform l = levelUp.transform;
        Button("Back", l, -5, 4);
        Button("Next", l, 5, -4);
        levelUp.MainPlayerMaterial = new Material("MainPlayer");
        levelUp.OpponentPlayerMaterial = new Material("OpponentPlayer");
        levelUp.mainPlayerText = Text("MainPlayerText", l, -3, 3.5f, "You");
        levelUp.oppPlayerText = Text("OppPlayerText", l, 3, 3.5f, "Opponent");
        var country = Obj("CountrySelection", l).AddComponent<CountrySelection>();
        // A copy, so CountrySelection can change its names without changing Countries, which the
        // other grids still read.
        country.names = (string[])Countries.Clone();
        country.countryArray = Grid("Country ", country.transform, 0.05f);
        // The border starts at 0.1, 0.7, which is the first flag's place in the left grid (0.05 +
        // 0.05).
        country.border = Gui("CountryBorder", country.transform, 0.1f, 0.7f, 0.09f, 0.12f, "Border");
        country.selectedName = Obj("CountryName", country.transform).AddComponent<GUIText>();
        country.selectedName.text = Countries[0];
        var opponent = Obj("OpponentSelection", l).AddComponent<OpponentSelection>();
        opponent.countryArray = Grid("Opponent ", opponent.transform, 0.55f);
        opponent.locked = new GUITexture[Countries.Length];
        // Uses the opponent grid's positions, so Grid must run first. Each lock is a smaller 0.03
        // by 0.04 icon placed over its flag.
        for (int i = 0; i < Countries.Length; i++)
        {
            Vector3 p = opponent.countryArray[i].transform.position;
            opponent.locked[i] = Gui("Lock " + Countries[i], opponent.transform, p.x, p.y, 0.03f, 0.04f, "Lock");
        }
        // Starts on the first flag of the right grid: 0.55 + 0.05 = 0.6.
        opponent.border = Gui("OpponentBorder", opponent.transform, 0.6f, 0.7f, 0.09f, 0.12f, "Border");
        opponent.selectedName = Obj("OpponentName", opponent.transform).AddComponent<GUIText>();
        opponent.selectedName.text = Countries[0];
        opponent.selectYourCountry = Obj("SelectYourCountry", opponent.transform);
        // LoadingTemp starts inactive.
        opponent.loadingTemp = Inactive(Obj("LoadingTemp", opponent.transform));
        opponent.loadingTemp.AddComponent<LoadingTemp>();
        country.opponent = opponent.gameObject;

        var ground = Obj("GroundSelection", null, 60, 0, 0).AddComponent<PlayerGroundSelection>();
        Transform gr = ground.transform;
        ground.ScrollPrevious = Button("Scroll_Prev", gr, -5, 0);
        ground.ScrollNext = Button("Scroll_Next", gr, 5, 0);
        Button("Back", gr, -5, 4);
        Button("Next", gr, 5, -4);
        // The preview is scaled 6 by 4, so its 1 by 1 box collider covers 6 by 4 units.
        var preview = Scaled(Obj("GroundColl", gr, 0, 0, 10), 6, 4, 1);
        Box(preview, 1, 1, 0.2f);
        // The script is given the very material the preview renders with, and six ground textures
        // follow.
        ground.PlayGroundMaterial = Visible<MeshRenderer>(preview, "GroundPreview").sharedMaterial;
        ground.Lock_Ground = Obj("Lock_Ground", gr, 0, 0, 9);
        Visible<MeshRenderer>(ground.Lock_Ground, "Lock");
        ground.AllPlayerGrounds = Texs("Ground", 6);

        ShopScreen shop = ShopScreenObjects();

        // Both overlays hang from the camera at z 5, between the camera and the screens at z 10,
        // and they move with the camera.
        var waiting = Obj("WaitingForOtherPlayer", camera.transform, 0, 0, 5);
        Text("WaitingText", waiting.transform, 0, 0, "Waiting for other player...", 0);
        waiting.AddComponent<WaitingForOtherPlayer>();
        var disconnect = Obj("AreYouSureToDisconnect", camera.transform, 0, 0, 5);
        Text("DisconnectQuestion", disconnect.transform, 0, 1, "Are you sure to disconnect?", 0);
        Button("Yes", disconnect.transform, -1, -1, 0);
        Button("No", disconnect.transform, 1, -1, 0);
        disconnect.AddComponent<AreYouSureToDisconnect>();

        var manager = Obj("_AllScreenManager").AddComponent<_AllScreenManager>();
        // Each entry's Location x equals the x its screen root was built at: 0, 20, 40, 60 and 80.
        manager.screenData = new[]
        {
            Screen(start, 0, _AllScreenManager.ScreenType.StartScreen),
            Screen(gameMode, 20, _AllScreenManager.ScreenType.GameMode),
            Screen(levelUp, 40, _AllScreenManager.ScreenType.LevelUp),
            Screen(ground, 60, _AllScreenManager.ScreenType.GroundSelection),
            Screen(shop, 80, _AllScreenManager.ScreenType.ShopScreen),
        };
    }

    static ScreenData Screen(MonoBehaviour script, float x, _AllScreenManager.ScreenType type)
    {
        return new ScreenData { script = script, Location = new Vector3(x, 0, 0), screenType = type };
    }

    /// <summary>A GUI texture per country, two rows of five from the left edge given.</summary>
    static GUITexture[] Grid(string prefix, Transform parent, float left)
    {
        // One GUITexture per entry of Countries, named prefix plus the entry.
        var all = new GUITexture[Countries.Length];
        // The column is i % 5 and the row is i / 5. For i = 7 with left 0.05, that gives column 2,
        // row 1, so the flag sits at x 0.05 + 0.05 + 0.17 = 0.27, y 0.5. Flags are 0.08 wide on a
        // 0.085 pitch.
        for (int i = 0; i < all.Length; i++)
            all[i] = Gui(prefix + Countries[i], parent, left + 0.05f + 0.085f * (i % 5), 0.7f - 0.2f * (i / 5), 0.08f, 0.1f, "Flag_" + Countries[i]);
        return all;
    }

    static ShopScreen ShopScreenObjects()
    {
        var shop = Obj("ShopScreen", null, 80, 0, 0).AddComponent<ShopScreen>();
        Transform s = shop.transform;
        Button("Back", s, -5, 4);
        string[] tabs = { "_PowerUps", "_GetCoins", "_UnlockMore" };
        for (int i = 0; i < 3; i++)
        {
            // Tabs sit at x -3, 0 and 3. They are written into ShopScreen's BtnsGroup and Groups
            // by index, so those arrays must already have three slots each.
            shop.BtnsGroup[i] = Button(tabs[i], s, -3 + 3 * i, 3).transform;
            shop.Groups[i] = Obj("Group" + i, s);
        }
        // The marker is a child of the first tab, so it starts on _PowerUps.
        shop.Marker = Obj("Marker", shop.BtnsGroup[0]).transform;
        Visible<MeshRenderer>(shop.Marker.gameObject, "Marker");
        // Four packs, pack1 to pack4, all at the group's origin, written into packs by index.
        for (int i = 0; i < 4; i++) shop.packs[i] = Button("pack" + (i + 1), shop.Groups[0].transform, 0, 0);
        shop.Previous = Button("Scroll_prev", shop.Groups[0].transform, -4, 0);
        shop.Next = Button("Scroll_next", shop.Groups[0].transform, 4, 0);
        shop.pack1PurchasedText = Text("Pack1Text", shop.packs[0].transform, 0, -1, "Pack 1", 0);
        Button("coins1000", shop.Groups[1].transform, -3, 0);
        Button("coins4000", shop.Groups[1].transform, 0, 0);
        Button("coins8000", shop.Groups[1].transform, 3, 0);
        // Products sit at x -4.5, -1.5 and 1.5, with RestorePurchase at 4.5, each 3 units apart.
        shop.multiplayerObject = Product("Multiplayer", shop.Groups[2].transform, -4.5f, "Multiplayer");
        shop.PredictionMarkerObject = Product("PredictionMarker", shop.Groups[2].transform, -1.5f, "Prediction marker");
        shop.removeIdObject = Product("RemoveID", shop.Groups[2].transform, 1.5f, "Remove I-Ad");
        Button("RestorePurchase", shop.Groups[2].transform, 4.5f, 0);
        shop.CoinsText = Text("CoinsText", s, 4, 4, "0");

        // Pop-ups start inactive at z 8, two units nearer the camera than the shop's buttons at z
        // 10.
        shop.notEnoughCoinsObject = Inactive(Obj("NotEnoughCoins", s, 0, 0, 8));
        shop.notEnoughCoinsText = Text("NotEnoughCoinsText", shop.notEnoughCoinsObject.transform, 0, 1, "", 0);
        Button("NotEnoughCoins_Okay", shop.notEnoughCoinsObject.transform, -1, -1, 0);
        Button("NotEnoughCoins_GetCoins", shop.notEnoughCoinsObject.transform, 1, -1, 0);
        shop.AreYouSureBuy = Inactive(Obj("AreYouSureBuy", s, 0, 0, 8));
        Text("AreYouSureText", shop.AreYouSureBuy.transform, 0, 1, "Are you sure to buy?", 0);
        Button("AreYouSureToBuy_YES", shop.AreYouSureBuy.transform, -1, -1, 0);
        Button("AreYouSureToBuy_NO", shop.AreYouSureBuy.transform, 1, -1, 0);
        shop.PurchasedSuccessfully = Inactive(Obj("PurchasedSuccessfully", s, 0, 0, 8));
        Text("PurchasedText", shop.PurchasedSuccessfully.transform, 0, 0, "Purchased successfully", 0);
        shop.PurchasedSuccessfully.AddComponent<PurchasedSuccessfully>();

        var processing = Obj("ShopProcessing", s, 0, 0, 8);
        // A 14 by 10 box, wider than the tab and product rows, placed at z 8 in front of them.
        Box(processing, 14, 10, 0.2f);
        var shopProcessing = processing.AddComponent<ShopProcessing>();
        shopProcessing.processingText = Text("ProcessingText", processing.transform, 0, 1, "", 0);
        shopProcessing.tapToContinue = Obj("TapToContinue", processing.transform, 0, -2, 0);
        Text("TapToContinueText", shopProcessing.tapToContinue.transform, 0, 0, "Tap to continue", 0);
        Visible<MeshRenderer>(shopProcessing.tapToContinue, "TapToContinue");
        // Fades between an alpha of 0.2 and 1 on white.
        var alpha = shopProcessing.tapToContinue.AddComponent<AlphaAnimation>();
        alpha.mainColor = Color.white;
        alpha.minAlpha = 0.2f;
        alpha.maxAlpha = 1;
        return shop;
    }

    static ProductObjects Product(string name, Transform parent, float x, string text)
    {
        var button = Button(name, parent, x, 0);
        // The product's collider is the button's own BoxCollider, and its label sits one unit
        // below it.
        return new ProductObjects { collider = button.GetComponent<Collider>(), textMesh = Text(name + "Text", button.transform, 0, -1, text, 0) };
    }

    /// <summary>
    /// The court runs along z: the player's baseline at StartZ -9, the computer's at EndZ 9, the
    /// net at 0. Each half is a zone trigger; the net is a trigger one unit high.
    /// </summary>
    static void MainGameScene()
    {
        // The camera sits 6 up and 16 behind the middle of the court, behind the player's baseline
        // at -9.
        var camera = MainCamera(0, 6, -16);
        camera.gameObject.AddComponent<CameraSystem>();
        // The ground is 12 wide and 24 long, spanning z -12 to 12, beyond both baselines.
        var groundMaterial = Visible<MeshRenderer>(Scaled(Obj("Ground"), 12, 0.01f, 24), "Ground").sharedMaterial;
        var handler = Obj("GroundTextureHandler").AddComponent<GroundTextureHandler>();
        handler.groundMaterial = groundMaterial;
        handler.groundTextures = Texs("Ground", 6);
        // 7 wide, 3 high and 18.2 long at y 0.5, so it spans z -9.1 to 9.1, just past the
        // baselines at ±9.
        Box(Obj("GroundBoundingBox", null, 0, 0.5f, 0), 7, 3, 18.2f);
        // The net is 30 wide, well past the ground's 12. It is 1 high (y 0 to 1) and 0.6 deep (z
        // -0.3 to 0.3).
        Box(Obj("Net", null, 0, 0.5f, 0), 30, 1, 0.6f, true).gameObject.AddComponent<NetFault>();

        // The ball starts at (0.5, 0.5, -8), the same x and z as Player.
        var ball = Obj("Ball", null, 0.5f, 0.5f, -8);
        Box(ball, 0.2f, 0.2f, 0.2f);
        Visible<MeshRenderer>(ball, "Ball");
        var controller = ball.AddComponent<BallController>();
        controller.hitParameters = new HitParameters { StartZ = -9, EndZ = 9, width = 4, Center = Vector3.zero };
        // fallingCurve runs from 1 at t 0 to -1 at t 1; bounceCurve runs from 0 to 1.
        controller.fallingCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, -1));
        controller.bounceCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        controller.tennisServe = new AudioClip("TennisServe");
        // The shadow has the ball's x and z and sits 0.1 above the ground.
        var shadow = Obj("BallShadow", null, 0.5f, 0.1f, -8);
        Visible<MeshRenderer>(shadow, "BallShadow");
        ball.AddComponent<FakeBallShadow>().shadow = shadow.transform;
        // The marker starts at y -1, below the ground plane.
        var marker = Obj("BounceMarker", null, 0, -1, 0);
        Visible<MeshRenderer>(marker, "BounceMarker");
        marker.AddComponent<AnimatedScale>().Speed = 1;
        controller.BounceMarker = marker.transform;
        controller.ballTheme = new BallTheme { NormalBallObject = ThemeBall("NormalBall", ball.transform), BallObjects = new GameObject[7] };
        // Seven power looks, all inactive, are children of the ball beside the active NormalBall.
        for (int i = 0; i < 7; i++) controller.ballTheme.BallObjects[i] = Inactive(ThemeBall("PowerBall" + i, ball.transform));
        var pause = Inactive(Obj("MultiplayerPause", ball.transform));
        controller.MultiplayerPause = pause;

        var netTurn = Obj("NetAndTurnController").AddComponent<NetAndTurnController>();
        // Opponent is built first, at z 8. Each Player call returns the zone trigger, which gets
        // the collider script for its side and the shared NetAndTurnController.
        Player("Opponent", 8, netTurn).AddComponent<OpponentPlayerCollider>().netTurnController = netTurn;
        Player("Player", -8, netTurn).AddComponent<MainPlayerCollider>().netTurnController = netTurn;

        var game = Obj("GameController").AddComponent<GameController>();
        game.countries = new Texture2D[Countries.Length];
        for (int i = 0; i < Countries.Length; i++) game.countries[i] = Tex("Flag_" + Countries[i]);
        // Flags sit top-left and top-right at y 0.9, with the wins icons just inside them.
        game.playerFlag = Gui("PlayerFlag", null, 0.1f, 0.9f, 0.08f, 0.1f, "Flag");
        game.OppFlag = Gui("OppFlag", null, 0.9f, 0.9f, 0.08f, 0.1f, "Flag");
        game.youWins = Gui("YouWins", null, 0.2f, 0.9f, 0.05f, 0.05f, "Wins");
        game.oppWins = Gui("OppWins", null, 0.8f, 0.9f, 0.05f, 0.05f, "Wins");
        game.wins = Texs("Wins", 4);
        game.scorePlayer1 = ScoreBoard("ScorePlayer1", 4);
        // ScorePlayer1 is at x 4 and ScorePlayer2 at x -4.
        game.scorePlayer2 = ScoreBoard("ScorePlayer2", -4);

        // The GUI camera sits 1000 units along x, far from the court. The power buttons, Pause and
        // the pause screen are placed relative to it.
        var guiCamera = Obj("GUICamera", null, 1000, 0, 0).AddComponent<Camera>();
        var powers = Obj("PowerShotController").AddComponent<PowerShotController>();
        powers.assignedCamera = guiCamera;
        powers.ThePowersButtonCollection = Obj("PowerButtons", guiCamera.transform, 6, -4, 5);
        powers.Icon_Power = Obj("Icon_Power", powers.ThePowersButtonCollection.transform);
        powers.Icon_Swing = Obj("Icon_Swing", powers.ThePowersButtonCollection.transform);
        powers.FastSwingText = new[] { Text("FastText", powers.Icon_Power.transform, 0, 0, "", 0), Text("SwingText", powers.Icon_Swing.transform, 0, -1, "", 0) };
        // MultiplayerPause, inactive under the ball, gets its script only after the GUI camera
        // exists.
        controller.MultiplayerPause.AddComponent<MultiplayerPause>().guiCamera = guiCamera;

        var pauseButton = Obj("Pause", guiCamera.transform, -6, 4, 5);
        Visible<MeshRenderer>(pauseButton, "PauseButton");
        // The pause screen starts inactive, and its SoundOn and SoundOff buttons share one place.
        var pauseScreen = Inactive(Obj("PauseScreen", guiCamera.transform, 0, 0, 5)).AddComponent<PauseScreenHandle>();
        Transform p = pauseScreen.transform;
        Button("Back", p, 0, 1, 0);
        Button("Home", p, 0, -1, 0);
        pauseScreen.SoundOn = Button("SoundOn", p, 3, -3, 0);
        pauseScreen.SoundOff = Button("SoundOff", p, 3, -3, 0);
        pauseScreen.guiCamera = guiCamera;
        pauseScreen.pauseButton = pauseButton;
        // The button, screen and checker point at one another: PauseInit and PauseChecker get
        // pauseScreen, and pauseScreen gets pauseButton and pauseChecker.
        pauseButton.AddComponent<PauseInit>().pauseScreen = pauseScreen;
        pauseScreen.pauseChecker = Obj("PauseChecker").AddComponent<PauseChecker>();
        pauseScreen.pauseChecker.pauseScreen = pauseScreen;
        // A separate curve, from 1 down to 0.
        Obj("FallingCurve").AddComponent<FallingCurve>().Curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
    }

    /// <summary>A ball look with its trail, and a glow that faces the camera on a holder.</summary>
    static GameObject ThemeBall(string name, Transform ball)
    {
        // Builds a chain of look, then holder, then glow. The trail goes on the look; the renderer
        // and LookAtCameraAlways go on the glow, whose material takes the look's name.
        var look = Obj(name, ball);
        look.AddComponent<TrailRenderer>();
        var glow = Obj(name + "Glow", Obj(name + "GlowHolder", look.transform).transform);
        Visible<MeshRenderer>(glow, name);
        glow.AddComponent<LookAtCameraAlways>();
        return look;
    }

    /// <summary>A player with its racket, and the zone trigger over its half of the court.</summary>
    static GameObject Player(string name, float z, NetAndTurnController netTurn)
    {
        // x is 0.5 on the player's side and 0 on the opponent's.
        var player = Obj(name, null, z < 0 ? 0.5f : 0, 0.5f, z);
        Visible<MeshRenderer>(player, name);
        var controller = player.AddComponent<PlayerController>();
        controller.npcProperties = new NPCProperties();
        var racket = Obj(name + "Racket", player.transform, 0.5f, 0.5f, 0);
        Visible<MeshRenderer>(racket, "Racket");
        // A blank clip registered under the name RacketHitAnimation.
        racket.AddComponent<Animation>().AddClip(new AnimationClip(), "RacketHitAnimation");
        controller.racket = racket.AddComponent<RacketController>();
        // Only the side with positive z, the opponent, gets NPCController. Its hit bounds are a 3
        // by 4 by 1.5 MeshRenderer that stays disabled and serves as a reference.
        if (z > 0)
        {
            var npc = player.AddComponent<NPCController>();
            npc.plrController = controller;
            var bounds = Scaled(Obj("HitBounds", player.transform), 3, 4, 1.5f);
            npc.canHitBoundsReference = bounds.AddComponent<MeshRenderer>();
            npc.canHitBoundsReference.enabled = false;
        }
        if (z < 0) netTurn.mainPlayerController = controller; else netTurn.opponentPlayerController = controller;
        // The zone centre is at z ±6 with a depth of 11.4, so the opponent's zone covers z 0.3 to
        // 11.7 and the player's -11.7 to -0.3. That leaves the net's 0.6 between them. Each zone
        // is 30 wide and 8 high, from y -2 to 6.
        return Box(Obj(name + "Zone", null, 0, 2, z < 0 ? -6 : 6), 30, 8, 11.4f, true).gameObject;
    }

    static ScoreBoard ScoreBoard(string name, float x)
    {
        // The board sits at y 5, with the name, score and wins text stepping down by half a unit.
        var board = Obj(name, null, x, 5, 0);
        return new ScoreBoard
        {
            playerName = Text(name + "Name", board.transform, 0, 0, "", 0),
            playerScore = Text(name + "Score", board.transform, 0, -0.5f, "0", 0),
            playerTotalWins = Text(name + "Wins", board.transform, 0, -1, "0", 0),
        };
    }

    static void PlayerWonScreen()
    {
        MainCamera(0, 0, 0);
        var won = Obj("PlayerWonThenShow").AddComponent<PlayerWonThenShow>();
        won.playerNameText = Text("WinnerName", won.transform, 0, 2, "");
        won.photoRenderer = Visible<MeshRenderer>(Obj("WinnerPhoto", won.transform, 0, 0, 10), "WinnerPhoto");
        won.cheer = new AudioClip("Cheer");
        Button("Home", null, -3, -3);
        Button("Playagain", null, 0, -3);
        var next = Inactive(Obj("Next"));
        // Next is a GUITexture, so position 0.8, 0.2 is a screen fraction and the 0.12 by 0.1
        // scale is its size.
        next.transform.position = new Vector3(0.8f, 0.2f, 0);
        next.transform.localScale = new Vector3(0.12f, 0.1f, 1);
        var nextScript = next.AddComponent<Next>();
        nextScript.next = next.AddComponent<GUITexture>();
        // Index 0 is the normal look and 1 the pressed one; the texture starts on 0.
        nextScript.next_tex = new[] { Tex("Next"), Tex("Next_Pressed") };
        nextScript.next.texture = nextScript.next_tex[0];
        nextScript.click = new AudioClip("Click");
        next.AddComponent<AudioSource>();
        // Next starts inactive, and PlayerWonThenShow is handed it.
        won.next = next;
        Button("Share", null, 3, -3).AddComponent<DisableShareButton>();
    }

    static void Sandbox()
    {
        MainCamera(0, 0, -10);
        var draw = Obj("DrawTest");
        draw.AddComponent<LineRenderer>();
        draw.AddComponent<DrawTest>();
        // The four corners of a unit square in the x-y plane.
        Obj("CreateSimpleMesh").AddComponent<CreateSimpleMesh>().vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0), new Vector3(1, 0, 0) };
        // TestElevation and CurveJump are the objects Host.Show reports positions for in this
        // scene.
        var elevation = Obj("TestElevation", null, 0, 1, -5).AddComponent<TestElevation>();
        elevation.Height = Obj("Height", null, 0, 3, 0.1f).transform;
        elevation.Target = Obj("Target", null, 0, 0.5f, 5).transform;
        Obj("FrameIndependentInput").AddComponent<FrameIndependentInput>();
        Obj("FreezeTime").AddComponent<FreezeTime>();
        var jump = Obj("CurveJump").AddComponent<CurveJump>();
        // Rises from 0 to 1 at half time and falls back to 0.
        jump.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        jump.speed = 1;
        Obj("TargetPointGizmos").AddComponent<TargetPointGizmos>();
    }
}
