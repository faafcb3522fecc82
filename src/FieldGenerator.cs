/*
 * Lays out a fixed 10 by 10 hex battlefield by cloning the prefabs passed to GenerateField, then
 * puts units, scenery and a victory point on chosen cells. Each cell has a two-character key built
 * from its row i and column j, and string comparisons on that key decide its tile prefab and what
 * is placed on it. Units and tiles are linked both ways: the unit's localTile points at the tile,
 * and the tile's occupant points back while its occupied flag is set. The component keeps no
 * state; the spawned scene objects are the whole result.
 */
using UnityEngine;

public class FieldGenerator : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Every prefab comes in as a parameter and is cloned with Instantiate, so the passed objects
    /// act only as templates; the main camera is first moved to a fixed view of the field.
    /// </summary>
    public void GenerateField(GameObject pHexFieldTile, GameObject pHexRiverTile ,GameObject pHexRiverbendTile, GameObject pHexBridgeTile, GameObject pUBritishLine, GameObject pUFrenchLine, GameObject pUBritishArtillery, GameObject pUFrenchArtillery, GameObject pUBritishCavalry, GameObject pUFrenchCavalry, GameObject pWindmill, GameObject pTree, GameObject pBarn, GameObject ptreeTile, GameObject pHougoumont1, GameObject pHougoumont2 )
    {
        Camera.main.transform.position = new Vector3(6.4f, 6.2f, -20);

        // Hex spacing: columns sit 1.66 apart in X, rows 1.9 apart in Z, with Z growing more
        // negative as i rises.
        float xLinePos = 1.66f;
        float zDiff = .95f;
        float zLinePos = -1.9f;

        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                

            // Odd columns shift 0.95, half a row, in Z so the hexes interlock. For i = 2, j = 3
            // the tile lands at x = 4.98, z = 0.95 - 3.8 = -2.85; for i = 2, j = 2 at x = 3.32, z
            // = -3.8.
            if (j % 2 == 0)
                zDiff = 0;
            else
                zDiff = .95f;

                // Assigned in every branch of the chain below, which C# requires before the later
                // blocks read it.
                GameObject tile;
				// With i and j each from 0 to 9 the key is always two digits, such as "04" for row
				// 0, column 4. Column 4 is river in every row but 5; river tiles are marked
				// occupied and named oRiverTile rather than oHexTile.
				if(i.ToString() + j.ToString() == "04" || i.ToString() + j.ToString() == "14" || i.ToString() + j.ToString() == "24" || i.ToString() + j.ToString() == "34" || i.ToString() + j.ToString() == "44" || i.ToString() + j.ToString() == "64"  || i.ToString() + j.ToString() == "74" || i.ToString() + j.ToString() == "84"  || i.ToString() + j.ToString() == "94" )
	            {
                    tile = Instantiate(pHexRiverTile);
                    tile.transform.position = new Vector3(j * xLinePos, 0, zDiff + (i * zLinePos));
                    tile.gameObject.name = "oRiverTile" + i.ToString() + j.ToString();
                    tile.transform.Rotate(new Vector3(0, 0, 0));

                    tile.gameObject.GetComponent<Tile>().occupied = true;
                

	            }
	            else if(i.ToString() + j.ToString() == "54" )
	            {
                    // Row 5, column 4 gets the bridge, the one cell in column 4 not marked
                    // occupied.
                    tile = Instantiate(pHexBridgeTile);
                    tile.transform.position = new Vector3(j * xLinePos, 0f, zDiff + (i * zLinePos));
                    tile.gameObject.name = "oHexTile" + i.ToString() + j.ToString();
                    tile.transform.Rotate(new Vector3(0, 0, 0));
	            }
	            else
	            {
	                   // Every other cell is a plain field tile.
	                   tile = Instantiate(pHexFieldTile);
	                   tile.transform.position = new Vector3(j * xLinePos, 0, zDiff + (i * zLinePos));
	                     tile.gameObject.name = "oHexTile" + i.ToString() + j.ToString();
	            }

                if (i.ToString() + j.ToString() == "63000")
                {
                    // Every unit block repeats the same steps: clone the prefab at the tile's
                    // position, set its localTile and faction, mark the tile occupied, store the
                    // unit as the tile's occupant, then turn the unit about Y by the block's
                    // angle.
                    GameObject bLocalUnit = Instantiate(pUBritishArtillery);
                    bLocalUnit.transform.position = tile.transform.position;
                    bLocalUnit.gameObject.GetComponent<Unit>().localTile = tile;
                    bLocalUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                    tile.gameObject.GetComponent<Tile>().occupant = bLocalUnit.gameObject.GetComponent<Unit>();
                    bLocalUnit.transform.Rotate(new Vector3(0, 180, 0)); 
                }

                // These are separate if statements, not an else chain, so a key matching several
                // blocks would get a unit from each, and the tile's occupant would end up as the
                // last unit placed.
                if (i.ToString() + j.ToString() == "63000" || i.ToString() + j.ToString() == "64000"  ||
                    i.ToString() + j.ToString() == "75000" || i.ToString() + j.ToString() == "940000" )
                {
                    GameObject bLocalUnit = Instantiate(pUBritishLine);
                    bLocalUnit.transform.position = tile.transform.position;
                    bLocalUnit.gameObject.GetComponent<Unit>().localTile = tile;
                    bLocalUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                    tile.gameObject.GetComponent<Tile>().occupant = bLocalUnit.gameObject.GetComponent<Unit>();
                    bLocalUnit.transform.Rotate(new Vector3(0, 30, 0)); 
                }

                if(i.ToString() + j.ToString() == "24000" || i.ToString() + j.ToString() == "25000"  )
                {
                    GameObject bLocalUnit = Instantiate(pUBritishLine);
                    bLocalUnit.transform.position = tile.transform.position;
                    bLocalUnit.gameObject.GetComponent<Unit>().localTile = tile;
                    bLocalUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                    tile.gameObject.GetComponent<Tile>().occupant = bLocalUnit.gameObject.GetComponent<Unit>();
                    bLocalUnit.transform.Rotate(new Vector3(0, 240, 0)); 
                }

      
            
                if(i.ToString() + j.ToString() == "560000" || i.ToString() + j.ToString() == "31000" )
                {
                    GameObject bLocalUnit = Instantiate(pUBritishCavalry);
                    bLocalUnit.transform.position = tile.transform.position;
                    bLocalUnit.gameObject.GetComponent<Unit>().localTile = tile;
                    bLocalUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                    tile.gameObject.GetComponent<Tile>().occupant = bLocalUnit.gameObject.GetComponent<Unit>();
                    bLocalUnit.transform.Rotate(new Vector3(0, 180, 0)); 
                }


                if(i.ToString() + j.ToString() == "45000" || i.ToString() + j.ToString() == "40006" || i.ToString() + j.ToString() == "57000" || i.ToString() + j.ToString() == "31000" )
                {
                    GameObject bLocalUnit = Instantiate(pUFrenchLine);
                    bLocalUnit.transform.position = tile.transform.position;
                    bLocalUnit.gameObject.GetComponent<Unit>().localTile = tile;
                    // French units get the faction "France"; the other unit blocks use
                    // "Coalition".
                    bLocalUnit.gameObject.GetComponent<Unit>().faction = "France";
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                    tile.gameObject.GetComponent<Tile>().occupant = bLocalUnit.gameObject.GetComponent<Unit>();
                    bLocalUnit.transform.Rotate(new Vector3(0,  -150, 0));
                }

                if(i.ToString() + j.ToString() == "39000" || i.ToString() + j.ToString() == "29000"  )
                {
                    GameObject bLocalUnit = Instantiate(pUFrenchLine);
                    bLocalUnit.transform.position = tile.transform.position;
                    bLocalUnit.gameObject.GetComponent<Unit>().localTile = tile;
                    bLocalUnit.gameObject.GetComponent<Unit>().faction = "France";
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                    tile.gameObject.GetComponent<Tile>().occupant = bLocalUnit.gameObject.GetComponent<Unit>();
                    // The rotations differ per block (180, 30, 240, -150 and 180 degrees), so
                    // units on different cells can face different directions.
                    bLocalUnit.transform.Rotate(new Vector3(0,  180, 0));
                }



                if(i.ToString() + j.ToString() == "600000")
                {
                    GameObject bLocalUnit = Instantiate(pUFrenchArtillery);
                    bLocalUnit.transform.position = tile.transform.position;
                    bLocalUnit.gameObject.GetComponent<Unit>().localTile = tile;
                    bLocalUnit.gameObject.GetComponent<Unit>().faction = "France";
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                    tile.gameObject.GetComponent<Tile>().occupant = bLocalUnit.gameObject.GetComponent<Unit>();
                    bLocalUnit.transform.Rotate(new Vector3(0, 180, 0));
                }

                 if(i.ToString() + j.ToString() == "66000")
                {
                    GameObject bLocalUnit = Instantiate(pUFrenchCavalry);
                    bLocalUnit.transform.position = tile.transform.position;
                    bLocalUnit.gameObject.GetComponent<Unit>().localTile = tile;
                    bLocalUnit.gameObject.GetComponent<Unit>().faction = "France";
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                    tile.gameObject.GetComponent<Tile>().occupant = bLocalUnit.gameObject.GetComponent<Unit>();
                    bLocalUnit.transform.Rotate(new Vector3(0, 180, 0));
                }

                if (i.ToString() + j.ToString() == "34000")
                {
                    // Marks a victory point worth 100 and tags the tile "VictoryPoint" so it can
                    // be looked up by tag; occupied is left as it was.
                    tile.gameObject.GetComponent<Tile>().victoryPoint = true;
                    tile.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                    tile.gameObject.tag = "VictoryPoint";
                }

            
            
                if(i.ToString() + j.ToString() == "130000")
                {
                    // Scenery such as the windmill and barn marks the tile occupied but links no
                    // Unit as occupant, and the spawned object keeps no reference to its tile.
                    GameObject bLocalUnit = Instantiate(pWindmill);
                    bLocalUnit.transform.position = tile.transform.position;
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                }

                if(i.ToString() + j.ToString() == "350000")
                {
                    GameObject bLocalUnit = Instantiate(pBarn);
                    bLocalUnit.transform.position = tile.transform.position;
                    tile.gameObject.GetComponent<Tile>().occupied = true;
                }
           
            }
        }
    } 
}
