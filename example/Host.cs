/*
 * Drives the game without a device. Boot prepares prefs, platform and screen, then loads a scene.
 * Each typed line given to Run becomes pointer, key or GUI input followed by one or more Frame
 * calls. Every input helper sets the input state before advancing frames, so the game sees a press
 * and its release on separate frames. Frame is the only place that advances Engine time, always by
 * FrameTime, and Show reads the engine's objects back out as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part: boots the engine on a scene, runs frames of 1/60 s and turns the typed
/// commands of a player into input. In real time each frame waits its 1/60 s.
/// </summary>
public class Host
{
    /// <summary>
    /// One frame of game time. Wait turns seconds into a count of these frames.
    /// </summary>
    public const float FrameTime = 1f / 60;
    public bool RealTime;
    /// <summary>
    /// Set by "pause" and cleared by "resume". While it is set, Frame still sleeps in real time but
    /// runs no engine frame.
    /// </summary>
    bool backgrounded;

    /// <summary>With a port, the Game Center stand-in links with the other copy of the game on it.</summary>
    public static Host Boot(string scene, string prefsFolder, RuntimePlatform platform, bool realTime, int gameCenterPort = 0)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFolder);
        Application.persistentDataPath = prefsFolder;
        Application.platform = platform;
        // The screen is 960 by 640. Drag multiplies its fractions by these sizes, so 0.5 0.5
        // becomes (480, 320).
        Screen.SetResolution(960, 640, true, 60);
        Scenes.Register();
        // The link is made before the first scene loads, so that scene's scripts start with it
        // already in place.
        if (gameCenterPort > 0) GameCenterMultiplayerBinding.linkOnLoopback(gameCenterPort);
        // Scenes.Register has already run, so the name can be looked up among the registered
        // builders.
        Engine.LoadLevel(scene);
        return new Host { RealTime = realTime };
    }

    public void Frame()
    {
        // Once quit is requested or the game is backgrounded, no engine frame runs, yet Wait still
        // counts these calls down.
        if (!backgrounded && !Engine.QuitRequested) Engine.Frame(FrameTime);
        // 16 ms is just under the 16.7 ms of FrameTime, so real-time runs stay near 60 frames a
        // second plus the engine frame's own cost.
        if (RealTime) Thread.Sleep(16);
    }

    public void Wait(float seconds)
    {
        // Rounds to whole frames: 0.1 s gives 6 frames and 1 s gives 60. Anything under half a
        // frame (about 0.008 s), or negative, gives none.
        for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Frame();
    }

    /// <summary>Runs one typed command; false once the game is to end.</summary>
    public bool Run(string line)
    {
        // Splits at the first space only, so "type Hello world" keeps "Hello world" whole as the
        // argument. A blank line becomes the empty command.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "": break;
            case "tap": Tap(rest); break;
            // Numbers parse with the invariant culture, so the decimal mark is always "." whatever
            // the machine's locale. A word that is not a number throws out of Run.
            case "drag": Drag(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray()); break;
            // Key names match KeyCode members ignoring case, so "key escape" acts like "key
            // Escape".
            case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            // The engine hears the pause while frames still run. On "resume" the flag clears
            // before the engine is told, so the next Frame runs normally.
            case "pause": Engine.ApplicationPause(true); backgrounded = true; break;
            case "resume": backgrounded = false; Engine.ApplicationPause(false); break;
            case "type": GUILayout.Type(rest); Frame(); break;
            case "button": GUILayout.Press(rest); Frame(); break;
            case "show": Console.Write(Show()); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        // Returns false once the engine has a quit request, whichever command caused it.
        return !Engine.QuitRequested;
    }

    /// <summary>Press and release on the active object of that name, 0.1 s apart.</summary>
    public bool Tap(string name)
    {
        // The last match wins. When several active objects share a name, such as the Back buttons
        // of the menu screens, the one latest in Engine.Objects is tapped.
        GameObject target = Engine.Objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);
        Vector2? point = target == null ? null : ScreenPoint(target);
        if (point == null)
        {
            Console.WriteLine("no " + name + " on screen");
            return false;
        }
        Input.SetPointer(point.Value, true);
        // The press is held for 0.1 s, which is six frames. The Frame after the release lets the
        // game see the release.
        Wait(0.1f);
        Input.SetPointer(point.Value, false);
        Frame();
        return true;
    }

    /// <summary>
    /// Returns the screen point a player would touch, or null when the object is off every camera.
    /// </summary>
    static Vector2? ScreenPoint(GameObject target)
    {
        GUITexture gui = target.GetComponent<GUITexture>();
        Rect rect = gui ? gui.GetScreenRect() : new Rect();
        // A GUITexture is aimed at the centre of its screen rectangle, with no camera needed.
        if (gui) return new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
        // The main camera is tried first, then the others. An object seen by both is tapped where
        // the main camera shows it.
        var cameras = UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().OrderBy(c => c == Camera.main ? 0 : 1);
        foreach (Camera camera in cameras)
        {
            Vector3 p = camera.WorldToScreenPoint(target.transform.position);
            // z > 0 keeps only points in front of the camera. x and y must lie within
            // 0..Screen.width and 0..Screen.height, edges included.
            if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return p;
        }
        return null;
    }

    /// <summary>One finger down at the first point, through the others, up at the last; screen fractions.</summary>
    public void Drag(params float[] points)
    {
        // Needs at least two numbers. An odd last number is never used, because each target needs
        // both an x and a y.
        Vector2 from = new Vector2(points[0] * Screen.width, points[1] * Screen.height);
        Input.SetPointer(from, true);
        Frame();
        for (int i = 2; i + 1 < points.Length; i += 2)
        {
            Vector2 to = new Vector2(points[i] * Screen.width, points[i + 1] * Screen.height);
            // Each leg takes six frames in equal steps. Going from 0.5 to 0.8 of 960 px, the
            // finger moves 48 px a frame.
            for (int f = 1; f <= 6; f++)
            {
                Input.SetPointer(from + (to - from) * (f / 6f), true);
                Frame();
            }
            from = to;
        }
        // The release happens at the final point, on its own frame after the last move.
        Input.SetPointer(from, false);
        Frame();
    }

    public void Key(KeyCode key)
    {
        // The key is down for one frame and up for the next, so the game sees both the press and
        // the release.
        Input.SetKey(key, true);
        Frame();
        Input.SetKey(key, false);
        Frame();
    }

    /// <summary>What a player would see: the scene, the screen, each visible object and the GUI.</summary>
    public static string Show()
    {
        var text = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
        // Screen lines appear only in the main menu, one for each screen whose script object is
        // active.
        if (_AllScreenManager.Instance && Application.loadedLevelName == "MainMenuScreen")
            foreach (ScreenData d in _AllScreenManager.Instance.screenData)
                if (d.script.gameObject.activeInHierarchy) text.Append("screen: " + d.screenType + "\n");
        foreach (GameObject o in Engine.Objects)
        {
            if (!o.activeInHierarchy) continue;
            TextMesh mesh = o.GetComponent<TextMesh>();
            GUIText label = o.GetComponent<GUIText>();
            GUITexture gui = o.GetComponent<GUITexture>();
            Renderer renderer = o.GetComponent<Renderer>();
            MeshFilter filter = o.GetComponent<MeshFilter>();
            // Each active object gets at most one line, from the first match in this order: line
            // renderer, mesh, text mesh with text, enabled GUIText, enabled GUITexture, then an
            // enabled non-trail renderer with a material. Objects matching none of these print
            // nothing.
            if (renderer is LineRenderer) text.Append("  " + o.name + ": a line of " + ((LineRenderer)renderer).positions.Count + " points\n");
            else if (filter && filter.mesh != null) text.Append("  " + o.name + ": a mesh of " + filter.mesh.triangles.Length / 3 + " triangles\n");
            else if (mesh && !string.IsNullOrEmpty(mesh.text)) text.Append("  " + o.name + ": \"" + mesh.text.Replace("\n", " ") + "\"\n");
            else if (label && label.enabled) text.Append("  " + o.name + ": \"" + label.text + "\"\n");
            else if (gui && gui.enabled) text.Append("  " + o.name + " [" + (gui.texture != null ? gui.texture.name : "") + "]\n");
            else if (renderer && renderer.enabled && renderer.sharedMaterial != null && !(renderer is TrailRenderer))
                text.Append("  " + o.name + " [" + (renderer.sharedMaterial.mainTexture != null ? renderer.sharedMaterial.mainTexture.name : renderer.sharedMaterial.name) + "]\n");
        }
        foreach (string control in GUILayout.Shown) text.Append("  " + control + "\n");
        string[] moving = Application.loadedLevelName == "MainGameScene" ? new[] { "Ball", "Player", "Opponent" }
            : Application.loadedLevelName == "Sandbox" ? new[] { "TestElevation", "CurveJump" } : new string[0];
        foreach (string name in moving)
        {
            // Opponent falls back to the first object not named Player that carries a
            // PlayerController, so it is found even under another name.
            GameObject o = Engine.Objects.FirstOrDefault(g => g.name == name || (name == "Opponent" && g.name != "Player" && g.GetComponent<PlayerController>()));
            if (o != null) text.Append(name + " at " + o.transform.position + "\n");
        }
        return text.ToString();
    }
}
