/*
 * Pause-button hit area. After a 0.3 s delay, Start turns the object's local position and scale
 * under the parent GUI camera into a screen-pixel Rect. Update opens pauseScreen when a mouse-up
 * lands inside that Rect. It skips this while the score pause is on, pausing is disabled or time
 * is frozen.
 */
using UnityEngine;
using System;

public class PauseInit : MonoBehaviour
{
    public PauseScreenHandle pauseScreen;
    public static bool isPauseEnabled = true;
    Rect theRect;
    private float screenWidth, screenHeight;
    Camera guiCam;

    // Use this for initialization
    System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(0.3f);
        screenHeight = Screen.height;
        screenWidth = Screen.width;
        isPauseEnabled = true;
        guiCam = transform.parent.camera;
        theRect = new Rect (0, 0, 0, 0);

        // Example: scale.x 1 on an 800-pixel-high screen gives Ysize 160 pixels; Xsize is that
        // times the camera aspect.
        float Ysize = transform.localScale.x / 5f * Screen.height;
        float Xsize = Ysize * guiCam.aspect;

        float x = (transform.localPosition.x / (5f * guiCam.aspect));

        // Both branches equal (1 + x) * width / 2, mapping x from -1..1 to 0..width. For example,
        // localPosition.x 0 centres the Rect at width / 2, and subtracting half the size gives the
        // left edge.
        theRect.x = (x < 0 ? (1 + x) * screenWidth / 2 : x * screenWidth / 2 + screenWidth / 2) - (Xsize / 2);
        
        float y = (transform.localPosition.y / 5);
        theRect.y = (y < 0 ? (1 + y) * screenHeight / 2 : y * screenHeight / 2 + screenHeight / 2) - (Ysize / 2);
        theRect.width = Xsize;
        theRect.height = Ysize;
        print(theRect);
    }

    void Update()
    {
        if (GameController.GameScorePause)
            return;

        if (isPauseEnabled == false) return;
        if (Time.timeScale == 0) return;

        if (InputX.GetMouseButtonUp(0))
        {
            Vector2 mousePositionRaw = Input.mousePosition;
            if (theRect.Contains(mousePositionRaw))
            {
                pauseScreen.InitPause();
                return;
            }
        }
    }
}
