/*
 * Builds the Hougoumont battlefield as an 8-row by 10-column grid of hex tiles, then places both
 * sides' units on it. Each tile's prefab is chosen by a two-character key made of its row and
 * column. On a new game the units go on fixed keys; when loadedFromSave is true that placement is
 * skipped and units are rebuilt from savedata.txt, where each line names the tile the unit stands
 * on. Loading finds tiles by the names given in the grid loop, so the whole grid must exist before
 * the file is read. Each placed unit and its tile are linked both ways through Unit.localTile and
 * Tile.occupant.
 */
using System.Globalization;
using UnityEngine;
using System.IO;

public class HougoumontGenerator : MonoBehaviour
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
    /// Every prefab it may create comes in as a parameter and nothing is cached on the component,
    /// so each call instantiates a full new set of 80 tiles plus units in the scene.
    /// </summary>
    public void GenerateField(GameObject pHexFieldTile, GameObject pHexRiverTile, GameObject pHexRiverbendTile, GameObject pHexBridgeTile, GameObject pUBritishLine, GameObject pUFrenchLine, GameObject pUBritishArtillery, GameObject pUFrenchArtillery, GameObject pUBritishCavalry, GameObject pUFrenchCavalry, GameObject pWindmill, GameObject pTree, GameObject pBarn, GameObject ptreeTile, GameObject pHougoumont1, GameObject pHougoumont2, bool loadedFromSave = false)
    {
        // The camera gets a fixed pose. The grid spans x from 0 to 14.94 (9 * 1.66) and z from
        // 0.95 down to -13.3 (0.95 + 7 * -1.9), so changing the grid size or spacing also needs a
        // matching camera change.
        Camera.main.transform.position = new Vector3(6.4f, 6.2f, -20f);
        GameObject vTempHex;
        // Column spacing along x: a tile's x is i * 1.66.
        float vDistance = 1.66f;
        // Extra z shift for odd columns, set afresh on every iteration, so this starting value is
        // always overwritten before use.
        float vOffset = .95f;
        // Row step along z. It is negative, so a larger j lies further toward -z.
        float vHeight = -1.9f;
        // j is the row (0 to 7) and i the column (0 to 9). Both stay single digits, so
        // j.ToString() + i.ToString() is always two characters and unique per tile; row 3, column
        // 5 gives "35".
        for (int j = 0; j < 8; j++)
        {
            for (int i = 0; i < 10; i++)
            {
                // Even columns sit at z shift 0 and odd columns at 0.95, half the 1.9 row step,
                // which staggers the columns into a hex layout.
                if (i % 2 == 0)
                {
                    vOffset = 0f;
                }
                else
                {
                    vOffset = .95f;
                }
                // Keys 27, 37, 55, 46, 47, 36 and 45 take the tree tile prefab, and each is marked
                // as cover on its Tile component.
                if (j.ToString() + i.ToString() == "27" || j.ToString() + i.ToString() == "37" || j.ToString() + i.ToString() == "55" || j.ToString() + i.ToString() == "46" || j.ToString() + i.ToString() == "47" || j.ToString() + i.ToString() == "36" || j.ToString() + i.ToString() == "45")
                {
                    vTempHex = Instantiate(ptreeTile);
                    // Worked example for row 2, column 7: x = 7 * 1.66 = 11.62 and z = 0.95 + 2 *
                    // -1.9 = -2.85; y stays 0 for every tile.
                    vTempHex.transform.position = new Vector3(i * vDistance, 0, vOffset + (j * vHeight));
                    // "oHexTile" plus the key is the name that save lines refer to. The load step
                    // finds tiles by this exact name, so changing the pattern stops existing saves
                    // from finding their tiles.
                    vTempHex.name = "oHexTile" + j.ToString() + i.ToString();
                    vTempHex.transform.Rotate(new Vector3(0, 0, 0));

                    vTempHex.transform.GetComponent<Tile>().cover = true;
                }
                else if (j.ToString() + i.ToString() == "35")
                {
                    // Key 35 takes the first Hougoumont prefab, marked as a garrison point and as
                    // a victory point worth 100, and tagged VictoryPoint.
                    vTempHex = Instantiate(pHougoumont1);

                    vTempHex.transform.position = new Vector3(i * vDistance, 0, vOffset + (j * vHeight));
                    vTempHex.name = "oHexTile" + j.ToString() + i.ToString();
                    // Turned -120 degrees about y, the same turn as the second Hougoumont tile at
                    // key 26.
                    vTempHex.transform.Rotate(new Vector3(0, -120, 0));
                    vTempHex.gameObject.GetComponent<Tile>().victoryPoint = true;
                    vTempHex.gameObject.GetComponent<Tile>().garrisonPoint = true;
                    vTempHex.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                    vTempHex.gameObject.tag = "VictoryPoint";
                }
                else if (j.ToString() + i.ToString() == "26")
                {
                    // Key 26 takes the second Hougoumont prefab as a garrison point with no
                    // victory value. On a new game, the Saltoun block below also puts a British
                    // line unit on this same tile.
                    vTempHex = Instantiate(pHougoumont2);

                    vTempHex.transform.position = new Vector3(i * vDistance, 0, vOffset + (j * vHeight));
                    vTempHex.name = "oHexTile" + j.ToString() + i.ToString();
                    vTempHex.gameObject.GetComponent<Tile>().garrisonPoint = true;
                    vTempHex.transform.Rotate(new Vector3(0, -120, 0));
                    vTempHex.gameObject.tag = "garrison";
                }
                else
                {
                    // Every key not matched above gets a plain field tile with no extra Tile flags
                    // set here.
                    vTempHex = Instantiate(pHexFieldTile);
                    vTempHex.transform.position = new Vector3(i * vDistance, 0, vOffset + (j * vHeight));
                    vTempHex.name = "oHexTile" + j.ToString() + i.ToString();
                }

                // Fixed starting units are placed only on a new game. A loaded game gets its units
                // from the file after this loop, so placing them here too would double them up.
                if (loadedFromSave == false)
                {
                    // Each placement block copies the tile's position to the unit and sets its
                    // faction. It points the unit at its tile through localTile, marks the tile
                    // occupied and stores the Unit as occupant, so either side can find the other.
                    if (j.ToString() + i.ToString() == "15")     //Uxbridge's Battery
                    {
                        GameObject vTempUnit = Instantiate(pUBritishArtillery);

                        vTempUnit.transform.position = vTempHex.transform.position;
                        vTempUnit.gameObject.GetComponent<Unit>().localTile = vTempHex;
                        vTempUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                        vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                        vTempHex.gameObject.GetComponent<Tile>().occupant = vTempUnit.gameObject.GetComponent<Unit>();
                        // Coalition units are turned 150 degrees about y from their prefab
                        // rotation.
                        vTempUnit.transform.Rotate(new Vector3(0, 150, 0));
                    }

                    // Key 26 is also the second Hougoumont tile, so this British line unit starts
                    // inside that garrison point.
                    if (j.ToString() + i.ToString() == "23" || j.ToString() + i.ToString() == "14" || j.ToString() + i.ToString() == "26")     //Saltoun's Brigade
                    {
                        GameObject vTempUnit = Instantiate(pUBritishLine);

                        vTempUnit.transform.position = vTempHex.transform.position;
                        vTempUnit.gameObject.GetComponent<Unit>().localTile = vTempHex;
                        vTempUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                        vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                        vTempHex.gameObject.GetComponent<Tile>().occupant = vTempUnit.gameObject.GetComponent<Unit>();
                        vTempUnit.transform.Rotate(new Vector3(0, 150, 0));
                    }

                    if (j.ToString() + i.ToString() == "30" || j.ToString() + i.ToString() == "31" || j.ToString() + i.ToString() == "06")     //Byng's brigade
                    {
                        GameObject vTempUnit = Instantiate(pUBritishLine);

                        vTempUnit.transform.position = vTempHex.transform.position;
                        vTempUnit.gameObject.GetComponent<Unit>().localTile = vTempHex;
                        vTempUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                        vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                        vTempHex.gameObject.GetComponent<Tile>().occupant = vTempUnit.gameObject.GetComponent<Unit>();
                        vTempUnit.transform.Rotate(new Vector3(0, 150, 0));
                    }

                    if (j.ToString() + i.ToString() == "99900" || j.ToString() + i.ToString() == "99910")      //Uxbridge's Cavalry
                    {
                        GameObject vTempUnit = Instantiate(pUBritishCavalry);

                        vTempUnit.transform.position = vTempHex.transform.position;
                        vTempUnit.gameObject.GetComponent<Unit>().localTile = vTempHex;
                        vTempUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                        vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                        vTempHex.gameObject.GetComponent<Tile>().occupant = vTempUnit.gameObject.GetComponent<Unit>();
                        vTempUnit.transform.Rotate(new Vector3(0, 150, 0));
                    }

                    if (j.ToString() + i.ToString() == "66" || j.ToString() + i.ToString() == "75" || j.ToString() + i.ToString() == "62" || j.ToString() + i.ToString() == "71")     //Foy's Brigade
                    {
                        // French units get faction "France". The two line brigades are turned -30
                        // degrees about y.
                        GameObject vTempUnit = Instantiate(pUFrenchLine);

                        vTempUnit.transform.position = vTempHex.transform.position;
                        vTempUnit.gameObject.GetComponent<Unit>().localTile = vTempHex;
                        vTempUnit.gameObject.GetComponent<Unit>().faction = "France";
                        vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                        vTempHex.gameObject.GetComponent<Tile>().occupant = vTempUnit.gameObject.GetComponent<Unit>();
                        vTempUnit.transform.Rotate(new Vector3(0, -30, 0));
                    }

                    if (j.ToString() + i.ToString() == "59" || j.ToString() + i.ToString() == "58")     //Bachelu's Brigade
                    {
                        GameObject vTempUnit = Instantiate(pUFrenchLine);

                        vTempUnit.transform.position = vTempHex.transform.position;
                        vTempUnit.gameObject.GetComponent<Unit>().localTile = vTempHex;
                        vTempUnit.gameObject.GetComponent<Unit>().faction = "France";
                        vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                        vTempHex.gameObject.GetComponent<Tile>().occupant = vTempUnit.gameObject.GetComponent<Unit>();
                        vTempUnit.transform.Rotate(new Vector3(0, -30, 0));
                    }

                    if (j.ToString() + i.ToString() == "68")     //French Foot Artillery
                    {
                        // French artillery and cavalry keep their prefab rotation, because
                        // rotating by a zero vector leaves the transform unchanged.
                        GameObject vTempUnit = Instantiate(pUFrenchArtillery);

                        vTempUnit.transform.position = vTempHex.transform.position;
                        vTempUnit.gameObject.GetComponent<Unit>().localTile = vTempHex;
                        vTempUnit.gameObject.GetComponent<Unit>().faction = "France";
                        vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                        vTempHex.gameObject.GetComponent<Tile>().occupant = vTempUnit.gameObject.GetComponent<Unit>();
                        vTempUnit.transform.Rotate(new Vector3(0, 0, 0));
                    }

                    if (j.ToString() + i.ToString() == "72")     //Wathier's Cavalry
                    {
                        GameObject vTempUnit = Instantiate(pUFrenchCavalry);

                        vTempUnit.transform.position = vTempHex.transform.position;
                        vTempUnit.gameObject.GetComponent<Unit>().localTile = vTempHex;
                        vTempUnit.gameObject.GetComponent<Unit>().faction = "France";
                        vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                        vTempHex.gameObject.GetComponent<Tile>().occupant = vTempUnit.gameObject.GetComponent<Unit>();
                        vTempUnit.transform.Rotate(new Vector3(0, 0, 0));
                    }
                }

                if (j.ToString() + i.ToString() == "34000")     //La Haye Sainte
                {
                    // Marks the tile as a victory point worth 100 with the same tag as key 35,
                    // without placing any extra prefab.
                    vTempHex.gameObject.GetComponent<Tile>().victoryPoint = true;
                    vTempHex.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                    vTempHex.gameObject.tag = "VictoryPoint";
                }

                if (j.ToString() + i.ToString() == "130000")     //Windmill
                {
                    // An obstacle prefab is placed at the tile's position, and the tile is marked
                    // occupied with no occupant set, so it is blocked without holding a unit.
                    GameObject vTempObstacle = Instantiate(pWindmill);
                    vTempObstacle.transform.position = vTempHex.transform.position;
                    vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                }

                if (j.ToString() + i.ToString() == "4300000")     //Barn
                {
                    GameObject vTempObstacle = Instantiate(pBarn);
                    vTempObstacle.transform.position = vTempHex.transform.position;
                    vTempHex.gameObject.GetComponent<Tile>().occupied = true;
                }
            }
        }

        // The grid loop above has finished, so every "oHexTile" name is already in the scene when
        // save lines look them up.
        if(loadedFromSave == true)
        {
            // The save is read from Application.persistentDataPath. The StreamReader constructor
            // throws FileNotFoundException when no save file exists.
            string path = Application.persistentDataPath + "/savedata.txt";
            using var sr = new StreamReader(path);

            while (!sr.EndOfStream)
            {
                // Each line is split on '|'. Field 1 is a type string tested for "French", "Line",
                // "Cav" and "Art"; 2 is strength; 3 is the tile name; 4 is the rotation; 5 is the
                // turns to wait before moving; 6 is the fired flag. A line with fewer fields
                // throws IndexOutOfRangeException when a missing field is read.
                string vLine = sr.ReadLine();
                
                // A line whose first field contains "H" creates no unit; only the remaining lines
                // are read as units.
                if (vLine.Split('|')[0].Contains("H"))
                {
                    
                }
                else if (vLine.Split('|')[1].Contains("French"))
                {
                    //French Line
                    if (vLine.Split('|')[1].Contains("Line"))
                    {                              
                        // The tile is found by the name built in the grid loop, such as
                        // "oHexTile35". GameObject.Find returns null when no active object has
                        // that name, and the next line then throws NullReferenceException.
                        GameObject vHex = GameObject.Find(vLine.Split('|')[3]);

                        GameObject vUnit = Instantiate(pUFrenchLine);

                        // Position comes from the found tile, while facing is restored from the
                        // saved rotation at the end of the block rather than from the fixed turns
                        // used on a new game.
                        vUnit.transform.position = vHex.transform.position;
                        vUnit.gameObject.GetComponent<Unit>().localTile = vHex;
                        vUnit.gameObject.GetComponent<Unit>().faction = "France";
                        // Convert.ToInt32 parses with the current culture and throws
                        // FormatException on text that is not an integer.
                        vUnit.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(vLine.Split('|')[2]);
                        // Every unit loaded from the save gets bAIOffensiveStance set to true,
                        // whatever its faction. New-game placement leaves this field at its prefab
                        // value.
                        vUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        vUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(vLine.Split('|')[5]);
                        // Convert.ToBoolean accepts "True" or "False" in any letter case, which is
                        // how bool.ToString writes them.
                        vUnit.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(vLine.Split('|')[6]);
                        vHex.gameObject.GetComponent<Tile>().occupied = true;
                        vHex.gameObject.GetComponent<Tile>().occupant = vUnit.gameObject.GetComponent<Unit>();
                        // Rotation text such as "(0.0, 0.7, 0.0, 0.7)" loses its parentheses, and
                        // splitting on ',' then gives four parts. Parts such as " 0.7" keep a
                        // leading space, which the decimal parse accepts.
                        string rotParse = vLine.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        // Components are parsed as decimal using the invariant culture, as they are
                        // written.
                        vUnit.transform.rotation = new Quaternion((float)System.Convert.ToDecimal(rotParse.Split(',')[0], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[1], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[2], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[3], CultureInfo.InvariantCulture));
                    }

                    //French Cavalry
                    if (vLine.Split('|')[1].Contains("Cav"))
                    {
                        // The Line, Cav and Art tests are separate ifs. A type string containing
                        // two of those words spawns one unit per match on the same tile, and the
                        // last one becomes the tile's occupant.
                        GameObject vHex = GameObject.Find(vLine.Split('|')[3]);

                        GameObject vUnit = Instantiate(pUFrenchCavalry);

                        vUnit.transform.position = vHex.transform.position;
                        vUnit.gameObject.GetComponent<Unit>().localTile = vHex;
                        vUnit.gameObject.GetComponent<Unit>().faction = "France";
                        vUnit.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(vLine.Split('|')[2]);
                        vUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        vUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(vLine.Split('|')[5]);
                        vUnit.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(vLine.Split('|')[6]);
                        vHex.gameObject.GetComponent<Tile>().occupied = true;
                        vHex.gameObject.GetComponent<Tile>().occupant = vUnit.gameObject.GetComponent<Unit>();
                        string rotParse = vLine.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        // The four parts go to the Quaternion constructor in x, y, z, w order, so
                        // the saved text must list the components in that order.
                        vUnit.transform.rotation = new Quaternion((float)System.Convert.ToDecimal(rotParse.Split(',')[0], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[1], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[2], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[3], CultureInfo.InvariantCulture));
                    }

                    //French Artillery
                    if (vLine.Split('|')[1].Contains("Art"))
                    {
                        GameObject vHex = GameObject.Find(vLine.Split('|')[3]);

                        GameObject vUnit = Instantiate(pUFrenchArtillery);

                        vUnit.transform.position = vHex.transform.position;
                        vUnit.gameObject.GetComponent<Unit>().localTile = vHex;
                        vUnit.gameObject.GetComponent<Unit>().faction = "France";
                        vUnit.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(vLine.Split('|')[2]);
                        vUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        vUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(vLine.Split('|')[5]);
                        vUnit.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(vLine.Split('|')[6]);
                        vHex.gameObject.GetComponent<Tile>().occupied = true;
                        vHex.gameObject.GetComponent<Tile>().occupant = vUnit.gameObject.GetComponent<Unit>();
                        string rotParse = vLine.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        vUnit.transform.rotation = new Quaternion((float)System.Convert.ToDecimal(rotParse.Split(',')[0], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[1], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[2], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[3], CultureInfo.InvariantCulture));
                    }
                }


                else //is British
                {
                    //British Line
                    if (vLine.Split('|')[1].Contains("Line"))
                    {                        
                        // This branch takes every line whose type field lacks "French", so any
                        // other faction text still loads as a Coalition unit.
                        GameObject vHex = GameObject.Find(vLine.Split('|')[3]);

                        GameObject vUnit = Instantiate(pUBritishLine);

                        vUnit.transform.position = vHex.transform.position;
                        vUnit.gameObject.GetComponent<Unit>().localTile = vHex;
                        vUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                        vUnit.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(vLine.Split('|')[2]);
                        // Coalition units loaded from a save also get the offensive AI stance, the
                        // same as the French ones.
                        vUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        vUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(vLine.Split('|')[5]);
                        vUnit.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(vLine.Split('|')[6]);
                        vHex.gameObject.GetComponent<Tile>().occupied = true;
                        vHex.gameObject.GetComponent<Tile>().occupant = vUnit.gameObject.GetComponent<Unit>();
                        string rotParse = vLine.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        vUnit.transform.rotation = new Quaternion((float)System.Convert.ToDecimal(rotParse.Split(',')[0], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[1], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[2], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[3], CultureInfo.InvariantCulture));
                    }

                    //British Cavalry
                    if (vLine.Split('|')[1].Contains("Cav"))
                    {
                        GameObject vHex = GameObject.Find(vLine.Split('|')[3]);

                        GameObject vUnit = Instantiate(pUBritishCavalry);

                        vUnit.transform.position = vHex.transform.position;
                        vUnit.gameObject.GetComponent<Unit>().localTile = vHex;
                        vUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                        vUnit.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(vLine.Split('|')[2]);
                        vUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        vUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(vLine.Split('|')[5]);
                        vUnit.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(vLine.Split('|')[6]);
                        vHex.gameObject.GetComponent<Tile>().occupied = true;
                        vHex.gameObject.GetComponent<Tile>().occupant = vUnit.gameObject.GetComponent<Unit>();
                        string rotParse = vLine.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        vUnit.transform.rotation = new Quaternion((float)System.Convert.ToDecimal(rotParse.Split(',')[0], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[1], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[2], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[3], CultureInfo.InvariantCulture));
                    }

                    //British Artillery
                    if (vLine.Split('|')[1].Contains("Art"))
                    {
                        GameObject vHex = GameObject.Find(vLine.Split('|')[3]);

                        // A British artillery unit is restored with the same field order and
                        // rotation parsing as the French blocks above.
                        GameObject vUnit = Instantiate(pUBritishArtillery);

                        vUnit.transform.position = vHex.transform.position;
                        vUnit.gameObject.GetComponent<Unit>().localTile = vHex;
                        vUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
                        vUnit.gameObject.GetComponent<Unit>().strength = System.Convert.ToInt32(vLine.Split('|')[2]);
                        vUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                        vUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = System.Convert.ToInt32(vLine.Split('|')[5]);
                        vUnit.gameObject.GetComponent<Unit>().fired = System.Convert.ToBoolean(vLine.Split('|')[6]);
                        vHex.gameObject.GetComponent<Tile>().occupied = true;
                        vHex.gameObject.GetComponent<Tile>().occupant = vUnit.gameObject.GetComponent<Unit>();
                        string rotParse = vLine.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                        vUnit.transform.rotation = new Quaternion((float)System.Convert.ToDecimal(rotParse.Split(',')[0], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[1], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[2], CultureInfo.InvariantCulture), (float)System.Convert.ToDecimal(rotParse.Split(',')[3], CultureInfo.InvariantCulture));
                    }
                }
            }

            // Closes the file so the save can be written again later; the using declaration also
            // closes it when a line throws.
            sr.Close();
        }
    }
}
