/*
 * Shows five full-screen how-to-play images in turn, moving to the next on each click and loading
 * the StartMenu scene after the last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HowToPlayScreens : MonoBehaviour
{
    /// <summary>
    /// Start sets the first flag. Each click clears the current flag and sets the next, so one
    /// image shows at a time.
    /// </summary>
    public bool bHowToPlay1, bHowToPlay2, bHowToPlay3, bHowToPlay4, bHowToPlay5;

    public Texture tHowToPlay1, tHowToPlay2, tHowToPlay3, tHowToPlay4, tHowToPlay5;

    // Start is called before the first frame update
    void Start()
    {
        bHowToPlay1 = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnGUI()
    {
        if(bHowToPlay1 == true)
        {
            // The button fills the whole screen, so a click anywhere moves to the next image.
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), tHowToPlay1))
            {
                bHowToPlay1 = false;
                bHowToPlay2 = true;
            }
        }

        if (bHowToPlay2 == true)
        {
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), tHowToPlay2))
            {
                bHowToPlay2 = false;
                bHowToPlay3 = true;
            }
        }

        if (bHowToPlay3 == true)
        {
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), tHowToPlay3))
            {
                bHowToPlay3 = false;
                bHowToPlay4 = true;
            }
        }

        if (bHowToPlay4 == true)
        {
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), tHowToPlay4))
            {
                bHowToPlay4 = false;
                bHowToPlay5 = true;
            }
        }

        if (bHowToPlay5 == true)
        {
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), tHowToPlay5))
            {
                // The fifth flag is never cleared; clicking the last image leaves by loading
                // StartMenu.
                SceneManager.LoadScene("StartMenu");
            }
        }
    }
}
