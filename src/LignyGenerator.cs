/*
 * Builds a fixed 10 by 10 hex battlefield in the Unity scene from prefabs, then places units on
 * it. Units go either on hard-coded starting tiles for a new game or on tiles read back from a
 * save file. GenerateField walks the grid row by row and picks a tile prefab for each cell by a
 * two-character key made of the row and column digits. It positions each tile in staggered
 * columns. Units, houses and the victory point attach to the tile just created in the same pass,
 * so a unit and its tile reference each other. When loading from a save, the whole grid is built
 * first and units come afterwards, because saved units find their tile by its GameObject name.
 */
using System.Globalization;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.PlayerLoop;

/// <summary>
/// The Start and Update hooks are empty, so nothing runs per frame; all scene building happens only
/// when another script calls GenerateField.
/// </summary>
public class LignyGenerator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Instantiates every tile, unit and house for the scenario by cloning the prefab parameters
    /// with Instantiate. Unit prefabs need a Unit component and tile prefabs a Tile component
    /// wherever GetComponent is used, since the results are not null-checked. Each call adds a
    /// complete new set of objects to the scene, so two calls leave two overlapping boards. Passing
    /// loadedFromSave as true skips the hard-coded unit placement and rebuilds units from
    /// savedata.txt instead.
    /// </summary>
    public void GenerateField(GameObject pHexFieldTile, GameObject pHexRiverTile, GameObject pHexRiverbendTile, 
                              GameObject pHexBridgeTile,  GameObject pUPrussianLine,  GameObject pUFrenchLine,  GameObject pUPrussianArtillery,  
                              GameObject pUFrenchArtillery,  GameObject pUPrussianCavalry,  GameObject pUFrenchCavalry,  GameObject pUPrussianGrenadiers, 
                              GameObject pUFrenchGuard,  GameObject pHousei, GameObject pTree,  GameObject pwindmill, GameObject ptreeTile, GameObject pHouseii, GameObject pHouseiii,
                              bool loadedFromSave = false)
    {

        // Camera.main looks up the camera tagged MainCamera; without one it is null and this line
        // throws before any tile is built. The position is fixed, so the framing suits this 10 by
        // 10 layout only.
        Camera.main.transform.position = new Vector3(6.4f, 6.2f, -20);

        //generate the field
        float  vSpacingX = 1.66f;
        // This starting value is never read: the column-parity check inside the loop overwrites it
        // before every use.
        float  vSpacingZ = 0.95f;
        // Each row moves 1.9 units along negative z, twice the 0.95 shift given to odd columns, so
        // odd columns sit half a row toward row 0 and the columns interlock like hexagons.
        // Example: row 5, column 1 lands at x = 1 × 1.66 = 1.66, z = 0.95 + 5 × -1.9 = -8.55.
        float  offsetZ = -1.9f;
        // Running yaw for tree tiles, raised by 60 after each one; in visiting order 27, 28, 37
        // they get 60, 120 and 180 degrees.
        int vRotationTreeInitialValue = 60;
        // Running yaw shared by house ii and house iii; the house blocks below show the values
        // each receives.
        int vRotationHouseInitialValue = 60;
        // Running yaw for plain ground tiles, raised by 60 after each one, so rotations cycle
        // through the six hex orientations: cell 00 gets 60, 01 gets 120, 02 gets 180, and the
        // seventh ground tile is back to an effective 60. The int grows without wrapping, but at
        // most 100 tiles keep it far from overflow.
        int vRotationInitialValue = 60;

        // Rows run outer and columns inner, so cells are visited 00, 01 ... 09, 10 ...; this order
        // decides what the running rotation counters hand out and which house reads the house
        // counter first.
        for (int rows = 0; rows < 10; rows++)
        {
            // Every comparison below uses rows.ToString() + cols.ToString() as a cell key, e.g.
            // row 4, column 0 gives "40". The key stays unique only while both indices are single
            // digits; on a larger grid row 1 column 11 and row 11 column 1 would both give "111".
            for (int cols = 0; cols < 10; cols++)
            {
                // Even columns get no z shift and odd columns get 0.95, which produces the
                // staggered hex layout.
                if (cols % 2 == 0)
                {
                    vSpacingZ = 0.0f;
                }
                else
                {
                    vSpacingZ = 0.95f;
                }

                // Holds the tile from whichever branch of the if-else chain runs; the chain ends
                // in an unconditional else, so it is set before the unit, victory-point and house
                // blocks use it as their anchor.
                GameObject vCloneTile;

                //river
                if ((rows.ToString() + cols.ToString()) == "40"
                   || (rows.ToString() + cols.ToString()) == "51" ||
                    (rows.ToString() + cols.ToString()) == "63")
                {
                    // River cells 40, 51 and 63 use the straight river prefab turned -60 degrees;
                    // cells 66, 58 and 59 below use the same prefab turned +60, so the two groups
                    // differ only in which way the piece faces.
                    vCloneTile = Instantiate(pHexRiverTile);
                    vCloneTile.transform.position = new Vector3(cols * vSpacingX, 0, vSpacingZ + rows * offsetZ);
                    // River tiles are named oRiverTile plus the key rather than oHexTile, so any
                    // lookup of tiles by name has to use this prefix for these cells.
                    vCloneTile.gameObject.name = "oRiverTile" + rows.ToString() + cols.ToString();
                    vCloneTile.transform.Rotate(new Vector3(0, -60, 0));
                    // River cells are marked occupied with no occupant Unit set, the same state
                    // the house blocks give their tiles.
                    vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                }
                else if ((rows.ToString() + cols.ToString()) == "66"
                         || (rows.ToString() + cols.ToString()) == "58" ||
                         (rows.ToString() + cols.ToString()) == "59")
                {
                    vCloneTile = Instantiate(pHexRiverTile);
                    vCloneTile.transform.position = new Vector3(cols * vSpacingX, 0, vSpacingZ + rows * offsetZ);
                    vCloneTile.gameObject.name = "oRiverTile" + rows.ToString() + cols.ToString();
                    vCloneTile.transform.Rotate(new Vector3(0, 60, 0));
                    vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                }
                else if ((rows.ToString() + cols.ToString()) == "75")
                {
                    // Cell 75 alone gets the riverbend prefab, turned -120 degrees.
                    vCloneTile = Instantiate(pHexRiverbendTile);
                    vCloneTile.transform.position = new Vector3(cols * vSpacingX, 0, vSpacingZ + rows * offsetZ);
                    vCloneTile.gameObject.name = "oRiverBendTile" + rows.ToString() + cols.ToString();
                    vCloneTile.transform.Rotate(new Vector3(0, -120, 0));
                    vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                }
                else if ((rows.ToString() + cols.ToString()) == "31" || 
                    (rows.ToString() + cols.ToString()) == "22" || 
                    (rows.ToString() + cols.ToString()) == "20"|| 
                    (rows.ToString() + cols.ToString()) == "21" || 
                    (rows.ToString() + cols.ToString()) == "12" ||
                    (rows.ToString() + cols.ToString()) == "10"||
                      (rows.ToString() + cols.ToString()) == "11")
                {
                    // Cells 31, 22, 20, 21, 12, 10 and 11 reuse the ground prefab but are lifted
                    // and tinted; they all take a fixed -120 and don't advance the ground rotation
                    // counter.
                    vCloneTile = Instantiate(pHexFieldTile);
                    // The 0.25 y offset is the only height difference on the board; units placed
                    // later copy the tile position, so units on these cells stand at the same
                    // height.
                    vCloneTile.transform.position = new Vector3(cols * vSpacingX, 0.25f, vSpacingZ + rows * offsetZ);
                    vCloneTile.gameObject.name = "oHexTile" + rows.ToString() + cols.ToString();
                    vCloneTile.transform.Rotate(new Vector3(0, -120, 0));
                   
                    // Renderer.material gives this renderer its own material instance, so setting
                    // the colour greys only this tile, not every tile sharing the prefab's
                    // material. Only the first MeshRenderer found on the tile or its children is
                    // tinted.
                    vCloneTile.GetComponentInChildren<MeshRenderer>().material.color = Color.grey;
                }
      
                //bridge
                else if ((rows.ToString() + cols.ToString()) == "52" ||
                     (rows.ToString() + cols.ToString()) == "64")
                {
                    // Bridges on 52 and 64 face -60 like the first river group, and 67 below faces
                    // +60 like the second; this code does not set occupied on bridge tiles, unlike
                    // river tiles.
                    vCloneTile = Instantiate(pHexBridgeTile);
                    vCloneTile.transform.position = new Vector3(cols * vSpacingX, 0, vSpacingZ + rows * offsetZ);
                    vCloneTile.gameObject.name = "oHexTile" + rows.ToString() + cols.ToString();
                    vCloneTile.transform.Rotate(new Vector3(0, -60, 0));
                   
                }
                else if ((rows.ToString() + cols.ToString()) == "67")
                {
                    vCloneTile = Instantiate(pHexBridgeTile);
                    vCloneTile.transform.position = new Vector3(cols * vSpacingX, 0, vSpacingZ + rows * offsetZ);
                    vCloneTile.gameObject.name = "oHexTile" + rows.ToString() + cols.ToString();
                    vCloneTile.transform.Rotate(new Vector3(0, 60, 0));
                    
                }

                //tree tiles
                else if ((rows.ToString() + cols.ToString()) == "27" ||
                   (rows.ToString() + cols.ToString()) == "37" ||
                    (rows.ToString() + cols.ToString()) == "28")
                {
                    // Tree tiles take their yaw from the running tree counter rather than a fixed
                    // value.
                    vCloneTile = Instantiate(ptreeTile);
                    vCloneTile.transform.position = new Vector3(cols * vSpacingX, 0, vSpacingZ + rows * offsetZ);
                    vCloneTile.gameObject.name = "oHexTile" + rows.ToString() + cols.ToString();
                    vCloneTile.transform.Rotate(new Vector3(0, 0, 0));
                    // cover is set only here, so the three tree cells are the only tiles this
                    // method flags with cover.
                    vCloneTile.transform.GetComponent<Tile>().cover = true;
                    vCloneTile.transform.Rotate(new Vector3(0, vRotationTreeInitialValue, 0));
                    // After the third tree tile the counter stands at 240 and is not read again.
                    vRotationTreeInitialValue = vRotationTreeInitialValue + 60;


                }

                //ground tiles
                else
                {
                    // Any cell not matched above becomes a plain ground tile. Its yaw comes from
                    // the ground counter, so its rotation depends on how many plain cells were
                    // visited before it.
                    vCloneTile = Instantiate(pHexFieldTile);
                    vCloneTile.transform.position = new Vector3(cols * vSpacingX, 0, vSpacingZ + rows * offsetZ);
                    vCloneTile.gameObject.name = "oHexTile" + rows.ToString() + cols.ToString();
                    vCloneTile.transform.Rotate(new Vector3(0, vRotationInitialValue, 0));
                    // Only plain ground cells advance this counter; every special cell above
                    // leaves it unchanged.
                    vRotationInitialValue = vRotationInitialValue + 60;
                }
                                
                    //don't load units here if loading from save.
                    if (!loadedFromSave)
                    {
                        //prussian artillery
                        if ((rows.ToString() + cols.ToString()) == "49" || (rows.ToString() + cols.ToString()) == "31")
                        {


                            // In the fresh-game placement, every block is an independent if keyed
                            // on the same cell string, and each spawns its unit on the tile just
                            // created. Artillery goes on 49 and on 31, which is one of the raised
                            // grey cells.
                            GameObject vClone = Instantiate(pUPrussianArtillery);
                            // Copying the tile position puts the unit on the hex centre, including
                            // the 0.25 height of raised tiles.
                            vClone.transform.position = vCloneTile.transform.position;
                            // localTile stores the tile GameObject, while the tile's occupant
                            // stores the Unit component; the two tile assignments below complete
                            // the link in both directions.
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "Coalition";

                            // occupied and occupant are both written so that a tile with a unit is
                            // flagged and also knows which unit it holds.
                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();

                            // Both artillery cells share this block, so the facing is chosen per
                            // cell: 150 degrees on 49 and 180 on 31.
                            if ((rows.ToString() + cols.ToString()) == "49")
                            {
                                vClone.transform.Rotate(new Vector3(0, 150, 0));
                            }
                            else if ((rows.ToString() + cols.ToString()) == "31")
                            {
                                vClone.transform.Rotate(new Vector3(0, 180, 0));
                            }

                        }

                        //prussians 
                        if ((rows.ToString() + cols.ToString()) == "56" || (rows.ToString() + cols.ToString()) == "48")
                        {
                            //rotation, prefabs, name, faction, vCloneTile
                            GameObject vClone = Instantiate(pUPrussianLine);
                            // Line infantry on 56 and 48 both face 150 degrees. Cell 56 is also
                            // the victory-point tile set further down, so in a new game that tile
                            // starts occupied.
                            vClone.transform.position = vCloneTile.transform.position;
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "Coalition";

                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();

                            vClone.transform.Rotate(new Vector3(0, 150, 0));
                        }

                        // Line infantry on 54 and 42 face -120 degrees, the same facing as the
                        // cavalry on 55 and 43.
                        if ((rows.ToString() + cols.ToString()) == "54" || (rows.ToString() + cols.ToString()) == "42")
                        {
                            //rotation, prefabs, name, faction, vCloneTile
                            GameObject vClone = Instantiate(pUPrussianLine);
                            vClone.transform.position = vCloneTile.transform.position;
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "Coalition";

                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();
                            vClone.transform.Rotate(new Vector3(0, -120, 0));
                        }

                        // Line infantry on 12 and 02 face 180 degrees; 12 is a raised grey cell
                        // and 02 a plain ground tile.
                        if ((rows.ToString() + cols.ToString()) == "12" || (rows.ToString() + cols.ToString()) == "02")
                        {
                            //rotation, prefabs, name, faction, vCloneTile
                            GameObject vClone = Instantiate(pUPrussianLine);
                            vClone.transform.position = vCloneTile.transform.position;
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "Coalition";

                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();
                            vClone.transform.Rotate(new Vector3(0, 180, 0));
                        }

                        //prussian biacks
                        if ((rows.ToString() + cols.ToString()) == "55" || (rows.ToString() + cols.ToString()) == "43")
                        {
                            //rotation, prefabs, name, faction, vCloneTile
                            GameObject vClone = Instantiate(pUPrussianCavalry);
                            // Cavalry on 55 and 43, facing -120 degrees.
                            vClone.transform.position = vCloneTile.transform.position; //must align with hex!
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "Coalition";

                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();
                            vClone.transform.Rotate(new Vector3(0, -120, 0));
                        }


                        //french lines
                        if ((rows.ToString() + cols.ToString()) == "97" || (rows.ToString() + cols.ToString()) == "89" || (rows.ToString() + cols.ToString()) == "88")
                        {

                            // French line on 97, 89 and 88 face -60 degrees, while the other
                            // French units in this method face 30.
                            GameObject vClone = Instantiate(pUFrenchLine);
                            vClone.transform.position = vCloneTile.transform.position;
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            // French units get the faction string "France" and Prussian ones
                            // "Coalition"; the save loader below branches on the unit type text in
                            // the file, not on this string.
                            vClone.gameObject.GetComponent<Unit>().faction = "France";
                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();
                            vClone.transform.Rotate(new Vector3(0, -60, 0));
                        }

                        // French line on 81 and 70, facing 30 degrees.
                        if ((rows.ToString() + cols.ToString()) == "81" || (rows.ToString() + cols.ToString()) == "70")
                        {

                            GameObject vClone = Instantiate(pUFrenchLine);
                            vClone.transform.position = vCloneTile.transform.position;
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "France";
                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();
                            vClone.transform.Rotate(new Vector3(0, 30, 0));
                        }

                        if ((rows.ToString() + cols.ToString()) == "93")
                        {

                            // Cell 93 gets the guard prefab; apart from the prefab it is set up
                            // exactly like a line unit.
                            GameObject vClone = Instantiate(pUFrenchGuard);
                            vClone.transform.position = vCloneTile.transform.position;
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "France";
                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();
                            vClone.transform.Rotate(new Vector3(0, 30, 0));
                        }
                        //french artillery
                        if ((rows.ToString() + cols.ToString()) == "82" || (rows.ToString() + cols.ToString()) == "95")
                        {
                            // French artillery on 82 and 95, facing 30 degrees.
                            GameObject vClone = Instantiate(pUFrenchArtillery);
                            vClone.transform.position = vCloneTile.transform.position; //must align with hex!
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "France";
                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();
                            vClone.transform.Rotate(new Vector3(0, 30, 0));
                        }
                        //french biacks
                        if ((rows.ToString() + cols.ToString()) == "91" || (rows.ToString() + cols.ToString()) == "92")
                        {


                            GameObject vClone = Instantiate(pUFrenchCavalry);
                            vClone.transform.position = vCloneTile.transform.position; //must align with hex!!
                            // This block writes the tile fields before the unit fields; the order
                            // makes no difference because both objects were just created and
                            // nothing reads them in between.
                            vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                            vCloneTile.gameObject.GetComponent<Tile>().occupant = vClone.gameObject.GetComponent<Unit>();
                            vClone.gameObject.GetComponent<Unit>().localTile = vCloneTile;
                            vClone.gameObject.GetComponent<Unit>().faction = "France";
                            vClone.transform.Rotate(new Vector3(0, 30, 0));
                        }
                    }
                                
                    //add victory point to tile #56
                    if ((rows.ToString() + cols.ToString()) == "56")
                    {
                        // This runs whether or not the game is loaded from a save, so the grid
                        // pass itself recreates the victory point on 56 rather than reading it
                        // from the file.
                        vCloneTile.gameObject.GetComponent<Tile>().victoryPoint = true;
                        // The value is fixed at 100, and 56 is the only cell this method makes a
                        // victory point.
                        vCloneTile.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                        //used when save is toggled to recreate victory points
                        vCloneTile.gameObject.tag = "VictoryPoint";
                    }

                    //draw house i in certain tiles
                    if ((rows.ToString() + cols.ToString()) == "65")
                    {

                    // House i on 65 keeps the prefab's own rotation and neither reads nor changes
                    // the house counter.
                    var vClone = Instantiate(pHousei);
                    vClone.transform.position = vCloneTile.transform.position;

                    // House tiles are marked occupied but get no occupant, so they hold no Unit.
                    vCloneTile.gameObject.GetComponent<Tile>().occupied = true;


                }
                    //draw house ii
                    if ((rows.ToString() + cols.ToString()) == "53")
                    {
                        var vClone = Instantiate(pHouseii);
                        vClone.transform.position = vCloneTile.transform.position;
                        vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                        // Row 5 is visited before row 6, and column 3 before column 7, so house ii
                        // on 53 reads the counter first and turns by its initial 60 degrees.
                        vClone.transform.Rotate(new Vector3(0, vRotationHouseInitialValue, 0));
                        // After house ii the counter drops from 60 to 30.
                        vRotationHouseInitialValue = vRotationHouseInitialValue + -30;
                    }


                    //draw house iii
                    if ((rows.ToString() + cols.ToString()) == "57")
                    {

                    var vClone = Instantiate(pHouseiii);
                        vClone.transform.position = vCloneTile.transform.position;
                        vCloneTile.gameObject.GetComponent<Tile>().occupied = true;
                        // House iii on 57 therefore turns 30 degrees, the value left by house ii's
                        // decrement.
                        vClone.transform.Rotate(new Vector3(0, vRotationHouseInitialValue, 0));
                        // This leaves the counter at -30, which nothing reads afterwards in this
                        // call.
                        vRotationHouseInitialValue = vRotationHouseInitialValue + -60;
                    }             
            }

        }


        //if loadedFromSave == true, build the save file and create units accordingly

        if (loadedFromSave)
        {
            //load save file
            string filePath = Application.persistentDataPath + "/savedata.txt";
            using StreamReader rInputStream = new StreamReader(filePath);
            // Each line of savedata.txt is one record. If the file is missing, the StreamReader
            // constructor throws FileNotFoundException after the grid exists but before any unit
            // is created. The using declaration disposes the reader when the enclosing if block
            // ends.
            while (!rInputStream.EndOfStream)
            {

                //Line data is as follows:         
                //unitID | faction | strength | startingTileID | Rotation | bTurnUsed | bFired
                GameObject vClone;
                // Fields are pipe-separated and every use re-splits the line. A line with fewer
                // than seven fields throws IndexOutOfRangeException at the first missing index; an
                // empty line already fails at index 1.
                string line = rInputStream.ReadLine();


                //if it is a tile -- just skip this line entirely, as we only wish to generate units here.
                if(line.Split('|')[0].Contains("H"))
                { 
                    // The check is a case-sensitive substring test on field 0, so any ID
                    // containing a capital H counts as a tile record and is skipped; tiles come
                    // only from the grid pass.
                    continue;
                }              

                //if unit is french, load state of french pieces
                if (line.Split('|')[1].Contains("French"))
                {
                    // Field 1 carries the unit type. In the French branch, "Line" or "Guard" leads
                    // here, and the ternary below picks the guard prefab when "Guard" is present
                    // and the line prefab otherwise. The Line, Cav and Art checks are separate
                    // ifs, so a type matching more than one of them would spawn more than one
                    // unit.
                    if (line.Split('|')[1].Contains("Line") || line.Split('|')[1].Contains("Guard"))
                    {
                        //calculate rotation by spliting and trimming and ignore parentheses.
                        var rotationTrim = (line.Split('|')[4]).Replace("(", string.Empty)
                                                               .Replace(")", string.Empty);

                        // Field 3 is a tile's GameObject name such as oHexTile56. This lookup only
                        // works because the grid loop has already created and named every tile. If
                        // no object has that name, Find returns null and the next line throws.
                        vClone = GameObject.Find(line.Split('|')[3]);

                        var newVClone = Instantiate(line.Split('|')[1].Contains("Guard") ? pUFrenchGuard : pUFrenchLine);
                        // The unit snaps to the found tile's position, so only the tile name in
                        // the record decides where it stands.
                        newVClone.transform.position = vClone.transform.position;
                        newVClone.gameObject.GetComponent<Unit>().localTile = vClone;
                        newVClone.gameObject.GetComponent<Unit>().faction = "France";
                        // The saved strength replaces the prefab's value; Convert.ToInt32 throws
                        // FormatException on non-numeric text.
                        newVClone.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(line.Split('|')[2]);                                         
                        // Every unit restored from a save gets offensive stance switched on,
                        // whatever the record says; fresh units from the loop above keep the
                        // prefab's value.
                        newVClone.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        // Field 5 is parsed as an integer into turnsToWaitUntilNextMove, so the
                        // file must hold a whole number in this position.
                        newVClone.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(line.Split('|')[5]);
                        // Convert.ToBoolean accepts "True" or "False" in any letter case and
                        // throws FormatException on anything else, such as "1".
                        newVClone.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(line.Split('|')[6]);
                        

                        // Restores the two-way link between tile and unit, as the fresh-game
                        // blocks do.
                        vClone.gameObject.GetComponent<Tile>().occupied = true;
                        vClone.gameObject.GetComponent<Tile>().occupant = newVClone.gameObject.GetComponent<Unit>();

                       
                        // The components are parsed with Convert.ToDecimal in the invariant culture,
                        // the number format of the file, and the decimal is then narrowed to float.
                        newVClone.transform.rotation = new Quaternion(
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[0], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[1], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[2], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[3], CultureInfo.InvariantCulture)
                                                                      );
                    }

                    //biack
                    if (line.Split('|')[1].Contains("Cav"))
                    {
                        //calculate rotation by spliting and trimming and ignore parentheses.
                        var rotationTrim = (line.Split('|')[4]).Replace("(", string.Empty)
                                                               .Replace(")", string.Empty);

                        // Cavalry record: same field layout and steps as the line branch above,
                        // with the French cavalry prefab.
                        vClone = GameObject.Find(line.Split('|')[3]);

                        var newVClone = Instantiate(pUFrenchCavalry);
                        newVClone.transform.position = vClone.transform.position;
                        newVClone.gameObject.GetComponent<Unit>().localTile = vClone;
                        newVClone.gameObject.GetComponent<Unit>().faction = "France";
                        newVClone.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(line.Split('|')[2]);
                        newVClone.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        newVClone.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(line.Split('|')[5]);
                        newVClone.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(line.Split('|')[6]);

                        vClone.gameObject.GetComponent<Tile>().occupied = true;
                        vClone.gameObject.GetComponent<Tile>().occupant = newVClone.gameObject.GetComponent<Unit>();


                        // The quaternion takes x, y, z, w in the order of the four comma-separated
                        // values. For a field "(0, 0.5, 0, 0.87)", stripping the parentheses
                        // leaves "0, 0.5, 0, 0.87", which splits into four strings; the decimal
                        // parse accepts their leading spaces. Fewer than four values throws
                        // IndexOutOfRangeException.
                        newVClone.transform.rotation = new Quaternion(
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[0], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[1], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[2], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[3], CultureInfo.InvariantCulture)
                                                                      );
                    }

                    //artillery
                    if (line.Split('|')[1].Contains("Art"))
                    {
                        //calculate rotation by spliting and trimming and ignore parentheses.
                        var rotationTrim = (line.Split('|')[4]).Replace("(", string.Empty)
                                                               .Replace(")", string.Empty);

                        // Artillery record, restored by the same steps with the French artillery
                        // prefab.
                        vClone = GameObject.Find(line.Split('|')[3]);

                        var newVClone = Instantiate(pUFrenchArtillery);
                        newVClone.transform.position = vClone.transform.position;
                        newVClone.gameObject.GetComponent<Unit>().localTile = vClone;
                        newVClone.gameObject.GetComponent<Unit>().faction = "France";
                        newVClone.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(line.Split('|')[2]);
                        newVClone.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        newVClone.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(line.Split('|')[5]);
                        newVClone.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(line.Split('|')[6]);

                        vClone.gameObject.GetComponent<Tile>().occupied = true;
                        vClone.gameObject.GetComponent<Tile>().occupant = newVClone.gameObject.GetComponent<Unit>();

                        newVClone.transform.rotation = new Quaternion(
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[0], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[1], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[2], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[3], CultureInfo.InvariantCulture)
                                                                      );
                    }
 
                }

                //load from saved coalition {rotation} 
                else
                {
                    // Every record whose field 1 lacks "French" lands in this branch and uses the
                    // Prussian prefabs with faction "Coalition". A type containing "Guard" but
                    // none of Line, Cav or Art creates nothing here.
                    if (line.Split('|')[1].Contains("Line"))
                    {
                        //calculate rotation by spliting and trimming and ignore parentheses.
                        var rotationTrim = (line.Split('|')[4]).Replace("(", string.Empty)
                                                               .Replace(")", string.Empty);


                        // Same lookup of the tile by its saved name as in the French branch; the
                        // tile must already exist from the grid pass.
                        vClone = GameObject.Find(line.Split('|')[3]);

                        var newVClone = Instantiate(pUPrussianLine);
                        newVClone.transform.position = vClone.transform.position;
                        newVClone.gameObject.GetComponent<Unit>().localTile = vClone;
                        newVClone.gameObject.GetComponent<Unit>().faction = "Coalition";
                        newVClone.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(line.Split('|')[2]); 
                        newVClone.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        newVClone.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(line.Split('|')[5]);
                        newVClone.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(line.Split('|')[6]);

                        vClone.gameObject.GetComponent<Tile>().occupied = true;
                        vClone.gameObject.GetComponent<Tile>().occupant = newVClone.gameObject.GetComponent<Unit>();
                        
                        newVClone.transform.rotation = new Quaternion(
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[0], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[1], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[2], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim.Split(',')[3], CultureInfo.InvariantCulture)
                                                                      );
                    }

                    //biack
                    if (line.Split('|')[1].Contains("Cav"))
                    {
                        //calculate rotation by spliting and trimming and ignore parentheses.
                        var rotationTrim2 = (line.Split('|')[4]).Replace("(", string.Empty)
                                                               .Replace(")", string.Empty);

                        // Coalition cavalry, restored field by field like the French records.
                        vClone = GameObject.Find(line.Split('|')[3]);

                        var newVClone2 = Instantiate(pUPrussianCavalry);
                        newVClone2.transform.position = vClone.transform.position;
                        newVClone2.gameObject.GetComponent<Unit>().localTile = vClone;
                        newVClone2.gameObject.GetComponent<Unit>().faction = "Coalition";
                        newVClone2.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(line.Split('|')[2]);
                        newVClone2.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        newVClone2.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(line.Split('|')[5]);
                        newVClone2.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(line.Split('|')[6]);

                        vClone.gameObject.GetComponent<Tile>().occupied = true;
                        vClone.gameObject.GetComponent<Tile>().occupant = newVClone2.gameObject.GetComponent<Unit>();


                        // Same x, y, z, w parse as above, read from this block's own trimmed copy
                        // of field 4.
                        newVClone2.transform.rotation = new Quaternion(
                                                                        (float)Convert.ToDecimal(rotationTrim2.Split(',')[0], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim2.Split(',')[1], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim2.Split(',')[2], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim2.Split(',')[3], CultureInfo.InvariantCulture)
                                                                      );
                    }

                    //artillery
                    if (line.Split('|')[1].Contains("Art"))
                    {
                        //calculate rotation by spliting and trimming and ignore parentheses.
                        var rotationTrim2 = (line.Split('|')[4]).Replace("(", string.Empty)
                                                               .Replace(")", string.Empty);

                        // Coalition artillery, restored by the same steps with the Prussian
                        // artillery prefab.
                        vClone = GameObject.Find(line.Split('|')[3]);

                        var newVClone2 = Instantiate(pUPrussianArtillery);
                        newVClone2.transform.position = vClone.transform.position;
                        newVClone2.gameObject.GetComponent<Unit>().localTile = vClone;
                        newVClone2.gameObject.GetComponent<Unit>().faction = "Coalition";
                        newVClone2.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(line.Split('|')[2]);
                        newVClone2.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        newVClone2.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(line.Split('|')[5]);
                        newVClone2.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(line.Split('|')[6]);

                        vClone.gameObject.GetComponent<Tile>().occupied = true;
                        vClone.gameObject.GetComponent<Tile>().occupant = newVClone2.gameObject.GetComponent<Unit>();


                        // Same four-component rotation parse, applied to the restored artillery
                        // piece.
                        newVClone2.transform.rotation = new Quaternion(
                                                                        (float)Convert.ToDecimal(rotationTrim2.Split(',')[0], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim2.Split(',')[1], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim2.Split(',')[2], CultureInfo.InvariantCulture),
                                                                        (float)Convert.ToDecimal(rotationTrim2.Split(',')[3], CultureInfo.InvariantCulture)
                                                                      );
                    }
                }
            }
        }

    }

}
