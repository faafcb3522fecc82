/*
 * Clickable marker that starts the selected unit's charge against whatever unit occupies the Tile
 * on its location object.
 */
using UnityEngine;

public class ChargeTile : MonoBehaviour {
   

    public GameManager oGameManager;

    public GameObject location;


    public string callerName;
    public int additionalMoveCost;
	// Use this for initialization
    void Start()
    {
        oGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Charge Tile Clicked");
            // The coroutine runs on this marker's MonoBehaviour, so destroying or deactivating
            // this object stops the charge; the second argument is passed as 0.
            StartCoroutine(oGameManager.selectedUnit.gameObject.GetComponent<Unit>().Charge(location.gameObject.GetComponent<Tile>().occupant, 0));
        }
    }
}
