using System.Globalization;
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// This builds the fixed ten by ten map for the Friedland scenario. Tiles are named "oHexTile" or
/// "oRiverTile"/"oRiverBendTile" with y and then x appended, and both the save loader and any
/// GameObject.Find calls depend on those names.
/// </summary>
public class FriedlandGenerator : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Every prefab must carry a Tile or Unit component because the code calls GetComponent on them
    /// without checking. pTree, pwindmill, pHousei, pHouseiii, pURussianCavalry and pUFrenchCavalry
    /// all come in as parameters, but this method leaves four of them unused. When loadedFromSave
    /// is true, units come only from the save file.
    /// </summary>
    public void GenerateField(GameObject pHexFieldTile, GameObject pHexRiverTile, GameObject pHexRiverbendTile, GameObject pHexBridgeTile, GameObject pURussianLine, GameObject pUFrenchLine, GameObject pURussianArtillery, GameObject pUFrenchArtillery, GameObject pURussianCavalry, GameObject pUFrenchCavalry, GameObject pURussianGrenadiers, GameObject pUFrenchGuard, GameObject pHousei, GameObject pTree, GameObject pwindmill, GameObject ptreeTile, GameObject pHouseii, GameObject pHouseiii, bool loadedFromSave = false)

    {
        //set camera correct for this field
        Camera.main.transform.position = new Vector3(6.4f, 6.2f, -20);

        //hex field is 10 x 10
        float lfWidth = 1.66f;
        // Odd columns are shifted down by half a row to make the hex stagger. Half of the 1.9 row
        // pitch is 0.95.
        float lfDepth = 0.95f;
        // Rows run toward negative z. For example, y = 6 puts a tile at z = -11.4, plus 0.95 if
        // its column is odd.
        float lfVDepth = -1.9f;

        // A fixed tile rotation for the river and bridge pieces that turn by 60; the other
        // pieces use their own angles.
        int lRotationDegrees = 60; //tile rotation
        // The rotation goes up 60 degrees for each tree tile so the trees look varied. The angle
        // keeps growing without wrapping, and Rotate accepts any multiple of 360.
        int lRotationDegreesII = 60; //trees unit rotation

        // Field tiles step through the six hex orientations in the same way, which hides the
        // pattern of the repeated prefab.
        int lRotationDegreesIII = 60; //field rotation


        // Cells are visited row by row. A cell key is y followed by x as text, so "52" means row 5
        // and column 2. The key stays unambiguous because both values are single digits from 0 to
        // 9.
        for (int y = 0; y < 10; y++)
        {
            for (int x = 0; x < 10; x++)
            {



                // Even columns are not shifted. With a column width of 1.66, x = 3 sits at 4.98
                // and is shifted by 0.95.
                if (x % 2 == 0)
                { lfDepth = 0; }
                else
                { lfDepth = 0.95f; }



                GameObject lOHexTileObject;



                //manually place river
                if ((y.ToString() + x.ToString()) == "60" || (y.ToString() + x.ToString()) == "61")
                {
                    lOHexTileObject = Instantiate(pHexRiverTile);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oRiverTile" + y.ToString() + x.ToString();

                    lOHexTileObject.transform.Rotate(new Vector3(0, lRotationDegrees, 0));

                    // Marking the river tile occupied is what keeps units off it, because the
                    // occupancy check is the only blocking rule set here; bridge tiles further
                    // down are never marked, so they stay passable.
                    lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;

               }
                else if ((y.ToString() + x.ToString()) == "69")
                {
                    lOHexTileObject = Instantiate(pHexRiverTile);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oRiverTile" + y.ToString() + x.ToString();

                    lOHexTileObject.transform.Rotate(new Vector3(0, 120, 0));

                    lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;

                }
                else if ((y.ToString() + x.ToString()) == "54" || (y.ToString() + x.ToString()) == "56")
                {
                    lOHexTileObject = Instantiate(pHexRiverbendTile);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oRiverBendTile" + y.ToString() + x.ToString();

                    lOHexTileObject.transform.Rotate(new Vector3(0, -120, 0));

                    lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;

                }
                else if ((y.ToString() + x.ToString()) == "53" || (y.ToString() + x.ToString()) == "55" || (y.ToString() + x.ToString()) == "57")
                {
                    lOHexTileObject = Instantiate(pHexRiverbendTile);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oRiverBendTile" + y.ToString() + x.ToString();

                    lOHexTileObject.transform.Rotate(new Vector3(0, lRotationDegrees, 0));

                    lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;

                }
                else if ((y.ToString() + x.ToString()) == "52")
                {
                    // Bridge tiles are the cells where the river can be crossed, because they are
                    // left unoccupied.
                    lOHexTileObject = Instantiate(pHexBridgeTile);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oHexTile" + y.ToString() + x.ToString();

                    lOHexTileObject.transform.Rotate(new Vector3(0, lRotationDegrees, 0));



                }
                else if ((y.ToString() + x.ToString()) == "58")
                {
                    lOHexTileObject = Instantiate(pHexBridgeTile);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oHexTile" + y.ToString() + x.ToString();

                    lOHexTileObject.transform.Rotate(new Vector3(0, 120, 0));



                }
                //trees
                else if ((y.ToString() + x.ToString()) == "92" || (y.ToString() + x.ToString()) == "82" || (y.ToString() + x.ToString()) == "09" || (y.ToString() + x.ToString()) == "19" || (y.ToString() + x.ToString()) == "29" || (y.ToString() + x.ToString()) == "39" || (y.ToString() + x.ToString()) == "08" || (y.ToString() + x.ToString()) == "18" || (y.ToString() + x.ToString()) == "28")
                {
                    lOHexTileObject = Instantiate(ptreeTile);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oHexTile" + y.ToString() + x.ToString();
                    lOHexTileObject.transform.Rotate(new Vector3(0, 0, 0));
                    // This Rotate by zero does nothing, and the real rotation is applied on the
                    // next line.
                    lOHexTileObject.transform.GetComponent<Tile>().cover = true;
                    lOHexTileObject.transform.Rotate(new Vector3(0, lRotationDegreesII, 0));
                    lRotationDegreesII += 60;


                }
                else
                {
                    // Every cell not listed above becomes an open field tile.
                    lOHexTileObject = Instantiate(pHexFieldTile);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oHexTile" + y.ToString() + x.ToString();


                    lOHexTileObject.transform.Rotate(new Vector3(0, lRotationDegreesIII, 0));
                    lRotationDegreesIII += 60;

                }

                //deploy soldiers unless we are loading from deserialization
                if (loadedFromSave == false)
                {

                    // Faction strings are compared elsewhere as plain text, so "Coalition" and
                    // "France" must be spelled exactly this way.
                    if ((y.ToString() + x.ToString()) == "97" || (y.ToString() + x.ToString()) == "37")
                    {
                        GameObject lURussianArtilleryObject;

                        lURussianArtilleryObject = Instantiate(pURussianArtillery);

                        lURussianArtilleryObject.transform.position = lOHexTileObject.transform.position;

                        lURussianArtilleryObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lURussianArtilleryObject.gameObject.GetComponent<Unit>().faction = "Coalition";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lURussianArtilleryObject.gameObject.GetComponent<Unit>();



                        // Coalition units face -90 or -120 degrees and French units face 90 or 150
                        // degrees, so the two sides start facing each other across the river.
                        lURussianArtilleryObject.transform.Rotate(new Vector3(0, -90, 0));

                    }
                    else if ((y.ToString() + x.ToString()) == "66" || (y.ToString() + x.ToString()) == "76" || (y.ToString() + x.ToString()) == "87")
                    {
                        GameObject lURussianGrenadiersObject;
                        lURussianGrenadiersObject = Instantiate(pURussianGrenadiers);

                        lURussianGrenadiersObject.transform.position = lOHexTileObject.transform.position;

                        lURussianGrenadiersObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lURussianGrenadiersObject.gameObject.GetComponent<Unit>().faction = "Coalition";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lURussianGrenadiersObject.gameObject.GetComponent<Unit>();


                        lURussianGrenadiersObject.transform.Rotate(new Vector3(0, -120, 0));

                    }
                    else if ((y.ToString() + x.ToString()) == "89" || (y.ToString() + x.ToString()) == "07" || (y.ToString() + x.ToString()) == "17" || (y.ToString() + x.ToString()) == "27" || (y.ToString() + x.ToString()) == "47")
                    {
                        GameObject lURussianLineObject;
                        lURussianLineObject = Instantiate(pURussianLine);

                        lURussianLineObject.transform.position = lOHexTileObject.transform.position;

                        lURussianLineObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lURussianLineObject.gameObject.GetComponent<Unit>().faction = "Coalition";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lURussianLineObject.gameObject.GetComponent<Unit>();


                        lURussianLineObject.transform.Rotate(new Vector3(0, -90, 0));

                    }
                    else if ((y.ToString() + x.ToString()) == "82" || (y.ToString() + x.ToString()) == "92")
                    {
                        GameObject lUFrenchLineObject;
                        lUFrenchLineObject = Instantiate(pUFrenchLine);

                        lUFrenchLineObject.transform.position = lOHexTileObject.transform.position;

                        lUFrenchLineObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lUFrenchLineObject.gameObject.GetComponent<Unit>().faction = "France";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lUFrenchLineObject.gameObject.GetComponent<Unit>();

                        lUFrenchLineObject.transform.Rotate(new Vector3(0, 90, 0));

                    }
                    else if ((y.ToString() + x.ToString()) == "22" || (y.ToString() + x.ToString()) == "12" || (y.ToString() + x.ToString()) == "13")
                    {
                        GameObject lUFrenchLineObject;
                        lUFrenchLineObject = Instantiate(pUFrenchLine);

                        lUFrenchLineObject.transform.position = lOHexTileObject.transform.position;

                        lUFrenchLineObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lUFrenchLineObject.gameObject.GetComponent<Unit>().faction = "France";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lUFrenchLineObject.gameObject.GetComponent<Unit>();


                        lUFrenchLineObject.transform.Rotate(new Vector3(0, 150, 0));

                    }
                    else if ((y.ToString() + x.ToString()) == "31")
                    {
                        GameObject lUFrenchGuardObject;
                        lUFrenchGuardObject = Instantiate(pUFrenchGuard);

                        lUFrenchGuardObject.transform.position = lOHexTileObject.transform.position;

                        lUFrenchGuardObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lUFrenchGuardObject.gameObject.GetComponent<Unit>().faction = "France";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lUFrenchGuardObject.gameObject.GetComponent<Unit>();


                        lUFrenchGuardObject.transform.Rotate(new Vector3(0, 150, 0));

                    }
                    else if ((y.ToString() + x.ToString()) == "03")
                    {
                        GameObject lUFrenchArtilleryObject;
                        lUFrenchArtilleryObject = Instantiate(pUFrenchArtillery);

                        lUFrenchArtilleryObject.transform.position = lOHexTileObject.transform.position;

                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().faction = "France";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lUFrenchArtilleryObject.gameObject.GetComponent<Unit>();



                        lUFrenchArtilleryObject.transform.Rotate(new Vector3(0, 150, 0));

                    }
                    else if ((y.ToString() + x.ToString()) == "81")
                    {
                        GameObject lUFrenchArtilleryObject;
                        lUFrenchArtilleryObject = Instantiate(pUFrenchArtillery);

                        lUFrenchArtilleryObject.transform.position = lOHexTileObject.transform.position;

                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().faction = "France";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lUFrenchArtilleryObject.gameObject.GetComponent<Unit>();



                        lUFrenchArtilleryObject.transform.Rotate(new Vector3(0, 90, 0));

                    }

                    else if ((y.ToString() + x.ToString()) == "10" || (y.ToString() + x.ToString()) == "11")
                    {
                        GameObject lUFrenchCavalryObject;
                        lUFrenchCavalryObject = Instantiate(pUFrenchCavalry);

                        lUFrenchCavalryObject.transform.position = lOHexTileObject.transform.position;

                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().faction = "France";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lUFrenchCavalryObject.gameObject.GetComponent<Unit>();



                        lUFrenchCavalryObject.transform.Rotate(new Vector3(0, 150, 0));

                    }
                    else if ((y.ToString() + x.ToString()) == "73")
                    {
                        GameObject lUFrenchCavalryObject;

                        lUFrenchCavalryObject = Instantiate(pUFrenchCavalry);

                        lUFrenchCavalryObject.transform.position = lOHexTileObject.transform.position;

                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().localTile = lOHexTileObject;

                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().faction = "France";
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupied = true;
                        lOHexTileObject.gameObject.GetComponent<Tile>().occupant = lUFrenchCavalryObject.gameObject.GetComponent<Unit>();



                        lUFrenchCavalryObject.transform.Rotate(new Vector3(0, 90, 0));

                    }
                } // deployment

                      // feature units

                if ((y.ToString() + x.ToString()) == "71" || (y.ToString() + x.ToString()) == "02")

                {
                    // Houses are instantiated after the terrain tile, which is destroyed first, so
                    // the house is the only tile of this name that a lookup can find.
                    DestroyImmediate(lOHexTileObject);
                    lOHexTileObject = Instantiate(pHouseii);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oHexTile" + y.ToString() + x.ToString();
                    lOHexTileObject.transform.GetComponent<Tile>().garrisonPoint = true;

                    lOHexTileObject.gameObject.tag = "garrison";

                    lOHexTileObject.transform.Rotate(new Vector3(0, -120, 0));


                }
                else if ((y.ToString() + x.ToString()) == "79")

                {
                    DestroyImmediate(lOHexTileObject);
                    lOHexTileObject = Instantiate(pHouseii);

                    lOHexTileObject.transform.position = new Vector3(x * lfWidth, 0, lfDepth + y * lfVDepth);
                    lOHexTileObject.gameObject.name = "oHexTile" + y.ToString() + x.ToString();

                    // This house is the only victory point on the map and is worth 100.
                    lOHexTileObject.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                    lOHexTileObject.transform.GetComponent<Tile>().garrisonPoint = true;
                    lOHexTileObject.transform.GetComponent<Tile>().victoryPoint = true;


                    lOHexTileObject.transform.Rotate(new Vector3(0, -120, 0));



                    lOHexTileObject.gameObject.tag = "VictoryPoint";
                    // The tag is assigned twice and the second assignment replaces the first, so
                    // this tile ends up tagged "garrison". Anything that searches for
                    // "VictoryPoint" by tag will not find it and has to rely on the victoryPoint
                    // flag instead.
                    lOHexTileObject.gameObject.tag = "garrison";
                }

              //end for each x
           }
        //end for each y
        }

        //once the field has generated AND the data (potentially loaded from save) exists, we can now generate units.
        //if data is from a load we need only the coordinates and then find the new units by those coords
        //and place them. We should be able to use the same statements from above.
        if (loadedFromSave == true)
        {
            
            //find file and open a stream reader
            string path = Application.persistentDataPath + "/savedata.txt";
            // The file is read from persistentDataPath/savedata.txt. If it is missing, the
            // constructor throws.
            using StreamReader sr = new StreamReader(path);
            
            //read each line
            while (!sr.EndOfStream)
            {
                
                string line = sr.ReadLine();
                //split by pipe
                //only look at actual UNITS and after finding the unit name and coords
                //deploy it to the new game
                if (line.Split('|')[0].Contains("H"))
                {
                   
                }
                else if (line.Split('|')[1].Contains("French"))
                {
                    
                    if (line.Split('|')[1].Contains("Line") || line.Split('|')[1].Contains("Guard"))
                    {
                        GameObject lUFrenchLineObject;
                        //retrieve our game object based on the tile name we are loading from
                        GameObject newTile = GameObject.Find(line.Split('|')[3]);
                        //instantiate based on the mold
                        lUFrenchLineObject = Instantiate(line.Split('|')[1].Contains("Guard") ? pUFrenchGuard : pUFrenchLine);
                        //set position
                        lUFrenchLineObject.transform.position = newTile.transform.position;

                        // Restoring a unit sets the same three links as a new deployment:
                        // localTile, position, and the tile's occupied flag and occupant.
                        lUFrenchLineObject.gameObject.GetComponent<Unit>().localTile = newTile;
                        //set the faction
                        lUFrenchLineObject.gameObject.GetComponent<Unit>().faction = "France";
                        //set the strength value to our read
                        lUFrenchLineObject.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);

                        //activate AI for the game
                        lUFrenchLineObject.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;

                        //set next move and has fired values
                        lUFrenchLineObject.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        // Convert.ToBoolean accepts "True" and "False" in any letter case.
                        lUFrenchLineObject.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);
                        //assign our deployment state and add the unit to the tile
                        
                         newTile.gameObject.GetComponent<Tile>().occupied = true;
                         newTile.gameObject.GetComponent<Tile>().occupant = lUFrenchLineObject.gameObject.GetComponent<Unit>();
                        //we had to save the unit's rotation as a unique serializable object with the 4 floats
                        //which presents the problem of being enclosed in braces, we are just ripping them out
                        string temp = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        // The saved rotation has the form "(x, y, z, w)". After the parentheses
                        // are removed it splits on ',' into four parts. Convert.ToDecimal reads
                        // each part with the invariant culture, the format the file is written in.
                        lUFrenchLineObject.transform.rotation = new Quaternion((float)Convert.ToDecimal(temp.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[3], CultureInfo.InvariantCulture));

                    }

                    if (line.Split('|')[1].Contains("Cav"))
                    {
                        GameObject lUFrenchCavalryObject;
                        //retrieve our game object based on the tile name we are loading from
                        GameObject newTile = GameObject.Find(line.Split('|')[3]);
                        //instantiate based on the mold
                        lUFrenchCavalryObject = Instantiate(pUFrenchCavalry);
                        //set position
                        lUFrenchCavalryObject.transform.position = newTile.transform.position;

                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().localTile = newTile;
                        //set the faction
                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().faction = "France";
                        //set the strength value to our read
                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);

                        //activate AI for the game
                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        //set next move and has fired values
                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        lUFrenchCavalryObject.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);
                        //assign our deployment state and add the unit to the tile
                      
                        newTile.gameObject.GetComponent<Tile>().occupied = true;
                        newTile.gameObject.GetComponent<Tile>().occupant = lUFrenchCavalryObject.gameObject.GetComponent<Unit>();
                        //we had to save the unit's rotation as a unique serializable object with the 4 floats
                        //which presents the problem of being enclosed in braces, we are just ripping them out
                        string temp = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        lUFrenchCavalryObject.transform.rotation = new Quaternion((float)Convert.ToDecimal(temp.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[3], CultureInfo.InvariantCulture));

                    }

                    if (line.Split('|')[1].Contains("Art"))
                    {
                        GameObject lUFrenchArtilleryObject;
                        //retrieve our game object based on the tile name we are loading from
                        GameObject newTile = GameObject.Find(line.Split('|')[3]);
                        //instantiate based on the mold
                        lUFrenchArtilleryObject = Instantiate(pUFrenchArtillery);
                        //set position
                        lUFrenchArtilleryObject.transform.position = newTile.transform.position;

                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().localTile = newTile;
                        //set the faction
                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().faction = "France";
                        //set the strength value to our read
                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);

                        //activate AI for the game
                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        //set next move and has fired values
                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        lUFrenchArtilleryObject.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);
                        //assign our deployment state and add the unit to the tile
                      
                        newTile.gameObject.GetComponent<Tile>().occupied = true;
                        newTile.gameObject.GetComponent<Tile>().occupant = lUFrenchArtilleryObject.gameObject.GetComponent<Unit>();
                        //we had to save the unit's rotation as a unique serializable object with the 4 floats
                        //which presents the problem of being enclosed in braces, we are just ripping them out
                        string temp = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        lUFrenchArtilleryObject.transform.rotation = new Quaternion((float)Convert.ToDecimal(temp.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[3], CultureInfo.InvariantCulture));

                    }



                }
                    //if not French, is Russian
                else
                {
                    // Any line that reaches this branch is treated as Coalition, including a line
                    // whose field 1 matches no unit type; such a line creates nothing.
                    if (line.Split('|')[1].Contains("Line") || line.Split('|')[1].Contains("Grenadiers"))
                    {
                        GameObject lURussianLineObject;
                        //retrieve our game object based on the tile name we are loading from
                        GameObject newTile = GameObject.Find(line.Split('|')[3]);
                        //instantiate based on the mold
                        lURussianLineObject = Instantiate(line.Split('|')[1].Contains("Grenadiers") ? pURussianGrenadiers : pURussianLine);
                        //set position
                        lURussianLineObject.transform.position = newTile.transform.position;

                        lURussianLineObject.gameObject.GetComponent<Unit>().localTile = newTile;
                        //set the faction
                        lURussianLineObject.gameObject.GetComponent<Unit>().faction = "Coalition";
                        //set the strength value to our read
                        lURussianLineObject.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);

                        //activate AI for the game
                        lURussianLineObject.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        //set next move and has fired values
                        lURussianLineObject.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        lURussianLineObject.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);
                        //assign our deployment state and add the unit to the tile
              
                        newTile.gameObject.GetComponent<Tile>().occupied = true;
                        newTile.gameObject.GetComponent<Tile>().occupant = lURussianLineObject.gameObject.GetComponent<Unit>();
                        //we had to save the unit's rotation as a unique serializable object with the 4 floats
                        //which presents the problem of being enclosed in braces, we are just ripping them out
                        string temp = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        lURussianLineObject.transform.rotation = new Quaternion((float)Convert.ToDecimal(temp.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[3], CultureInfo.InvariantCulture));

                    }

                    if (line.Split('|')[1].Contains("Cav"))
                    {
                        GameObject lURussianCavalryObject;
                        //retrieve our game object based on the tile name we are loading from
                        GameObject newTile = GameObject.Find(line.Split('|')[3]);
                        //instantiate based on the mold
                        lURussianCavalryObject = Instantiate(pURussianCavalry);
                        //set position
                        lURussianCavalryObject.transform.position = newTile.transform.position;

                        lURussianCavalryObject.gameObject.GetComponent<Unit>().localTile = newTile;
                        //set the faction
                        lURussianCavalryObject.gameObject.GetComponent<Unit>().faction = "Coalition";
                        //set the strength value to our read
                        lURussianCavalryObject.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);

                        //activate AI for the game
                        lURussianCavalryObject.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        //set next move and has fired values
                        lURussianCavalryObject.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        lURussianCavalryObject.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);
                        //assign our deployment state and add the unit to the tile
                      
                        newTile.gameObject.GetComponent<Tile>().occupied = true;
                        newTile.gameObject.GetComponent<Tile>().occupant = lURussianCavalryObject.gameObject.GetComponent<Unit>();
                        //we had to save the unit's rotation as a unique serializable object with the 4 floats
                        //which presents the problem of being enclosed in braces, we are just ripping them out
                        string temp = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        lURussianCavalryObject.transform.rotation = new Quaternion((float)Convert.ToDecimal(temp.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[3], CultureInfo.InvariantCulture));

                    }

                    if (line.Split('|')[1].Contains("Art"))
                    {
                        GameObject lURussianArtilleryObject;
                        //retrieve our game object based on the tile name we are loading from
                        GameObject newTile = GameObject.Find(line.Split('|')[3]);
                        //instantiate based on the mold
                        lURussianArtilleryObject = Instantiate(pURussianArtillery);
                        //set position
                        lURussianArtilleryObject.transform.position = newTile.transform.position;

                        lURussianArtilleryObject.gameObject.GetComponent<Unit>().localTile = newTile;
                        //set the faction
                        lURussianArtilleryObject.gameObject.GetComponent<Unit>().faction = "Coalition";
                        //set the strength value to our read
                        lURussianArtilleryObject.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);

                        //activate AI for the game
                        lURussianArtilleryObject.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        //set next move and has fired values
                        lURussianArtilleryObject.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        lURussianArtilleryObject.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);
                        //assign our deployment state and add the unit to the tile
                     
                        newTile.gameObject.GetComponent<Tile>().occupied = true;
                        newTile.gameObject.GetComponent<Tile>().occupant = lURussianArtilleryObject.gameObject.GetComponent<Unit>();
                        //we had to save the unit's rotation as a unique serializable object with the 4 floats
                        //which presents the problem of being enclosed in braces, we are just ripping them out
                        string temp = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        lURussianArtilleryObject.transform.rotation = new Quaternion((float)Convert.ToDecimal(temp.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(temp.Split(',')[3], CultureInfo.InvariantCulture));

                    }
                }
                  

            }

        }



        //end gen map
    }





}
