/*
 * Drives the main camera for the battle scene. On start it picks a starting position and both zoom
 * sizes from the GameManager's battle name. While the game has not started, holding the left mouse
 * button pans the camera within a box that depends on the battle. A corner button switches the
 * orthographic size between a zoomed-in and a zoomed-out value, with zoomedIn as the state kept
 * between frames.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

    private Vector3 ResetCamera;
    private Vector3 Origin;
    private Vector3 Diference;
    /// <summary>
    /// True while the left button stays held, marking that Origin has already been captured for the
    /// current drag.
    /// </summary>
    private bool Drag = false;
    public bool zoomedIn = false;

    /// <summary>
    /// Orthographic sizes for the two zoom states. A smaller size shows less of the world, so
    /// iInSize is the zoomed-in view; Start raises both to 5 and 10 for Borodino.
    /// </summary>
    public int iInSize = 4;
    public int iOutSize = 6;

    GUIStyle ObjTroopsGuiStyle;

    public GameManager oGameManager;

    public Texture btnZoomIn;
    public Texture btnZoomOut;

    // Use this for initialization
    void Start()
    {
        ResetCamera = Camera.main.transform.position;
        oGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // Borodino and the large random map get their own start positions; any other battle keeps
        // the position the scene gave the camera.
        if (oGameManager.battle == "Borodino")
        {
            Camera.main.transform.position = new Vector3(40.03252f, 12.65765f, -70.28741f);
            iInSize = 5;
            iOutSize = 10;
        }

        if(oGameManager.battle == "Random" && oGameManager.bLargeMap == true)
        {
            Camera.main.transform.position = new Vector3(32.5f, 5.16f, -45.89f);
        }

        Camera.main.orthographicSize = iOutSize;
        // Tilts the camera 10 degrees about its X axis on top of the rotation set in the scene.
        Camera.main.transform.Rotate(new Vector3(10, 0, 0));
    }

    void LateUpdate()
    {
        // Panning only happens while bGameStart is false.
        if (oGameManager.bGameStart == false)
        {
            if (Input.GetMouseButton(0))
            {
                // Diference is recomputed every held frame from the current cursor, while Origin
                // is captured only once, on the first held frame of a drag.
                Diference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - Camera.main.transform.position;
                if (Drag == false)
                {
                    Drag = true;
                    Origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                }
            }
            else
            {
                Drag = false;
            }

            // The candidate Origin - Diference keeps the world point grabbed at drag start under
            // the cursor. For Borodino, Origin (50,12,-60), camera (40,12,-70) and cursor over
            // (52,12,-60) give Diference (12,0,10) and candidate (38,12,-70), inside the box, so
            // the camera moves; a candidate outside its battle's box is dropped and the camera
            // stays put that frame.
            if (Drag == true)
            {
                if (oGameManager.battle == "Borodino")
                {
                    if ((Origin - Diference).x > 20 && (Origin - Diference).x < 76 && (Origin - Diference).z < -54 && (Origin - Diference).z > -74 && (Origin - Diference).y > 7 && (Origin - Diference).y < 25)
                    {
                        Camera.main.transform.position = Origin - Diference;
                    }
                }
                else if (oGameManager.battle == "Random" && oGameManager.bLargeMap == true)
                {
                    if ((Origin - Diference).x > 18 && (Origin - Diference).x < 35 && (Origin - Diference).z < -35 && (Origin - Diference).z > -74 && (Origin - Diference).y > 2 && (Origin - Diference).y < 25)
                    {
                        Camera.main.transform.position = Origin - Diference;
                    }
                }
                else
                {
                    if ((Origin - Diference).x > 3 && (Origin - Diference).x < 13 && (Origin - Diference).z > -30 && (Origin - Diference).z > -48 && (Origin - Diference).y > 2 && (Origin - Diference).y < 17)
                    {
                        Camera.main.transform.position = Origin - Diference;
                    }
                }

            }
        }
    }

    void OnGUI()
    {
        // One button shows at a time, in the bottom-right corner and an eighth of the screen each
        // way; on an 800 by 600 screen integer division gives the rect (700, 525, 100, 75). A
        // click applies the other size and flips zoomedIn.
        if (zoomedIn == false)
        {
            if (GUI.Button(new Rect(Screen.width - Screen.width / 8, Screen.height - Screen.height / 8, Screen.width / 8, Screen.height / 8), btnZoomIn))
            {
                Camera.main.orthographicSize = iInSize;
                zoomedIn = !zoomedIn;
            }
        }
        else
        {
            if (GUI.Button(new Rect(Screen.width - Screen.width / 8, Screen.height - Screen.height / 8, Screen.width / 8, Screen.height / 8), btnZoomOut))
            {
                Camera.main.orthographicSize = iOutSize;
                zoomedIn = !zoomedIn;
            }
        }
    }


}
