/*
 * Move-target marker: a left click moves the GameManager's selected unit onto the location object,
 * provided the marker was made for that unit, and then has the GameManager remove all move
 * markers. callerName ties a marker to a unit by GameObject name, and additionalMoveCost is passed
 * on to Unit.Move.
 */
using System.Collections.Generic;
using UnityEngine;




public class EligibleTile : MonoBehaviour {
   


    public GameManager oGameManager;

    public GameObject location;

    public string callerName;
    public int additionalMoveCost;
    
    // Use this for initialization
    void Start()
    {
        oGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        List<Unit> ppunits = oGameManager.getPlayerUnits();
        foreach (Unit pp in ppunits)
        {
            // Turns off physics contact between this marker's BoxCollider and every player unit's;
            // both need a BoxCollider.
            Physics.IgnoreCollision(this.gameObject.GetComponent<BoxCollider>(), pp.gameObject.GetComponent<BoxCollider>());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0) )
        {
            Debug.Log(this.location.gameObject.name + "Move Tile Clicked, selected unit: " +   oGameManager.selectedUnit.name + ", callerName: " + callerName);
            // Units are matched by GameObject name, so two units sharing a name would accept each
            // other's markers.
            if(oGameManager.selectedUnit.name == callerName)
            {
                // Clicking the tile the unit already stands on, compared by name, moves nothing.
                if(oGameManager.selectedUnit != null && oGameManager.selectedUnit.gameObject.GetComponent<Unit>().localTile.gameObject.GetComponent<Tile>().gameObject.name != this.location.gameObject.name)
                {
                    oGameManager.selectedUnit.gameObject.GetComponent<Unit>().Move(this.location.gameObject, false, additionalMoveCost);
                }
            }
            else
            {
                Debug.Log("move tile does not match selected unit");
            }

            // Runs whether or not a move happened, so any click on a marker clears the markers,
            // this one included.
            oGameManager.DestroyMoveTiles();
        }
    }



    void OnCollisionEnter()
    {

    }



}
