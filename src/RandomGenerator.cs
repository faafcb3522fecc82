/*
 * Builds a hex battlefield in the scene from text cell keys. GenerateField picks fixed river,
 * bridge or town-house cells from the map type, size and special number. It then fills
 * comma-joined lists of tree, random-house and per-side unit cells by calling GetCoordinate
 * repeatedly, each call excluding the cells already taken. A key is the row index followed by the
 * column index as text, and every placement test is a substring search of these lists. One final
 * pass over the grid creates a tile per cell, then puts houses, windmills and units on top and
 * links each unit to its Tile.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class RandomGenerator : MonoBehaviour {

    /// <summary>
    /// Overwritten on every GenerateField call by a lookup of the scene object named GameManager,
    /// so an Inspector assignment does not survive a generation.
    /// </summary>
    public GameManager oGameManager;

    /// <summary>
    /// Map height before the large-map offset, so 8, 10, 12 or 16 for the sizes the layouts handle.
    /// GetCoordinate's redraw loop branches on it, so GenerateField sets it before drawing any
    /// coordinate.
    /// </summary>
    public int iSize; 

    void Start () {
	
	}

	void Update () {

    }

    /// <summary>
    /// Returns a cell key made of two random numbers joined as text, the first read as the row and
    /// the second as the column. Unity's integer Random.Range excludes its upper bound, so with the
    /// default arguments each half is 0-9 and a key such as "47" results. bPlayer only matters in
    /// the redraw, where it picks the player's or the computer's half of the map.
    /// </summary>
    public string GetCoordinate(bool largeMap = false, int lowerBoundh = 0, int upperBoundh = 10, int lowerBoundi = 0, int upperBoundi = 10, string exclusions = "9999999999", bool bPlayer = true)
    {
        // The format string pads each number. On large maps "00" turns 5 into "05", keeping keys
        // four characters long. On small maps "0" leaves single digits, giving two-character keys.
        string strDoubleDigit = "0";
        if (largeMap) strDoubleDigit = "00";

        string strout = string.Empty;
        // Row and column are both drawn from lowerBoundh inclusive to upperBoundh exclusive. With
        // lowerBoundh 10 and upperBoundh 22, each half is 10-21, so "1710" is a possible key.
        strout = Random.Range(lowerBoundh, upperBoundh).ToString(strDoubleDigit) + Random.Range(lowerBoundh, upperBoundh).ToString(strDoubleDigit);

        // Blocks the calling thread for 10 ms on every call. A field with 12 trees, 3 random
        // houses and 50 units therefore spends at least 650 ms here.
        System.Threading.Thread.Sleep(10);

        // Redraws until the key is not a substring of the exclusion list. Containment is plain
        // text, so callers join the lists with commas, which keep one key from running into the
        // next. The redraw uses fixed half-map ranges by iSize rather than the caller's
        // bounds; for any other iSize the loop never changes strout and never ends if the first
        // draw was excluded.
        while (exclusions.Contains(strout))
        {
            // Size 8 redraw: player rows 4-7, computer rows 0-3, columns 0-7 for both. No number
            // reaches 10, so keys stay two characters.
            if (iSize == 8)
            {
                if (bPlayer)
                {
                    strout = Random.Range(4, 8).ToString() + Random.Range(0, 8).ToString();
                }
                else
                {
                    strout = Random.Range(0, 4).ToString()+ Random.Range(0, 8).ToString();
                }

            }
            // Size 10 redraw: player rows 5-9, computer rows 0-4, columns 0-7 for both.
            if (iSize == 10)
            {
                if (bPlayer)
                {
                    strout = Random.Range(5, 10).ToString() + Random.Range(0, 8).ToString();
                }
                else
                {
                    strout = Random.Range(0, 5).ToString() + Random.Range(0, 8).ToString();
                }

            }
            if (iSize == 12)
            {
                if (bPlayer)
                {
                    // Size 12 keys carry the +10 offset, so rows 16-21 for the player and 10-15
                    // for the computer, columns 10-21.
                    strout = Random.Range(16, 22).ToString() + Random.Range(10, 22).ToString();
                }
                else
                {
                    strout = Random.Range(10, 16).ToString() + Random.Range(10, 22).ToString();
                }

            }
            // Size 16 redraw, with the same +10 offset as size 12: player rows 18-25, computer
            // rows 10-17, columns 10-25.
            if (iSize == 16)
            {
                if (bPlayer)
                {
                    strout = Random.Range(18, 26).ToString() + Random.Range(10, 26).ToString();
                }
                else
                {
                    strout = Random.Range(10, 18).ToString() + Random.Range(10, 26).ToString();
                }

            }
        }

        // The loop only exits once the key is absent from the exclusions. Callers append the key
        // to their own list so that later calls exclude it.
        return strout;
    }

    /// <summary>
    /// Builds the whole map in one call: fixed layouts first, then random placements, then
    /// instantiation. hDimension counts rows and iDimension columns. Unit prefabs need a Unit
    /// component. Tile prefabs need a Tile component wherever a river, tree, house, town house or
    /// unit can land, because GetComponent's result is used directly.
    /// </summary>
    public void GenerateField(
        GameObject pHexFieldTile, 
        GameObject pHexRiverTile, GameObject pHexRiverbendTile,
        GameObject pHexBridgeTile,
        GameObject pUPlayerLine, GameObject pUAILine,
        GameObject pUPlayerArtillery, GameObject pUAIArtillery,
        GameObject pUPlayerCavalry, GameObject pUAICavalry,
        GameObject pUPlayerSpecial, GameObject pUAISpecial,
        GameObject pUPlayerMilitia, GameObject pUAIMilitia,
        GameObject pHousei, GameObject pTree, GameObject pwindmill, GameObject ptreeTile,
        GameObject pHouseii, GameObject pHouseiii,
        bool loadedFromSave = false,
        int hDimension = 10, int iDimension = 10,
        int iHouses = 3, int iTrees = 12,
        string mapType = "Field", int mapSpecialNumber = 1,
        int playerInf = 5, int playerCav = 5, int playerArt = 5, int playerScl = 5, int playerMil = 5,
        int AIInf = 5, int AICav = 5, int AIArt = 5, int AIScl = 5, int AIMil = 5,
        string playerFaction = "France", string AIFaction = "Coalition"
    )
    {
        // Camera.main needs an enabled camera tagged MainCamera in the scene. The position is the
        // same for every map size.
        Camera.main.transform.position = new Vector3(6.4f, 6.2f, -20);

        // Hex spacing: widthForOffsetHex is the column step along x, depthForOffsetRow the row
        // step (negative, rows go toward -Z), heightForOffsetHex the half-row shift for odd
        // columns.
        float widthForOffsetHex = 1.66f;
        float heightForOffsetHex = 0.95f;
        float depthForOffsetRow = -1.9f;
        // The rotation counters start at 60 and grow by 60 per placed piece. Successive trees,
        // houses or field tiles therefore turn 60, 120, 180 degrees and so on. Values past 360
        // repeat the same six facings.
        int iTreeRotationCounter = 60;
        int iHouseRotationCounter = 60;
        int iFieldTileRotationCounter = 60;
        bool largeMap = false;


        // Stored before the +10 offset below, so iSize keeps the plain size that GetCoordinate's
        // redraw branches test.
        iSize = hDimension;
        // GameObject.Find returns null when no active object has that name, and GetComponent on it
        // then throws.
        oGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // Each list is a comma-joined string of cell keys. Membership is always tested with
        // Contains, so keys are never parsed back into numbers.
        string sPlayerInfLine = string.Empty;
        string sPlayerArtLine = string.Empty;
        string sPlayerCavLine = string.Empty;
        string sPlayerSclLine = string.Empty;
        string sPlayerMilLine = string.Empty;
        string AIInfLine = string.Empty;
        string AIArtLine = string.Empty;
        string AICavLine = string.Empty;
        string AISclLine = string.Empty;
        string AIMilLine = string.Empty;
        string sGamePieces = string.Empty;
        string sRandomHouses = string.Empty;
        string sBridges = string.Empty;
        string sHouses = string.Empty;
        string sTrees = string.Empty;
        string sTempCoordinate = string.Empty;

        // Any dimension above 10 switches to four-character keys and the +10 index offset. The
        // size 12 and 16 layouts below are written in that form.
        if (hDimension > 10 || iDimension > 10) { largeMap = true; }

        // River layouts: sGamePieces holds river cells and sBridges crossing cells. For each size,
        // all four layouts cover the same band of cells; mapSpecialNumber 1, 2 or 3 makes that
        // many of them bridges, and any other value makes four. For example, size 8 layout 1 is
        // 50,51,42,43,34,35,26,27 with only 43 a bridge. mapType must match exactly, case
        // included. A size other than 8, 10, 12 or 16 leaves the lists empty.
        if (mapType == "River")
        {
            if (hDimension == 8)
            {
                if (mapSpecialNumber == 1)
                {
                    sGamePieces = "50,51,42,34,35,26,27";
                    sBridges = "43";
                }
                else if (mapSpecialNumber == 2)
                {
                    sGamePieces = "50,51,42,35,26,27";
                    sBridges = "43,34";
                }
                else if (mapSpecialNumber == 3)
                {
                    sGamePieces = "50,51,42,35,27";
                    sBridges = "43,34,26";
                }
                else
                {
                    sGamePieces = "50,42,35,27";
                    sBridges = "51,43,34,26";
                }
            }
            else if (hDimension == 10)
            {
                if (mapSpecialNumber == 1)
                {
                    sGamePieces = "60,61,52,53,44,36,37,28,29";
                    sBridges = "45";
                }
                else if (mapSpecialNumber == 2)
                {
                    sGamePieces = "60,61,52,44,45,36,28,29";
                    sBridges = "53,37";
                }
                else if (mapSpecialNumber == 3)
                {
                    sGamePieces = "60,61,53,44,36,37,29";
                    sBridges = "52,45,28";
                }
                else
                {
                    sGamePieces = "60,52,44,45,37,29";
                    sBridges = "61,53,36,28";
                }
            }
            else if (hDimension == 12)
            {
                if (mapSpecialNumber == 1)
                {
                    sGamePieces = "1810,1811,1712,1713,1614,1615,1517,1418,1419,1320,1321";
                    sBridges = "1516";
                }
                else if (mapSpecialNumber == 2)
                {
                    sGamePieces = "1810,1811,1713,1614,1615,1516,1517,1418,1320,1321";
                    sBridges = "1712,1419";
                }
                else if (mapSpecialNumber == 3)
                {
                    sGamePieces = "1810,1811,1713,1614,1615,1517,1418,1320,1321";
                    sBridges = "1712,1516,1419";
                }
                else
                {
                    sGamePieces = "1810,1712,1614,1615,1516,1517,1419,1321";
                    sBridges = "1811,1713,1320,1418";
                }
            }
            else if (hDimension == 16)
            {
                if (mapSpecialNumber == 1)
                {
                    sGamePieces = "2010,2011,1912,1913,1814,1815,1716,1717,1619,1520,1521,1422,1423,1324,1325";
                    sBridges = "1618";
                }
                else if (mapSpecialNumber == 2)
                {
                    sGamePieces = "2010,2011,1912,1913,1814,1716,1717,1618,1619,1520,1521,1423,1324,1325";
                    sBridges = "1815,1422";
                }
                else if (mapSpecialNumber == 3)
                {
                    sGamePieces = "2010,2011,1912,1814,1815,1716,1717,1618,1520,1521,1422,1423,1325";
                    sBridges = "1913,1619,1324";
                }
                else
                {
                    sGamePieces = "2010,2011,1913,1814,1716,1717,1618,1520,1521,1422,1324,1325";
                    sBridges = "1912,1815,1423,1619,";
                }
            }
        }

        // Town layouts put houses on exactly the bridge cells of the river layout with the same
        // size and number. For example, size 10 number 2 gives houses on 53 and 37. Types other
        // than River and Town leave all three fixed lists empty.
        if (mapType == "Town")
        {
            if (hDimension == 8)
            {
                if (mapSpecialNumber == 1)
                {
                    sHouses = "43";
                }
                else if (mapSpecialNumber == 2)
                {
                    sHouses = "43,34";
                }
                else if (mapSpecialNumber == 3)
                {
                    sHouses = "43,34,26";
                }
                else
                {
                    sHouses = "51,43,34,26";
                }
            }
            else if (hDimension == 10)
            {
                if (mapSpecialNumber == 1)
                {
                    sHouses = "45";
                }
                else if (mapSpecialNumber == 2)
                {
                    sHouses = "53,37";
                }
                else if (mapSpecialNumber == 3)
                {
                    sHouses = "52,45,28";
                }
                else
                {
                    sHouses = "61,53,36,28";
                }
            }
            else if (hDimension == 12)
            {
                if (mapSpecialNumber == 1)
                {
                    sHouses = "1516";
                }
                else if (mapSpecialNumber == 2)
                {
                    sHouses = "1712,1419";
                }
                else if (mapSpecialNumber == 3)
                {
                    sHouses = "1712,1516,1419";
                }
                else
                {
                    sHouses = "1811,1713,1320,1418";
                }
            }
            else if (hDimension == 16)
            {
                if (mapSpecialNumber == 1)
                {
                    sHouses = "1618";
                }
                else if (mapSpecialNumber == 2)
                {
                    sHouses = "1815,1422";
                }
                else if (mapSpecialNumber == 3)
                {
                    sHouses = "1913,1619,1324";
                }
                else
                {
                    sHouses = "1912,1815,1423,1619,";
                }
            }
        }

        int lbOffset = 0;

        // On large maps both dimensions grow by 10, and the draws and grid loops start at 10, so
        // every index has two digits. A size 12 map uses indices 10-21.
        if (largeMap)
        {
            lbOffset = 10;
            hDimension += lbOffset;
            iDimension += lbOffset;
        }

        // Trees avoid river, bridge and town-house cells. The "," joins keep the last key of one
        // list from running into the first key of the next.
        for (int i = 0; i < iTrees; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: lbOffset, upperBoundh: hDimension, lowerBoundi: lbOffset, upperBoundi: iDimension, exclusions: sGamePieces + "," + sHouses + "," + sBridges);
            // The list gains a leading comma, for example ",35,71". Contains still finds each key,
            // and the comma keeps neighbouring keys apart.
            sTrees = sTrees + "," + sTempCoordinate;
        }

        // The logged keys match tile names, which append the same i and j digits.
        Debug.Log("Trees: "+ sTrees);

        // Random houses also avoid the trees drawn above. Each one becomes a house or windmill on
        // top of its base tile in the grid pass.
        for (int i = 0; i < iHouses; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: lbOffset, upperBoundh: hDimension, lowerBoundi: lbOffset, upperBoundi: iDimension, exclusions: sTrees + "," + sGamePieces + "," + sHouses + "," + sBridges);
            sRandomHouses = sRandomHouses + "," + sTempCoordinate;
        }

        Debug.Log("Houses: "+ sRandomHouses);

        // Player units come from row and column hDimension-4 up to but excluding hDimension-1.
        // That is 6-8 on a size 10 map and 18-20 on size 12, whose indices run 10-21. The loop
        // runs from 1 to the count, so a count of 0 places none.
        for (int i = 1; i <= playerInf; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: hDimension - 4, lowerBoundi: iDimension-4, upperBoundh: hDimension-1, upperBoundi: hDimension-1, exclusions: sPlayerInfLine + sRandomHouses + "," + sGamePieces);
            // The trailing comma keeps this list's last key separate when the list is concatenated
            // with the next one in an exclusion string.
            sPlayerInfLine = sPlayerInfLine + sTempCoordinate + ",";
        }
        Debug.Log("Player Inf Coordinates: " + sPlayerInfLine);
        for (int i = 1; i <= AIInf; i++)
        {
            // Computer units come from lbOffset up to lbOffset+4 exclusive, so indices 0-3 on
            // small maps and 10-13 on large ones. bPlayer is false so that a redraw stays in the
            // computer's half.
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: lbOffset, upperBoundh: lbOffset+4, lowerBoundi: lbOffset, upperBoundi: lbOffset + 4, exclusions: AIInfLine + sRandomHouses + "," + sGamePieces, bPlayer: false);
            AIInfLine = AIInfLine + sTempCoordinate + ",";
        }
        Debug.Log("AI Inf Coordinates: " + AIInfLine);

        // Exclusions grow by one list per type for each side. Cavalry avoids infantry and earlier
        // cavalry, artillery also avoids cavalry, and so on through militia.
        for (int i = 1; i <= playerCav; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: hDimension - 4, lowerBoundi: iDimension - 4, upperBoundh: hDimension - 1, upperBoundi: hDimension - 1, exclusions: sPlayerInfLine + sPlayerCavLine + sRandomHouses + "," + sGamePieces);
            sPlayerCavLine = sPlayerCavLine + sTempCoordinate + ",";
        }
        Debug.Log("Player Cav Coordinates: " + sPlayerCavLine);
        for (int i = 1; i <= AICav; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: lbOffset, upperBoundh: lbOffset + 4, lowerBoundi: lbOffset, upperBoundi: lbOffset + 4, exclusions: AIInfLine + AICavLine + sRandomHouses + "," + sGamePieces, bPlayer: false);
            AICavLine = AICavLine + sTempCoordinate + ",";
        }
        Debug.Log("AI Cav Coordinates: " + AICavLine);

        for (int i = 1; i <= playerArt; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: hDimension - 4, lowerBoundi: iDimension - 4, upperBoundh: hDimension - 1, upperBoundi: hDimension - 1, exclusions: sPlayerInfLine + sPlayerCavLine + sPlayerArtLine + sRandomHouses + "," + sGamePieces);
            sPlayerArtLine = sPlayerArtLine + sTempCoordinate + ",";
        }
        Debug.Log("Player Art Coordinates: " + sPlayerArtLine);
        for (int i = 1; i <= AIArt; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: lbOffset, upperBoundh: lbOffset + 4, lowerBoundi: lbOffset, upperBoundi: lbOffset + 4, exclusions: AIInfLine + AICavLine + AIArtLine + sRandomHouses + "," + sGamePieces, bPlayer: false);
            AIArtLine = AIArtLine + sTempCoordinate + ",";
        }
        Debug.Log("AI Art Coordinates: " + AIArtLine);

        // Scl units use the Special prefabs in the grid pass below.
        for (int i = 1; i <= playerScl; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: hDimension - 4, lowerBoundi: iDimension - 4, upperBoundh: hDimension - 1, upperBoundi: hDimension - 1, 
                exclusions: sPlayerInfLine + sPlayerCavLine + sPlayerArtLine + sPlayerSclLine + sRandomHouses + "," + sGamePieces);
            sPlayerSclLine = sPlayerSclLine + sTempCoordinate + ",";
        }
        Debug.Log("Player Scl Coordinates: " + sPlayerSclLine);
        for (int i = 1; i <= AIScl; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: lbOffset, upperBoundh: lbOffset + 4, lowerBoundi: lbOffset, upperBoundi: lbOffset + 4, exclusions: AIInfLine + AICavLine + AIArtLine + AISclLine + sRandomHouses + "," + sGamePieces, bPlayer: false);
            AISclLine = AISclLine + sTempCoordinate + ",";
        }
        Debug.Log("AI Scl Coordinates: " + AISclLine);

        for (int i = 1; i <= playerMil; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: hDimension - 4, lowerBoundi: iDimension - 4, upperBoundh: hDimension - 1, upperBoundi: hDimension - 1, 
                exclusions: sPlayerInfLine + sPlayerCavLine + sPlayerArtLine + sPlayerSclLine + sPlayerMilLine + sRandomHouses + "," + sGamePieces);
            sPlayerMilLine = sPlayerMilLine + sTempCoordinate + ",";
        }
        Debug.Log("Player Mil Coordinates: " + sPlayerMilLine);
        for (int i = 1; i <= AIMil; i++)
        {
            sTempCoordinate = GetCoordinate(largeMap, lowerBoundh: lbOffset, upperBoundh: lbOffset + 4, lowerBoundi: lbOffset, upperBoundi: lbOffset + 4, exclusions: AIInfLine + AICavLine + AIArtLine + AISclLine + AIMilLine + sRandomHouses + "," + sGamePieces, bPlayer: false);
            AIMilLine = AIMilLine + sTempCoordinate + ",";
        }
        Debug.Log("AI Mil Coordinates: " + AIMilLine);

        // One pass over every cell, row by row. The index ranges match the key ranges used above,
        // so i.ToString()+j.ToString() rebuilds the same key; for example, i=14 and j=19 give
        // "1419".
        for (int i = 0+lbOffset; i < hDimension; i++)
        {
            for (int j = 0+lbOffset; j < iDimension; j++)
            {

                // Odd columns shift by 0.95 along z, half the 1.9 row step, which staggers the
                // columns into a hex layout.
                if (j % 2 == 0)
                {
                    heightForOffsetHex = 0;
                }
                else
                {
                    heightForOffsetHex = 0.95f;
                }

                GameObject oTemp;

                // Each cell gets exactly one base tile, chosen in the order river, bridge, tree,
                // town house, field. A key found in two lists takes the first match.
                if (sGamePieces.Contains(i.ToString()+j.ToString()))
                {
                    oTemp = Instantiate(pHexRiverTile);
                    // For i=3 and j=1, x = 1 × 1.66 = 1.66 and z = 0.95 + 3 × (−1.9) = −4.75.
                    oTemp.transform.position = new Vector3((j * widthForOffsetHex), 0, heightForOffsetHex + (i * depthForOffsetRow));
                    // The name embeds the key, for example oRiverTile1419, so a tile can be
                    // matched to its list entry.
                    oTemp.name = "oRiverTile" + i + j;
                    oTemp.transform.Rotate(new Vector3(0, 60, 0));
                    // River tiles are marked occupied as soon as they are created.
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                }
                else if (sBridges.Contains(i.ToString()+j.ToString()))
                {
                    oTemp = Instantiate(pHexBridgeTile);
                    oTemp.transform.position = new Vector3((j * widthForOffsetHex), 0, heightForOffsetHex + (i * depthForOffsetRow));
                    oTemp.name = "oHexTile" + i + j;
                    oTemp.transform.Rotate(new Vector3(0, 60, 0));
                }
                else if (sTrees.Contains(i.ToString() + j.ToString()))
                {
                    oTemp = Instantiate(ptreeTile);
                    oTemp.transform.position = new Vector3((j * widthForOffsetHex), 0, heightForOffsetHex + (i * depthForOffsetRow));
                    oTemp.name = "oHexTile" + i + j;
                    oTemp.transform.Rotate(new Vector3(0, 0, 0));
                    // Tree tiles grant cover. The counter rotation gives consecutive trees
                    // different facings.
                    oTemp.transform.GetComponent<Tile>().cover = true;
                    oTemp.transform.Rotate(new Vector3(0, iTreeRotationCounter, 0));
                    iTreeRotationCounter = iTreeRotationCounter + 60;
                }
                else if (sHouses.Contains(i.ToString() +j.ToString()))
                {
                    // Town houses use pHouseii, are turned −120 degrees and act as garrison
                    // points.
                    oTemp = Instantiate(pHouseii);
                    oTemp.transform.position = new Vector3((j * widthForOffsetHex), 0, heightForOffsetHex + (i * depthForOffsetRow));
                    oTemp.name = "oHexTile" + i + j;
                    oTemp.transform.Rotate(new Vector3(0, -120, 0));
                    oTemp.gameObject.GetComponent<Tile>().garrisonPoint = true;
                    // With special number 1, every size's town layout has a single house, which
                    // becomes the only victory point and is worth 100. Unity throws if the
                    // VictoryPoint tag is not defined in the project.
                    if (mapSpecialNumber == 1)
                    {
                        oTemp.gameObject.GetComponent<Tile>().victoryPoint = true;
                        oTemp.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                        oTemp.gameObject.tag = "VictoryPoint";
                    }
                }
                else
                {
                     // Field tiles share their own rotation counter, so neighbouring plain tiles
                     // are turned 60 degrees apart.
                     oTemp = Instantiate(pHexFieldTile);
                    oTemp.transform.position = new Vector3((j * widthForOffsetHex), 0, heightForOffsetHex + (i * depthForOffsetRow));
                     oTemp.name = "oHexTile" + i + j;
                    oTemp.transform.Rotate(new Vector3(0, iFieldTileRotationCounter, 0));
                    iFieldTileRotationCounter = iFieldTileRotationCounter + 60;
                }


                // Random houses sit on top of the base tile: even rows get pHousei and odd rows a
                // windmill. Either one marks the tile occupied, and both share
                // iHouseRotationCounter.
                if (sRandomHouses.Contains(i.ToString()+j.ToString()) && i%2 == 0)
                {
                    GameObject oTempHouse;
                    oTempHouse = Instantiate(pHousei);
                    oTempHouse.transform.position = oTemp.transform.position;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTempHouse.transform.Rotate(new Vector3(0, iHouseRotationCounter, 0));
                    iHouseRotationCounter = iHouseRotationCounter + 60;
                }

                if (sRandomHouses.Contains(i.ToString() + j.ToString()) && i % 2 == 1)
                {
                    GameObject oWindmill;
                    oWindmill = Instantiate(pwindmill);
                    oWindmill.transform.position = oTemp.transform.position;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oWindmill.transform.Rotate(new Vector3(0, iHouseRotationCounter, 0));
                    iHouseRotationCounter = iHouseRotationCounter + 60;
                }

                // Each unit block spawns the prefab on the tile, sets the unit's faction and
                // localTile, marks the tile occupied and makes the unit the tile's occupant.
                // Computer units face 120 degrees and player units −60, half a turn apart.
                if (AIInfLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempInf;
                    oTempInf = Instantiate(pUAILine);
                    oTempInf.transform.position = oTemp.transform.position;
                    oTempInf.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempInf.gameObject.GetComponent<Unit>().faction = AIFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempInf.gameObject.GetComponent<Unit>();
                    oTempInf.transform.Rotate(new Vector3(0, 120, 0));
                }


                if (sPlayerInfLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempInf;
                    oTempInf = Instantiate(pUPlayerLine);
                    oTempInf.transform.position = oTemp.transform.position;
                    oTempInf.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempInf.gameObject.GetComponent<Unit>().faction = playerFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempInf.gameObject.GetComponent<Unit>();
                    oTempInf.transform.Rotate(new Vector3(0, -60, 0));
                }

                // Computer cavalry, placed after both infantry blocks on the same tile position.
                if (AICavLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempCav;
                    oTempCav = Instantiate(pUAICavalry);
                    oTempCav.transform.position = oTemp.transform.position;
                    oTempCav.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempCav.gameObject.GetComponent<Unit>().faction = AIFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempCav.gameObject.GetComponent<Unit>();
                    oTempCav.transform.Rotate(new Vector3(0, 120, 0));
                }
                if (sPlayerCavLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempInf;
                    oTempInf = Instantiate(pUPlayerCavalry);
                    oTempInf.transform.position = oTemp.transform.position;
                    oTempInf.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempInf.gameObject.GetComponent<Unit>().faction = playerFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempInf.gameObject.GetComponent<Unit>();
                    oTempInf.transform.Rotate(new Vector3(0, -60, 0));
                }

                // Artillery follows the same linking steps; only the prefab differs.
                if (AIArtLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempArt;
                    oTempArt = Instantiate(pUAIArtillery);
                    oTempArt.transform.position = oTemp.transform.position;
                    oTempArt.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempArt.gameObject.GetComponent<Unit>().faction = AIFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempArt.gameObject.GetComponent<Unit>();
                    oTempArt.transform.Rotate(new Vector3(0, 120, 0));
                }
                if (sPlayerArtLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempInf;
                    oTempInf = Instantiate(pUPlayerArtillery);
                    oTempInf.transform.position = oTemp.transform.position;
                    oTempInf.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempInf.gameObject.GetComponent<Unit>().faction = playerFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempInf.gameObject.GetComponent<Unit>();
                    oTempInf.transform.Rotate(new Vector3(0, -60, 0));
                }

                if (AISclLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempArt;
                    oTempArt = Instantiate(pUAISpecial);
                    oTempArt.transform.position = oTemp.transform.position;
                    oTempArt.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempArt.gameObject.GetComponent<Unit>().faction = AIFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempArt.gameObject.GetComponent<Unit>();
                    oTempArt.transform.Rotate(new Vector3(0, 120, 0));
                }
                if (sPlayerSclLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempInf;
                    oTempInf = Instantiate(pUPlayerSpecial);
                    oTempInf.transform.position = oTemp.transform.position;
                    oTempInf.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempInf.gameObject.GetComponent<Unit>().faction = playerFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempInf.gameObject.GetComponent<Unit>();
                    oTempInf.transform.Rotate(new Vector3(0, -60, 0));
                }

                // If a key were in several unit lists, every matching block would spawn its unit.
                // Only the last one checked would remain the tile's occupant.
                if (AIMilLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempArt;
                    oTempArt = Instantiate(pUAIMilitia);
                    oTempArt.transform.position = oTemp.transform.position;
                    oTempArt.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempArt.gameObject.GetComponent<Unit>().faction = AIFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempArt.gameObject.GetComponent<Unit>();
                    oTempArt.transform.Rotate(new Vector3(0, 120, 0));
                }
                // Player militia is the last block checked, so its unit would end as occupant on a
                // cell matched by several lists.
                if (sPlayerMilLine.Contains(i.ToString() + j.ToString()))
                {
                    GameObject oTempInf;
                    oTempInf = Instantiate(pUPlayerMilitia);
                    oTempInf.transform.position = oTemp.transform.position;
                    oTempInf.gameObject.GetComponent<Unit>().localTile = oTemp;
                    oTempInf.gameObject.GetComponent<Unit>().faction = playerFaction;
                    oTemp.gameObject.GetComponent<Tile>().occupied = true;
                    oTemp.gameObject.GetComponent<Tile>().occupant = oTempInf.gameObject.GetComponent<Unit>();
                    oTempInf.transform.Rotate(new Vector3(0, -60, 0));
                }

            }

        }

    }



}
