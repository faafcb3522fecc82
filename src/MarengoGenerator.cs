/*
 * Builds a 10 by 10 hex battlefield in one call. It places the camera, creates one tile per grid
 * cell, names each tile after its row and column, and flags two cover tiles and one scoring tile.
 * On a new game it then spawns both armies onto fixed tiles and links each unit to its tile. On a
 * load it instead reads a pipe-separated save file and rebuilds each unit onto a tile found by
 * name, so the tiles must exist before the load loop runs. A windmill is placed on one tile in
 * both cases.
 */
using System.Globalization;
using System;
using UnityEngine;

/// <summary>
/// Holds no state of its own; all work happens inside GenerateField, driven by the prefabs and the
/// flag the caller passes in.
/// </summary>
public class MarengoGenerator : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public MarengoGenerator()
    {
    }

    /// <summary>
    /// Instantiates the passed prefabs directly. Every tile prefab used needs a Tile component and
    /// every unit prefab a Unit component, because each GetComponent result is dereferenced without
    /// a check. Passing loadedFromSave as true swaps the fixed starting deployment for the save
    /// file, and a missing file makes the StreamReader constructor throw after the whole board is
    /// built.
    /// </summary>
    public void GenerateField(
        GameObject pHexFieldTile, GameObject pHexRiverTile, GameObject pHexRiverbendTile, GameObject pHexBridgeTile,
        GameObject pUAustrianLine, GameObject pUFrenchLine, GameObject pUAustrianArtillery, GameObject pUFrenchArtillery, 
        GameObject pUAustrianCavalry,GameObject pUFrenchCavalry, GameObject pUAustrianGrenadiers, GameObject pUFrenchGuard, 
        GameObject pHousei, GameObject pTree, GameObject pwindmill, GameObject ptreeTile, GameObject pHouseii, GameObject pHouseiii,
        bool loadedFromSave = false)
    {
        // Camera.main needs a camera tagged MainCamera in the scene or this line throws; only the
        // position is changed, and the camera's rotation stays as the scene set it.
        Transform ptrCamera = Camera.main.transform;
        ptrCamera.position = new Vector3(6.4f, 6.2f, -20f);

        // Column spacing: column x sits at x * 1.66 world units, so column 9 lands at 14.94.
        float ofTileDeltaX = 1.66f;
        // Overwritten for every column before it is used, so this starting value never reaches a
        // tile position.
        float ofTileDeltaZ = 0.95f;
        // Rows run toward negative z: row y sits at y * -1.9, so row 9 lands at -17.1.
        float ofOffsetZ = -1.9f;
        // Only the two cover tiles advance this counter, so they turn 60 and 120 degrees and face
        // different ways.
        int iTreeRotationCounter = 60;
        // Each ordinary tile turns 60 degrees more than the one before, giving 60, 120, 180, 240,
        // 300 and 360, which repeats modulo 360; the counter carries across rows instead of
        // restarting per row.
        int iFieldTileRotationCounter = 60;
        // y is the row and x the column, and both stay single digits. That makes y.ToString() +
        // x.ToString() a unique two-character key per cell; row 0, column 7 gives "07".
        for (int y = 0; y < 10; y++)
        {
            for (int x = 0; x < 10; x++)
            {
                //if uneven, offset for uneven height! (because hexagon tiling)
                if (x % 2 == 0)
                {
                    // Even columns sit at the row's base z and odd columns are lifted 0.95, half a
                    // row step. Cell 54 comes out at (6.64, 0, -9.5), and cell 27 at (11.62, 0,
                    // 0.95 - 3.8 = -2.85).
                    ofTileDeltaZ = 0.0f;
                }
                else
                {
                    ofTileDeltaZ = 0.95f;
                }

                // Holds the tile made for this cell; the spawn blocks below copy its position and
                // store it as the unit's localTile.
                GameObject buffer;
                //generate field tile object - between french and austrian initial deployment zone is an trees tile.
                if (y.ToString() + x.ToString() == "74" || y.ToString() + x.ToString() == "25")
                {
                    // Rows are walked in order, so cell 25 is reached before 74 and gets the
                    // 60-degree turn while 74 gets 120. The cover flag is set on the Tile
                    // component.
                    buffer = Instantiate(ptreeTile);
                    buffer.transform.position = new Vector3(x * ofTileDeltaX, 0, ofTileDeltaZ + y * ofOffsetZ); //transform position
                    // The save loader passes this name, such as "oHexTile25", to GameObject.Find,
                    // so saved tile names must match this "oHexTile" plus key pattern exactly.
                    buffer.gameObject.name = "oHexTile" + y.ToString() + x.ToString();
                    buffer.transform.Rotate(new Vector3(0, 0, 0));
                    buffer.GetComponent<Tile>().cover = true;
                    buffer.transform.Rotate(new Vector3(0, iTreeRotationCounter, 0));
                    iTreeRotationCounter = iTreeRotationCounter + 60;
                }

                //victory point on tile 5 : 4
                else if (y.ToString() + x.ToString() == "54")
                {
                    // The scoring cell uses the ordinary field prefab, so only the flags and tag
                    // below set it apart from its neighbours.
                    buffer = Instantiate(pHexFieldTile);
                    buffer.transform.position = new Vector3(x * ofTileDeltaX, 0, ofTileDeltaZ + y * ofOffsetZ); //transform position
                    buffer.gameObject.name = "oHexTile" + y.ToString() + x.ToString();

                    // The victory point tile keeps a fixed -120 degree turn and does not advance
                    // iFieldTileRotationCounter.
                    buffer.transform.Rotate(new Vector3(0, -120, 0));

                    // Marked in three ways: the victoryPoint flag, a value of 100 and the
                    // "VictoryPoint" tag. Unity throws when a tag not defined in the project is
                    // assigned.
                    buffer.gameObject.GetComponent<Tile>().victoryPoint = true;
                    buffer.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                    buffer.gameObject.tag = "VictoryPoint";
                }
                else
                {
                    // Covers the 97 cells that are neither cover nor scoring tiles.
                    buffer = Instantiate(pHexFieldTile);
                    buffer.transform.position = new Vector3(x * ofTileDeltaX, 0, ofTileDeltaZ + y * ofOffsetZ); //transform position
                    buffer.gameObject.name = "oHexTile" + y.ToString() + x.ToString();
                    buffer.transform.Rotate(new Vector3(0, iFieldTileRotationCounter, 0));
                    // Advanced only here, so the cover and scoring tiles leave no gap in the
                    // ordinary tiles' turn sequence.
                    iFieldTileRotationCounter = iFieldTileRotationCounter + 60;
                }

                //if not loaded from a savegame:
                if (!loadedFromSave)
                {
                    //Spawn Coalition Artillery on 42 52
                    if (y.ToString() + x.ToString() == "42" || y.ToString() + x.ToString() == "52")
                    {
                        // Runs only for a new game; on a load these tiles start empty and the save
                        // file fills them later. The keys in these blocks don't overlap, and none
                        // is a cover, scoring or windmill cell, so each tile gets at most one
                        // unit.
                        GameObject objBBuffer = Instantiate(pUAustrianArtillery);
                        objBBuffer.transform.position = buffer.transform.position; //transform position

                        // Links the unit and tile both ways: localTile points at the tile object,
                        // and the tile gets occupied plus occupant. Every spawn block sets all
                        // three together.
                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "Coalition";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        // Coalition units turn +90 degrees about y and French units -90, so the
                        // armies face each other. Coalition units start in columns 1 and 2, French
                        // units in columns 7 and 9.
                        objBBuffer.transform.Rotate(new Vector3(0, 90, 0));

                    }

                    //Spawn Coalition Line on 12, 22, 32, 62,72
                    if (y.ToString() + x.ToString() == "12" || y.ToString() + x.ToString() == "22" || y.ToString() + x.ToString() == "32" || y.ToString() + x.ToString() == "62" || y.ToString() + x.ToString() == "72")
                    {
                        // Five line units down column 2, in rows 1, 2, 3, 6 and 7.
                        GameObject objBBuffer = Instantiate(pUAustrianLine);
                        objBBuffer.transform.position = buffer.transform.position; //transform position

                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "Coalition";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        objBBuffer.transform.Rotate(new Vector3(0, 90, 0));

                    }

                    //Spawn Coalition Grenadiers on 82,92
                    if (y.ToString() + x.ToString() == "82" || y.ToString() + x.ToString() == "92")
                    {
                        // Grenadiers take rows 8 and 9 of column 2, below the line units.
                        GameObject objBBuffer = Instantiate(pUAustrianGrenadiers);
                        objBBuffer.transform.position = buffer.transform.position; //transform position 

                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "Coalition";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        objBBuffer.transform.Rotate(new Vector3(0, 90, 0));
                    }

                    //Spawn Coalition Cavalry on 11, 21
                    if (y.ToString() + x.ToString() == "11" || y.ToString() + x.ToString() == "21")
                    {
                        // Cavalry holds column 1, rows 1 and 2, behind the line units.
                        GameObject objBBuffer = Instantiate(pUAustrianCavalry);
                        objBBuffer.transform.position = buffer.transform.position; //transform position

                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "Coalition";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        objBBuffer.transform.Rotate(new Vector3(0, 90, 0));
                    }

                    //Spawn French Line on 27
                    if (y.ToString() + x.ToString() == "27")
                    {
                        // Key "27" gets its own block, but its setup matches the four French line
                        // units that follow.
                        GameObject objBBuffer = Instantiate(pUFrenchLine);
                        objBBuffer.transform.position = buffer.transform.position; //transform position


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        // The faction string is "France", while the loader picks the French side
                        // by finding "French" in the saved type name.
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "France";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        objBBuffer.transform.Rotate(new Vector3(0, -90, 0));


                    }
                    //Spawn French Line on 49,59, 69, 79
                    if (y.ToString() + x.ToString() == "49" || y.ToString() + x.ToString() == "59" || y.ToString() + x.ToString() == "69" || y.ToString() + x.ToString() == "79")
                    {
                        // Four French line units fill column 9, rows 4 to 7.
                        GameObject objBBuffer = Instantiate(pUFrenchLine);
                        objBBuffer.transform.position = buffer.transform.position; //transform position


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "France";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        objBBuffer.transform.Rotate(new Vector3(0, -90, 0));


                    }


                    //Spawn French Guard on 07 17
                    if (y.ToString() + x.ToString() == "07" || y.ToString() + x.ToString() == "17")
                    {
                        // Guard units take rows 0 and 1 of column 7.
                        GameObject objBBuffer = Instantiate(pUFrenchGuard);
                        objBBuffer.transform.position = buffer.transform.position; //transform position 


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "France";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        objBBuffer.transform.Rotate(new Vector3(0, -90, 0));
                    }

                    //Spawn French Artillery on 47 57
                    if (y.ToString() + x.ToString() == "47" || y.ToString() + x.ToString() == "57")
                    {
                        // French artillery takes rows 4 and 5 of column 7, level with the
                        // Coalition guns in rows 4 and 5 of column 2.
                        GameObject objBBuffer = Instantiate(pUFrenchArtillery);
                        objBBuffer.transform.position = buffer.transform.position; //transform position


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "France";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        objBBuffer.transform.Rotate(new Vector3(0, -90, 0));
                    }

                    //Spawn French Cavalry on 77 87 97
                    if (y.ToString() + x.ToString() == "77" || y.ToString() + x.ToString() == "87" || y.ToString() + x.ToString() == "97")
                    {
                        // French cavalry takes rows 7 to 9 of column 7.
                        GameObject objBBuffer = Instantiate(pUFrenchCavalry);
                        objBBuffer.transform.position = buffer.transform.position; //transform position


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "France";

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        objBBuffer.transform.Rotate(new Vector3(0, -90, 0));
                    }
                }

                //Spawn Windmill (POI)
                if (y.ToString() + x.ToString() == "18")
                {
                    // Placed on cell 18 in both new and loaded games, with no rotation. The tile
                    // is marked occupied but its occupant is never set, so units see it as blocked
                    // without a Unit to query.
                    GameObject objBBuffer = Instantiate(pwindmill);
                    objBBuffer.transform.position = buffer.transform.position; //transform position

                    buffer.GetComponent<Tile>().occupied = true;
                }
            }
        }

        //check if loadFromSave
        if (loadedFromSave)
        {
            //read savedata and generate
            string path = Application.persistentDataPath + "/savedata.txt";

            using System.IO.StreamReader sr = new System.IO.StreamReader(path);

            // Reads the save file one line at a time. Each unit line splits on '|' into fields: 0
            // is a marker, 1 the unit type, 2 the strength, 3 the tile name, 4 the rotation, 5 the
            // turns to wait and 6 the fired flag.
            while (!sr.EndOfStream)
            {
                // Set again for each unit line to the tile found by name, never to a grid cell
                // from the loop above.
                GameObject buffer;
                // A line whose first field contains 'H' is skipped before field 1 is read, so such
                // lines may hold a single field. Any other line, an empty one included, needs all
                // seven fields or the indexing throws.
                string line = sr.ReadLine(); //read one line
                //skip config/game turn & stance saving lines
                if (line.Split('|')[0].Contains("H"))
                {
                    //skip
                }
                else if (line.Split('|')[1].Contains("French")) //else, if french
                {
                    // The French branch runs when field 1 contains "French"; every other
                    // non-skipped line is rebuilt as Coalition. Here "Guard" chooses the guard
                    // prefab, and any other type with "Line" becomes line infantry.
                    if (line.Split('|')[1].Contains("Line") || line.Split('|')[1].Contains("Guard")) //if french line or guard
                    {
                        // Find returns null when no active object has that name, and the next line
                        // would then throw. The name, such as "oHexTile49", must belong to a tile
                        // created above.
                        buffer = GameObject.Find(line.Split('|')[3]); //find loc
                        GameObject objBBuffer;
                        // The prefab is chosen by the same substring test that admitted the line:
                        // "Guard" wins, otherwise the French line prefab.
                        objBBuffer = Instantiate(line.Split('|')[1].Contains("Guard") ? pUFrenchGuard : pUFrenchLine); //buffer set unit to pos and values
                        objBBuffer.transform.position = buffer.transform.position; //transform position


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "France";

                        // Strength and turns to wait come from fields 2 and 5 through
                        // Convert.ToInt32. The fired flag in field 6 must read "True" or "False",
                        // in any letter case.
                        objBBuffer.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);
                        // Every loaded unit is put in offensive stance; no field in the line can
                        // change this.
                        objBBuffer.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        objBBuffer.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        objBBuffer.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        // Field 4 loses its parentheses and splits on commas into x, y, z and w.
                        // Each part parses with the invariant culture, so '.' is the decimal mark;
                        // "(0.0, 0.7, 0.0, 0.7)" yields 0.0, 0.7, 0.0, 0.7, since decimal parsing
                        // accepts the leading spaces.
                        string tretwa = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        // The four parsed components go straight into the Quaternion constructor
                        // in x, y, z, w order, which does not normalise them.
                        objBBuffer.transform.rotation = new Quaternion((float)Convert.ToDecimal(tretwa.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[1], CultureInfo.InvariantCulture),
                            (float)Convert.ToDecimal(tretwa.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[3], CultureInfo.InvariantCulture));
                    }
                    // Cavalry types are recognised by the substring "Cav" in field 1.
                    if (line.Split('|')[1].Contains("Cav")) //if french cavalry
                    {
                        buffer = GameObject.Find(line.Split('|')[3]); //find loc
                        GameObject objBBuffer;
                        // Fields are applied as for the line units: strength, stance, wait, fired,
                        // tile link and rotation.
                        objBBuffer = Instantiate(pUFrenchCavalry); //buffer set unit to pos and values
                        objBBuffer.transform.position = buffer.transform.position; //transform position

                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "France";

                        objBBuffer.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);
                        objBBuffer.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        objBBuffer.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        objBBuffer.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        string tretwa = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        objBBuffer.transform.rotation = new Quaternion((float)Convert.ToDecimal(tretwa.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[1], CultureInfo.InvariantCulture),
                            (float)Convert.ToDecimal(tretwa.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[3], CultureInfo.InvariantCulture));
                    }
                    // Artillery types are recognised by the substring "Art".
                    if (line.Split('|')[1].Contains("Art")) //if french artillery
                    {
                        buffer = GameObject.Find(line.Split('|')[3]); //find loc
                        GameObject objBBuffer;
                        objBBuffer = Instantiate(pUFrenchArtillery); //buffer set unit to pos and values
                        objBBuffer.transform.position = buffer.transform.position; //transform position


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "France";

                        objBBuffer.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);
                        objBBuffer.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        objBBuffer.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        objBBuffer.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        // Same rotation parsing as above; a field with fewer than four
                        // comma-separated parts throws here.
                        string tretwa = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        objBBuffer.transform.rotation = new Quaternion((float)Convert.ToDecimal(tretwa.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[1], CultureInfo.InvariantCulture),
                            (float)Convert.ToDecimal(tretwa.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[3], CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    //if austrian line
                    if (line.Split('|')[1].Contains("Line") || line.Split('|')[1].Contains("Grenadiers"))
                    {
                        // Any type containing "Line" or "Grenadiers" lands here; "Grenadiers"
                        // selects the grenadier prefab, otherwise Coalition line infantry.
                        buffer = GameObject.Find(line.Split('|')[3]); //find loc
                        GameObject objBBuffer;
                        objBBuffer = Instantiate(line.Split('|')[1].Contains("Grenadiers") ? pUAustrianGrenadiers : pUAustrianLine); //buffer set unit to pos and values
                        objBBuffer.transform.position = buffer.transform.position; //transform position

                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        // Loaded Coalition units take the faction string "Coalition", matching
                        // what the fresh deployment assigns.
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "Coalition";

                        objBBuffer.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);
                        objBBuffer.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        objBBuffer.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        objBBuffer.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        string tretwa = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        objBBuffer.transform.rotation = new Quaternion((float)Convert.ToDecimal(tretwa.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[1], CultureInfo.InvariantCulture),
                            (float)Convert.ToDecimal(tretwa.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[3], CultureInfo.InvariantCulture));
                    }
                    // Coalition cavalry is recognised by "Cav", exactly as on the French side.
                    if (line.Split('|')[1].Contains("Cav")) //if austrian cavalry
                    {
                        buffer = GameObject.Find(line.Split('|')[3]); //find loc
                        GameObject objBBuffer;
                        // Unlike the fresh deployment, no +90 turn is applied; the saved
                        // quaternion sets the facing.
                        objBBuffer = Instantiate(pUAustrianCavalry); //buffer set unit to pos and values
                        objBBuffer.transform.position = buffer.transform.position; //transform position


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "Coalition";

                        objBBuffer.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);
                        objBBuffer.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        objBBuffer.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        objBBuffer.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        string tretwa = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        objBBuffer.transform.rotation = new Quaternion((float)Convert.ToDecimal(tretwa.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[1], CultureInfo.InvariantCulture),
                            (float)Convert.ToDecimal(tretwa.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[3], CultureInfo.InvariantCulture));
                    }
                    // Coalition artillery is recognised by "Art".
                    if (line.Split('|')[1].Contains("Art")) //if austrian artillery
                    {
                        buffer = GameObject.Find(line.Split('|')[3]); //find loc
                        GameObject objBBuffer;
                        // The tile found by name in field 3 supplies this unit's position and
                        // becomes its localTile.
                        objBBuffer = Instantiate(pUAustrianArtillery); //buffer set unit to pos and values
                        objBBuffer.transform.position = buffer.transform.position; //transform position


                        objBBuffer.gameObject.GetComponent<Unit>().localTile = buffer;
                        objBBuffer.gameObject.GetComponent<Unit>().faction = "Coalition";

                        objBBuffer.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(line.Split('|')[2]);
                        objBBuffer.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        objBBuffer.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(line.Split('|')[5]);
                        objBBuffer.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(line.Split('|')[6]);

                        buffer.gameObject.GetComponent<Tile>().occupied = true;
                        buffer.gameObject.GetComponent<Tile>().occupant = objBBuffer.gameObject.GetComponent<Unit>();
                        string tretwa = line.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        // The saved rotation replaces whatever facing the prefab had, so the unit
                        // faces exactly as it did when saved.
                        objBBuffer.transform.rotation = new Quaternion((float)Convert.ToDecimal(tretwa.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[1], CultureInfo.InvariantCulture),
                            (float)Convert.ToDecimal(tretwa.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(tretwa.Split(',')[3], CultureInfo.InvariantCulture));
                    }
                }
            }
            // The file is closed after every line has been read, or by the using declaration when a
            // line throws.
            sr.Close();
        }
    }
}
