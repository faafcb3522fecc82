/*
 * Builds a fixed 28-by-40 hex battlefield and then fills it with units, either from hard-coded
 * start cells or from a save file. GenerateField walks every column and row, joins the two numbers
 * into a four-character key, and picks each tile's prefab, height, rotation and Tile flags by
 * matching that key against literal lists in one if/else chain. The same key then decides whether
 * starting units for the "Coalition" and "France" factions and a building prop go on that cell.
 * The save-file pass runs only after the whole grid exists, because it finds each unit's tile by
 * the name the grid walk gave it.
 */
using System.Globalization;
using UnityEngine;
using System.IO;
using System;
using System.Linq;

/// <summary>
/// Holds no fields, and all the work happens in GenerateField, which a caller invokes with the
/// prefabs to clone. The method destroys nothing before it builds, so calling it twice leaves two
/// full sets of tiles, units and props in the scene.
/// </summary>
public class BorodinoGenerator : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every GameObject parameter is a prefab that is cloned with Instantiate and never placed
    /// itself. loadedFromSave only changes where units come from. When it is false, the hard-coded
    /// start units are added as each cell is built. When it is true, they are skipped and units are
    /// rebuilt from savedata.txt after the walk. Terrain and building props come out the same in
    /// both modes. Instantiate throws when given a null prefab, so every prefab that a reached
    /// branch uses must be assigned.
    /// </summary>
    public void GenerateField(GameObject pHexFieldTile,
        GameObject pHexRiverTile,
        GameObject pHexRiverbendTile,
        GameObject pHexBridgeTile,
        GameObject pURussianLine,
        GameObject pUFrenchLine,
        GameObject pURussianArtillery,
        GameObject pUFrenchArtillery,
         GameObject pURussianCavalry,
         GameObject pUFrenchCavalry,
         GameObject pURussianGrenadiers,
         GameObject pUFrenchGuard,
         GameObject pHousei,
         GameObject pTree,
         GameObject pRedoubt,
         GameObject ptreeTile,
         GameObject pHouseii,
         GameObject pHouseiii,
         GameObject pChurch,
        bool loadedFromSave = false)
    {
        // Camera.main is the first enabled camera tagged MainCamera. With no such camera it is
        // null, and this line throws before any tile is made. The position is fixed and does not
        // depend on the grid.
        Camera.main.transform.position = new Vector3(6.4f, 6.2f, -20.0f);

        // Spacing along x between neighbouring rows, because the row index is multiplied onto x.
        // Row 10 sits at x = 16.6 and row 49 at x = 81.34.
        float widthForOffsetHex = 1.66f;
        // Reassigned to 0 or 0.95 at the start of every row, so this starting value never reaches
        // a tile.
        float heightForOffsetHex = 0.95f;
        // Spacing along z between columns. It is exactly twice the 0.95 odd-row shift, so each odd
        // row sits half a column step off its even neighbours and the cells interlock as hexes. On
        // even rows, column 10 lies at z = −19.0 and column 37 at z = −70.3.
        float depthForOffsetRow = -1.90f;

        // iTreeRotationCounter, iFieldTileRotationCounter and iHouseRotationCounter are rotation
        // counters for woods, plain fields and buildings. They keep going up for the whole grid
        // rather than starting again on each row.
        int iTreeRotationCounter = 60;
        // Advanced only in the ordinary field branch. Raised grey fields use a fixed angle and
        // leave it untouched.
        int iFieldTileRotationCounter = 60;
        // Used by every building prop added after the tile, whatever its kind, so all props draw
        // from one sequence of facings.
        int iHouseRotationCounter = 60;
        //------------ field generation
           for (int nbrColumn = 10; nbrColumn < 38; nbrColumn++)
           {
               // Column is the outer loop and row the inner, so cells are visited (10,10), (10,11)
               // … (10,49), then (11,10) and onward, and the rotation counters depend on this
               // order. Both ranges hold only two-digit numbers, 10–37 and 10–49, which keeps
               // every key at four characters with the column digits first. That gives 28 × 40 =
               // 1120 cells, and each gets exactly one tile.
               for (int nbrRow = 10; nbrRow < 50; nbrRow++)
               {
                   // Even rows get no shift and odd rows move 0.95 toward +z. For example, row 20
                   // of column 15 sits at z = −28.5, and row 21 of the same column at z = −27.55.
                   if(nbrRow % 2 == 0)
                   {
                       heightForOffsetHex = 0f;
                   }
                   else
                   {
                       heightForOffsetHex = .95f;
                   }
                   // Every branch of the chain below assigns this, the final else included, so it
                   // always holds this cell's tile when the unit and building checks run.
                   GameObject newHexTile;
                   // The key is the column digits followed by the row digits: column 10, row 43
                   // gives "1043". Both parts always have two digits, so no two cells share a key.
                   // The chain is if/else, so only the first branch whose list holds a key runs,
                   // and that listing alone decides the tile. Editing a cell therefore means
                   // checking every earlier list for the same key. Straight river cells that keep
                   // their prefab's own rotation come first.
                   if (nbrColumn.ToString() + nbrRow.ToString() == "1043" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1143" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1137" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1336" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2629" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2729" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2829" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1243" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2029" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1833" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2125" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2325" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2816" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2916" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "3124" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "3024" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "3324" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "3224" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "3016" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1421" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1521" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1621" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1721" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1821" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1921" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2121" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2021" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "3216" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "3316" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2824" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2924")
                   {
                       newHexTile = Instantiate(pHexRiverTile);
                       // World position comes from the cell: x = row × 1.66 and z = shift + column
                       // × −1.90. For example, column 12, row 11 (odd) gives x = 18.26 and z = 0.95
                       // − 22.8 = −21.85. Because depthForOffsetRow is negative, higher columns lie
                       // further toward −z.
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       // The tile's name is its prefix plus the key, for example "oRiverTile1043".
                       // The save reload finds tiles by this exact name, so changing a prefix
                       // changes which saved tile names can still be found.
                       newHexTile.gameObject.name = "oRiverTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // A zero rotation keeps the prefab's own facing. The later straight-river
                       // branches differ from this one only in the angle.
                       newHexTile.transform.Rotate(new Vector3(0f, 0, 0f));
                       // River cells are flagged occupied as soon as they exist. This is the same
                       // flag a unit sets on its tile, so these cells read as taken even though
                       // occupant stays empty. The bridge branches below leave the flag at the
                       // prefab's value.
                       newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                   }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "2619" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1933" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2225" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2625" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2221" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3116")
                   {
                       // Bridges come in three facings: 0° here, and −60° and +60° in the next two
                       // branches. They use the plain oHexTile name prefix rather than oRiverTile,
                       // and they do not touch occupied.
                       newHexTile = Instantiate(pHexBridgeTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       newHexTile.transform.Rotate(new Vector3(0f, 0, 0f));
                   }
                   else if (
                        nbrColumn.ToString() + nbrRow.ToString() == "2523" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2635" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2636")
                   {
                       newHexTile = Instantiate(pHexBridgeTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // Rotate adds −60° about y to the prefab's rotation. Any multiple of 60°
                       // maps a hexagon onto itself, so the tile outline still meets its
                       // neighbours.
                       newHexTile.transform.Rotate(new Vector3(0f, -60f, 0f));
                    }
                    else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "2718")
                   {
                       newHexTile = Instantiate(pHexBridgeTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // A +60° bridge, used only for the cell at column 27, row 18.
                       newHexTile.transform.Rotate(new Vector3(0f, 60f, 0f));
                        }
                        else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "1638" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1345" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1346" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1748" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1749" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "1634" ||
                        nbrColumn.ToString() + nbrRow.ToString() == "2718")
                   {
                       // Straight river turned +60°. Together with the 0° branch and the −60°
                       // branch next, this gives the three directions a straight channel can run
                       // across a hex, one for each pair of opposite edges.
                       newHexTile = Instantiate(pHexRiverTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oRiverTile" + nbrColumn.ToString() + nbrRow.ToString();
                       newHexTile.transform.Rotate(new Vector3(0f, 60f, 0f));
                       newHexTile.gameObject.GetComponent<Tile>().occupied = true;

                   }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "2422" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2523" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2534" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2635" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2737" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2636" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1736" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2421" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1118" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1219" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1117" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1016" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1015" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1220")
                   {
                       // Straight river turned −60°, the third axis, 120° away from the +60°
                       // branch. Like the other river branches, these cells are marked occupied.
                       newHexTile = Instantiate(pHexRiverTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oRiverTile" + nbrColumn.ToString() + nbrRow.ToString();
                       newHexTile.transform.Rotate(new Vector3(0f, -60f, 0f));
                        newHexTile.gameObject.GetComponent<Tile>().occupied = true;

                   }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "1037" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1236" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1737" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1146" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1445" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1544" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1746" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1733" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1929" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2025" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2724" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2519" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2320")
                   {
                       // The six riverbend branches use the same prefab at 0°, 180°, −60°, −120°,
                       // +60° and +120°, covering every 60° step. They differ only in that angle
                       // and in their key lists, and all of them mark the tile occupied.
                       newHexTile = Instantiate(pHexRiverbendTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       // Bend names use the oRiverBendTile prefix, so a saved unit can only be
                       // matched to a bend cell through a tile name with that prefix.
                       newHexTile.gameObject.name = "oRiverBendTile" + nbrColumn.ToString() + nbrRow.ToString();
                       newHexTile.transform.Rotate(new Vector3(0f, 0, 0f));
                        newHexTile.gameObject.GetComponent<Tile>().occupied = true;

                   }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "1237" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1639" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1246" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1347" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1545" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1747" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1837" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2725" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2321" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2420" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2719" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2033" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2129")
                   {
                       newHexTile = Instantiate(pHexRiverbendTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oRiverBendTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // 180° bend. Turning the 0° shape half way round moves each edge the
                       // channel uses to the opposite edge.
                       newHexTile.transform.Rotate(new Vector3(0f, 180f, 0f));
                        newHexTile.gameObject.GetComponent<Tile>().occupied = true;

                   }
                   else if (
                      nbrColumn.ToString() + nbrRow.ToString() == "1436" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "1343" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "1644" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "1735" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2031" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2127" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2425")
                   {
                       newHexTile = Instantiate(pHexRiverbendTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oRiverBendTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // −60° bend. A negative y angle turns the tile the other way from the
                       // positive branches, so −60° and +60° are one-edge steps in opposite
                       // directions.
                       newHexTile.transform.Rotate(new Vector3(0f, -60f, 0f));
                        newHexTile.gameObject.GetComponent<Tile>().occupied = true;

                   }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "1537" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1344" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1745" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1847" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2032" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1847" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2526" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2528" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2817" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2815" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2813" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2811" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2530" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2532" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2738" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2740" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2742" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2744" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2746" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2748" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2128" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2524")
                   {
                       newHexTile = Instantiate(pHexRiverbendTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oRiverBendTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // −120° bend, which looks the same as +240°. Column runs such as 25, rows
                       // 24–33, and 27, rows 38–49, alternate cell by cell between this list and
                       // the +60° list.
                       newHexTile.transform.Rotate(new Vector3(0f, -120f, 0f));
                        newHexTile.gameObject.GetComponent<Tile>().occupied = true;

                   }
                   else if (
                      nbrColumn.ToString() + nbrRow.ToString() == "1438" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "1646" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "1635" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "1830" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "1926" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2527" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2529" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2716" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2714" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2712" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2710" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2531" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2533" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2739" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2741" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2743" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2745" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2525" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2747" ||
                      nbrColumn.ToString() + nbrRow.ToString() == "2749")
                   {
                       newHexTile = Instantiate(pHexRiverbendTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oRiverBendTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // +60° bend, exactly 180° from the −120° branch. These are the two facings
                       // that the alternating column runs switch between.
                       newHexTile.transform.Rotate(new Vector3(0f, 60f, 0f));
                        newHexTile.gameObject.GetComponent<Tile>().occupied = true;

                   }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "1539" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1247" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1931" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2027" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2426" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1321" 
                       )
                   {
                       newHexTile = Instantiate(pHexRiverbendTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oRiverBendTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // +120° bend, the last of the six facings.
                       newHexTile.transform.Rotate(new Vector3(0f, 120f, 0f));
                        newHexTile.gameObject.GetComponent<Tile>().occupied = true;

                   }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "1010" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1011" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1012" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1013" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1510" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1511" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1512" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1513" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1514" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1515" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1516" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1517" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1518" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1519" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1410" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1411" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1412" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1413" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1414" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1415" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1416" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1417" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1418" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1419" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1310" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1311" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1312" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1313" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1314" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1315" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1316" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1317" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1318" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1319" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1210" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1211" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1212" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1213" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1214" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1215" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1216" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1217" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1218" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1110" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1111" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1112" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1113" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1114" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1115" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1116" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1643" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1642" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1641" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1744" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1743" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1742" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1840" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1939" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2039" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1938" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2038" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "1937" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2037" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2621" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2622" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2723" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2721" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2722" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2823" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2821" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2822" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2923" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3023" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2922" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2921" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3021" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3022" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3123" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3223" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3722" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3723" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3724" )
                   {
                       // Wood tiles give cover. The first Rotate by 0 does nothing. The actual
                       // facing comes from iTreeRotationCounter.
                       newHexTile = Instantiate(ptreeTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       // Woods use the plain oHexTile prefix and, unlike river cells, are not
                       // flagged occupied.
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       newHexTile.transform.Rotate(new Vector3(0f, 0, 0f));
                        // transform.GetComponent reaches the same Tile as gameObject.GetComponent,
                        // because a Transform and its GameObject share one set of components.
                        newHexTile.transform.GetComponent<Tile>().cover = true;
                        // iTreeRotationCounter goes up by 60 for each wood tile, so neighbouring
                        // woods face different ways and the pattern does not look repeated: 60,
                        // 120, 180 and so on. Rotate adds to the current angle and the value is
                        // never wrapped, but any angle above 360 looks the same as its remainder
                        // after dividing by 360.
                        newHexTile.transform.Rotate(new Vector3(0f, iTreeRotationCounter, 0f));
                        iTreeRotationCounter += 60;
                   }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "2727" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3425" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3525" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3625")
                   {
                       newHexTile = Instantiate(pRedoubt);
                       // Redoubts stand raised at y = 0.25. A unit placed on one copies the tile's
                       // position and takes that height as well.
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.25f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // Every redoubt gets the same +60° turn, whatever its neighbours are.
                       newHexTile.transform.Rotate(new Vector3(0f, 60f, 0f));
                        // blockedTo gets the same literal "E_F" on every redoubt cell.
                        newHexTile.gameObject.GetComponent<Tile>().blockedTo = "E_F";
                        // GetComponentInChildren checks the tile object first, then its children,
                        // and returns the first MeshRenderer it finds. Going through .material
                        // gives that renderer its own material copy, so the grey tint leaves the
                        // prefab and the other tiles unchanged.
                        newHexTile.GetComponentInChildren<MeshRenderer>().material.color = Color.grey;
                        newHexTile.transform.GetComponent<Tile>().cover = true;
                        // Redoubts set cover just as woods do, and they also carry their own
                        // redoubt flag.
                        newHexTile.transform.GetComponent<Tile>().redoubt = true;
                   }
                   else if(
                       nbrColumn.ToString() + nbrRow.ToString() == "2827")
                   {
                       // Same redoubt setup as the branch above. It has its own branch so that
                       // this one cell can also carry the victory-point data set at the end.
                       newHexTile = Instantiate(pRedoubt);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.25f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       newHexTile.transform.Rotate(new Vector3(0f, 60f, 0f));
                       newHexTile.gameObject.GetComponent<Tile>().blockedTo = "E_F";
                       newHexTile.GetComponentInChildren<MeshRenderer>().material.color = Color.grey;
                       newHexTile.transform.GetComponent<Tile>().cover = true;
                       newHexTile.transform.GetComponent<Tile>().redoubt = true;
                       // The value 100 is stored on the Tile. The flag and the tag below then mark
                       // the same cell in two ways: one on the component and one on the
                       // GameObject.
                       newHexTile.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                       // Unity throws when assigning a tag that is not defined in the project's
                       // tag list, so "VictoryPoint" must exist there.
                       newHexTile.gameObject.tag = "VictoryPoint";
                       newHexTile.gameObject.GetComponent<Tile>().victoryPoint = true;

                   }

                   //church
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "73")
                   {
                       newHexTile = Instantiate(pChurch);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       newHexTile.gameObject.GetComponent<Tile>().garrisonPoint = true;
                       newHexTile.gameObject.GetComponent<Tile>().victoryPointValue = 100;
                       newHexTile.gameObject.GetComponent<Tile>().victoryPoint = true;
                       newHexTile.transform.Rotate(new Vector3(0f, -120, 0f));
                       newHexTile.gameObject.tag = "garrison";
                   }
                   //end church
                   else if (nbrColumn.ToString() + nbrRow.ToString() == "2825" || 
                       nbrColumn.ToString() + nbrRow.ToString() == "2925" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3025" || 
                       nbrColumn.ToString() + nbrRow.ToString() == "3125" || 
                       nbrColumn.ToString() + nbrRow.ToString() == "3225" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3325" || 
                       nbrColumn.ToString() + nbrRow.ToString() == "3027" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3725" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2826" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2926" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3026" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3126" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3226" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3326" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3426" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3526" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3626" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3726" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2927" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3127" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3227" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3327" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3427" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3527" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3627" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "3727"
                       )
                   {
                       // Raised grey field cells get y = 0.25, a fixed −120° turn and a grey tint.
                       // They never advance iFieldTileRotationCounter, so their facing does not
                       // depend on how many plain fields came before them. Units listed on these
                       // cells stand at the raised height.
                       newHexTile = Instantiate(pHexFieldTile);
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.25f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       newHexTile.transform.Rotate(new Vector3(0f, -120, 0f));
                       // Tinted through .material, as the redoubts are, so each raised tile gets
                       // its own material copy.
                       newHexTile.GetComponentInChildren<MeshRenderer>().material.color = Color.grey;
                   }
                   else
                   {
                       // Plain field cells rotate in 60° steps using iFieldTileRotationCounter,
                       // which works the same way as iTreeRotationCounter. The grid is always
                       // walked in the same order, so every build gives each cell the same facing.
                       newHexTile = Instantiate(pHexFieldTile);
                       // Ordinary field at ground height. Every cell not named in any list above
                       // ends up here.
                       newHexTile.transform.position = new Vector3(nbrRow * widthForOffsetHex, 0.0f, heightForOffsetHex + nbrColumn * depthForOffsetRow);
                       newHexTile.gameObject.name = "oHexTile" + nbrColumn.ToString() + nbrRow.ToString();
                       // The counter starts at 60, so the first plain cell turns 60°, the second
                       // 120°, and the sixth 360°, which looks the same as the prefab's own
                       // facing. The pattern then repeats every six plain cells. Adding or
                       // removing a special cell shifts the facing of every plain cell after it in
                       // walk order.
                       newHexTile.transform.Rotate(new Vector3(0f, iFieldTileRotationCounter, 0f));
                        iFieldTileRotationCounter += 60;
                   }
                   // start Units
                   if(!loadedFromSave)
                    {
                        //russians
                        //artillery
                        if (nbrColumn.ToString() + nbrRow.ToString() == "2727" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "2827" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "3726" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "2036" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "1936" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "3326")
                        {
                            // Starting units are created only on a fresh game, as each cell is
                            // finished. Each list is a separate if rather than part of an else
                            // chain, so every cell is tested against all of them. Placement always
                            // follows one pattern: the unit copies the tile's position, localTile
                            // points at the tile GameObject, the tile's occupant points back at
                            // the Unit component, and occupied is set true. These values describe
                            // one relation and are always written together.
                            GameObject newURussian;
                            newURussian = Instantiate(pURussianArtillery);
                            // Copying the tile's position puts units on raised redoubt and grey
                            // cells at y = 0.25.
                            newURussian.transform.position = newHexTile.transform.position;
                            // localTile holds the tile's GameObject, while occupant holds the Unit
                            // component, so the two links have different types.
                            newURussian.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            // Russian prefabs get faction "Coalition" and French prefabs get
                            // "France". The reload pass writes the same strings.
                            newURussian.gameObject.GetComponent<Unit>().faction = "Coalition";
                            newURussian.gameObject.GetComponent<Unit>().bAIDefensiveStance = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newURussian.gameObject.GetComponent<Unit>();
                            // Adds −90° about y on top of the prefab's rotation. The French line
                            // and cavalry use +90°, so the two sides face opposite ways.
                            newURussian.transform.Rotate(new Vector3(0f, -90f, 0f));
                        }
                        //line
                        if ( nbrColumn.ToString() + nbrRow.ToString() == "3525" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "3625" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "3725" 
                            )
                        {
                            // Line units on cells 3525, 3625 and 3725. They are set up exactly
                            // like the artillery block, apart from the prefab.
                            GameObject newURussian;
                            newURussian = Instantiate(pURussianLine);
                            newURussian.transform.position = newHexTile.transform.position;
                            newURussian.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newURussian.gameObject.GetComponent<Unit>().faction = "Coalition";
                            newURussian.gameObject.GetComponent<Unit>().bAIDefensiveStance = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newURussian.gameObject.GetComponent<Unit>();
                            newURussian.transform.Rotate(new Vector3(0f, -90f, 0f));
                        }
                        // Second Russian line list. On a fresh game, cell 1836 in this list also
                        // receives a church prop further down.
                        if (nbrColumn.ToString() + nbrRow.ToString() == "68" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "78" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3131" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3231" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "2825" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "2825" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3331" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3133" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3333" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "1836" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3233" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3133" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3127" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "3227" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "1835" ||
                                    nbrColumn.ToString() + nbrRow.ToString() == "2134")
                        {
                            // This Russian line group differs from the one above only in its −60°
                            // facing.
                            GameObject newURussian;
                            newURussian = Instantiate(pURussianLine);
                            newURussian.transform.position = newHexTile.transform.position;
                            newURussian.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newURussian.gameObject.GetComponent<Unit>().faction = "Coalition";
                            newURussian.gameObject.GetComponent<Unit>().bAIDefensiveStance = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newURussian.gameObject.GetComponent<Unit>();
                            newURussian.transform.Rotate(new Vector3(0f, -60f, 0f));
                        }
                        //grenadier
                        if (nbrColumn.ToString() + nbrRow.ToString() == "2237" ||
                                nbrColumn.ToString() + nbrRow.ToString() == "2236")
                        {
                            // Grenadiers at 2236 and 2237. They have the line units' settings and
                            // −90° facing but their own prefab.
                            GameObject newURussian;
                            newURussian = Instantiate(pURussianGrenadiers);
                            newURussian.transform.position = newHexTile.transform.position;
                            newURussian.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newURussian.gameObject.GetComponent<Unit>().faction = "Coalition";
                            newURussian.gameObject.GetComponent<Unit>().bAIDefensiveStance = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newURussian.gameObject.GetComponent<Unit>();
                            newURussian.transform.Rotate(new Vector3(0f, -90f, 0f));
                        }
                        //cavalry
                        if (nbrColumn.ToString() + nbrRow.ToString() == "3529" ||
                                nbrColumn.ToString() + nbrRow.ToString() == "3429" || nbrColumn.ToString() + nbrRow.ToString() == "2336" || nbrColumn.ToString() + nbrRow.ToString() == "2337" || nbrColumn.ToString() + nbrRow.ToString() == "2436" || nbrColumn.ToString() + nbrRow.ToString() == "2437")
                        {
                            // Russian cavalry is the only Russian block that leaves
                            // bAIDefensiveStance at the prefab's value.
                            GameObject newURussian;
                            newURussian = Instantiate(pURussianCavalry);
                            newURussian.transform.position = newHexTile.transform.position;
                            newURussian.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newURussian.gameObject.GetComponent<Unit>().faction = "Coalition";
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newURussian.gameObject.GetComponent<Unit>();
                            newURussian.transform.Rotate(new Vector3(0f, -90f, 0f));
                        }
                        //french
                        //line
                        if (nbrColumn.ToString() + nbrRow.ToString() == "3720" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "3620" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "3420" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "3320" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "2521" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "2520")
                        {
                            // French units get faction "France" and bAIOffensiveStance instead of
                            // the defensive flag. This first line group faces +90°.
                            GameObject newUFrench;
                            newUFrench = Instantiate(pUFrenchLine);
                            newUFrench.transform.position = newHexTile.transform.position;
                            newUFrench.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            newUFrench.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            newUFrench.transform.Rotate(new Vector3(0f, 90f, 0f));
                        }
                        if (nbrColumn.ToString() + nbrRow.ToString() == "1332" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "1431" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "1429" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "1428" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "2617" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "2418" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "2517")
                        {
                            // Second French line group, the same as the first except for its +120°
                            // facing.
                            GameObject newUFrench;
                            newUFrench = Instantiate(pUFrenchLine);
                            newUFrench.transform.position = newHexTile.transform.position;
                            newUFrench.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            newUFrench.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            newUFrench.transform.Rotate(new Vector3(0f, 120f, 0f));
                        }
                        //guard
                        if (nbrColumn.ToString() + nbrRow.ToString() == "2616" ||
                            nbrColumn.ToString() + nbrRow.ToString() == "2516")
                        {
                            // Guard units at 2516 and 2616, set up like the +120° line group but
                            // with their own prefab.
                            GameObject newUFrench;
                            newUFrench = Instantiate(pUFrenchGuard);
                            newUFrench.transform.position = newHexTile.transform.position;
                            newUFrench.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            newUFrench.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            newUFrench.transform.Rotate(new Vector3(0f, 120f, 0f));
                        }
                        //artillery
                        if (nbrColumn.ToString() + nbrRow.ToString() == "3520" ||
                             nbrColumn.ToString() + nbrRow.ToString() == "2419" ||
                             nbrColumn.ToString() + nbrRow.ToString() == "2319")
                        {
                            // French artillery blocks set no stance flag, so the prefab's values
                            // stand.
                            GameObject newUFrench;
                            newUFrench = Instantiate(pUFrenchArtillery);
                            newUFrench.transform.position = newHexTile.transform.position;
                            newUFrench.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            newUFrench.transform.Rotate(new Vector3(0f, 60f, 0f));
                        }
                        if (nbrColumn.ToString() + nbrRow.ToString() == "1430")
                        {
                            // The artillery at 1430 differs from the block above only in its +120°
                            // facing.
                            GameObject newUFrench;
                            newUFrench = Instantiate(pUFrenchArtillery);
                            newUFrench.transform.position = newHexTile.transform.position;
                            newUFrench.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            newUFrench.transform.Rotate(new Vector3(0f, 120f, 0f));
                        }
                        //cavalry
                        if (nbrColumn.ToString() + nbrRow.ToString() == "3417" || nbrColumn.ToString() + nbrRow.ToString() == "3517" ||
                             nbrColumn.ToString() + nbrRow.ToString() == "3516" || nbrColumn.ToString() + nbrRow.ToString() == "3616" ||
                             nbrColumn.ToString() + nbrRow.ToString() == "1625" || nbrColumn.ToString() + nbrRow.ToString() == "1525" ||
                             nbrColumn.ToString() + nbrRow.ToString() == "3615" || nbrColumn.ToString() + nbrRow.ToString() == "3715" ||
                             nbrColumn.ToString() + nbrRow.ToString() == "1424" || nbrColumn.ToString() + nbrRow.ToString() == "1524" ||
                             nbrColumn.ToString() + nbrRow.ToString() == "1624")

                        {
                            // French cavalry gets the offensive stance and the +90° facing, like
                            // the first French line group.
                            GameObject newUFrench;
                            newUFrench = Instantiate(pUFrenchCavalry);
                            newUFrench.transform.position = newHexTile.transform.position;
                            newUFrench.gameObject.GetComponent<Unit>().localTile = newHexTile;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            newUFrench.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                            newHexTile.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            newUFrench.transform.Rotate(new Vector3(0f, 90f, 0f));
                        }
                    }
                   
                   // end Units

                    //church
                    if (nbrColumn.ToString() + nbrRow.ToString() == "1836" || nbrColumn.ToString() + nbrRow.ToString() == "2223")
                   {
                       // Building props are added in both load modes and after any unit, so a
                       // loaded game still shows them. Each prop is a separate object placed at
                       // the tile's position, not a child of the tile. This chain is if/else, so a
                       // cell gets at most one prop.
                       GameObject newhousei;
                       newhousei = Instantiate(pChurch);
                       newhousei.transform.position = newHexTile.transform.position;
                       // The church marks its tile as a garrison point but leaves occupied alone,
                       // so a unit can share the cell. On a fresh game, 1836 also gets a Russian
                       // line unit.
                       newHexTile.gameObject.GetComponent<Tile>().garrisonPoint = true;
                        // iHouseRotationCounter is shared by all building types and goes up by 60
                        // each time, so each building faces a different direction in the order the
                        // grid is walked.
                        newhousei.transform.Rotate(new Vector3(0f, iHouseRotationCounter, 0f));
                        iHouseRotationCounter += 60;
                   }
                   //end church
                   else if (nbrColumn.ToString() + nbrRow.ToString() == "2235" ||
                       nbrColumn.ToString() + nbrRow.ToString() == "2138")
                   {
                       // The two pHouseiii props. Like the single house below, they mark the tile
                       // occupied while leaving occupant empty.
                       GameObject newhouseii;
                       newhouseii = Instantiate(pHouseiii);
                       newhouseii.transform.position = newHexTile.transform.position;
                       newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                       // Walk order fixes each prop's angle. 1836 is reached first and gets 60°,
                       // then 2138 gets 120°, 2223 gets 180°, 2235 gets 240° and 2323 gets 300°.
                       newhouseii.transform.Rotate(new Vector3(0f, iHouseRotationCounter, 0f));
                        iHouseRotationCounter += 60;
                    }
                   else if (
                       nbrColumn.ToString() + nbrRow.ToString() == "2323")
                   {
                       GameObject newhousei;
                       newhousei = Instantiate(pHousei);
                       newhousei.transform.position = newHexTile.transform.position;
                       // Single pHousei prop, which also flags its tile occupied.
                       newHexTile.gameObject.GetComponent<Tile>().occupied = true;
                       newhousei.transform.Rotate(new Vector3(0f, iHouseRotationCounter, 0f));
                        iHouseRotationCounter += 60;
                    }

                }
           }

        // reload units
        if (loadedFromSave)
        {
            // Runs only after the grid loop, because each saved unit is attached to a tile found
            // by name and every tile must already exist. Application.persistentDataPath is Unity's
            // writable per-user folder. The StreamReader constructor throws if the file is
            // missing, and the using declaration closes the reader when this if block ends.
            string path = Application.persistentDataPath + "/savedata.txt";
            using StreamReader reader = new StreamReader(path);
            // The file holds one record per text line, read until the end of the stream. An empty
            // file adds no units, which leaves the grid empty of units.
            while (!reader.EndOfStream)
            {
                GameObject Ustart;
                // Fields are split on '|', and every access splits the line again. Field 1 is the
                // unit type text, field 2 the strength, 3 the tile name, 4 the rotation, 5
                // turnsToWaitUntilNextMove and 6 fired. For example,
                // "u|FrenchLine|12|oHexTile2521|(0, 0.7071, 0, 0.7071)|0|False" becomes a French
                // line unit of strength 12 on tile oHexTile2521 that has not fired.
                string dataline = reader.ReadLine();
                // Records whose first field contains a capital H create nothing here, because the
                // test is case-sensitive. A record with no '|' has only field 0, so reading field
                // 1 below throws IndexOutOfRangeException.
                if(dataline.Split('|')[0].Contains("H"))
                {

                }
                else
                {
                    // Any type text without "French" is treated as Russian. All type tests are
                    // case-sensitive substring checks, so "FrenchLine" matches both "French" and
                    // "Line".
                    if (dataline.Split('|')[1].Contains("French"))
                    {

                        // Line and Guard share one block. A type containing "Guard" gets the Guard
                        // prefab, and anything else reaching here gets Line.
                        if(dataline.Split('|')[1].Contains("Line") || dataline.Split('|')[1].Contains("Guard"))
                        {
                            GameObject newUFrench;
                            string uname = dataline.Split('|')[3];
                            // GameObject.Find returns an active object with exactly this name,
                            // here a tile named during the grid walk such as "oHexTile2521". With
                            // no match it returns null, and reading its transform on the next line
                            // throws.
                            Ustart = GameObject.Find(dataline.Split('|')[3]);
                            newUFrench = Instantiate(dataline.Split('|')[1].Contains("Guard") ? pUFrenchGuard : pUFrenchLine);
                            // The unit copies the found tile's position, so raised tiles still
                            // lift it to y = 0.25.
                            newUFrench.transform.position = Ustart.transform.position;
                            // localTile is set to the found tile, the same object whose occupant
                            // is filled in below.
                            newUFrench.gameObject.GetComponent<Unit>().localTile = Ustart;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            // Convert.ToInt32 parses with the current culture and throws
                            // FormatException on text that is not a whole number.
                            newUFrench.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(dataline.Split('|')[2]);
                            newUFrench.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                            // The turn count and fired flag come from the file here instead of
                            // from the prefab's defaults.
                            newUFrench.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(dataline.Split('|')[5]);
                            // Convert.ToBoolean accepts "True" or "False" in any letter case and
                            // throws on anything else.
                            newUFrench.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(dataline.Split('|')[6]);
                            // The tile links are rebuilt just as for fresh units. A unit saved on
                            // a river or house cell sets occupied true again on a tile that
                            // already had it.
                            Ustart.gameObject.GetComponent<Tile>().occupied = true;
                            Ustart.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            // Removing the parentheses turns "(0, 0.7071, 0, 0.7071)" into "0,
                            // 0.7071, 0, 0.7071".
                            var UquaternionString = dataline.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                            // Splitting on ',' gives x, y, z and w in Quaternion's constructor
                            // order. Each part is parsed as decimal with the invariant culture, so
                            // the decimal mark must be '.'. The space after each comma is allowed
                            // by the default number style, but exponent form such as 1E-05 throws
                            // FormatException. The result replaces the rotation outright rather
                            // than being added with Rotate.
                            newUFrench.transform.rotation = new Quaternion((float)Convert.ToDecimal(UquaternionString.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[3], CultureInfo.InvariantCulture));
                        }
                        // These type checks are separate ifs, so a type text containing several of
                        // the tested words makes one unit per match on the same tile. The last
                        // unit made becomes the tile's occupant.
                        if (dataline.Split('|')[1].Contains("Cav"))
                        {
                            GameObject newUFrench;
                            string uname = dataline.Split('|')[3];
                            Ustart = GameObject.Find(dataline.Split('|')[3]);
                            // Cavalry records restore the same fields as line and guard records.
                            // Only the prefab differs.
                            newUFrench = Instantiate(pUFrenchCavalry);
                            newUFrench.transform.position = Ustart.transform.position;
                            newUFrench.gameObject.GetComponent<Unit>().localTile = Ustart;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            newUFrench.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(dataline.Split('|')[2]);
                            newUFrench.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                            newUFrench.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(dataline.Split('|')[5]);
                            newUFrench.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(dataline.Split('|')[6]);
                            Ustart.gameObject.GetComponent<Tile>().occupied = true;
                            Ustart.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            var UquaternionString = dataline.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                            newUFrench.transform.rotation = new Quaternion((float)Convert.ToDecimal(UquaternionString.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[3], CultureInfo.InvariantCulture));
                        }
                        // Artillery records are restored with the same fields, bAIOffensiveStance
                        // included.
                        if (dataline.Split('|')[1].Contains("Art"))
                        {
                            GameObject newUFrench;
                            string uname = dataline.Split('|')[3];
                            Ustart = GameObject.Find(dataline.Split('|')[3]);
                            newUFrench = Instantiate(pUFrenchArtillery);
                            newUFrench.transform.position = Ustart.transform.position;
                            newUFrench.gameObject.GetComponent<Unit>().localTile = Ustart;
                            newUFrench.gameObject.GetComponent<Unit>().faction = "France";
                            newUFrench.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(dataline.Split('|')[2]);
                            newUFrench.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
                            newUFrench.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(dataline.Split('|')[5]);
                            newUFrench.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(dataline.Split('|')[6]);
                            Ustart.gameObject.GetComponent<Tile>().occupied = true;
                            Ustart.gameObject.GetComponent<Tile>().occupant = newUFrench.gameObject.GetComponent<Unit>();
                            var UquaternionString = dataline.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                            newUFrench.transform.rotation = new Quaternion((float)Convert.ToDecimal(UquaternionString.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[3], CultureInfo.InvariantCulture));
                        }
                    }
                    else
                    {
                        // Russian records: Line and Grenadiers share one block, with Grenadiers
                        // picking their own prefab. Every Russian type gets faction "Coalition"
                        // and bAIDefensiveStance.
                        if (dataline.Split('|')[1].Contains("Line") || dataline.Split('|')[1].Contains("Grenadiers"))
                        {
                            GameObject newURussian;
                            string uname = dataline.Split('|')[3];
                            Ustart = GameObject.Find(dataline.Split('|')[3]);
                            // A type containing "Grenadiers" gets that prefab. Any other text
                            // reaching here contains "Line" and gets the line prefab.
                            newURussian = Instantiate(dataline.Split('|')[1].Contains("Grenadiers") ? pURussianGrenadiers : pURussianLine);
                            newURussian.transform.position = Ustart.transform.position;
                            newURussian.gameObject.GetComponent<Unit>().localTile = Ustart;
                            newURussian.gameObject.GetComponent<Unit>().faction = "Coalition";
                            // Every reloaded unit takes its strength from field 2, while fresh
                            // units keep the prefab's value.
                            newURussian.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(dataline.Split('|')[2]);
                            newURussian.gameObject.GetComponent<Unit>().bAIDefensiveStance = true;
                            newURussian.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(dataline.Split('|')[5]);
                            newURussian.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(dataline.Split('|')[6]);
                            Ustart.gameObject.GetComponent<Tile>().occupied = true;
                            Ustart.gameObject.GetComponent<Tile>().occupant = newURussian.gameObject.GetComponent<Unit>();
                            var UquaternionString = dataline.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                            newURussian.transform.rotation = new Quaternion((float)Convert.ToDecimal(UquaternionString.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[3], CultureInfo.InvariantCulture));
                        }
                        // Russian cavalry, restored with the same fields as the other Russian
                        // types.
                        if (dataline.Split('|')[1].Contains("Cav"))
                        {
                            GameObject newURussian;
                            string uname = dataline.Split('|')[3];
                            Ustart = GameObject.Find(dataline.Split('|')[3]);
                            newURussian = Instantiate(pURussianCavalry);
                            newURussian.transform.position = Ustart.transform.position;
                            newURussian.gameObject.GetComponent<Unit>().localTile = Ustart;
                            newURussian.gameObject.GetComponent<Unit>().faction = "Coalition";
                            newURussian.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(dataline.Split('|')[2]);
                            newURussian.gameObject.GetComponent<Unit>().bAIDefensiveStance = true;
                            newURussian.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(dataline.Split('|')[5]);
                            newURussian.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(dataline.Split('|')[6]);
                            Ustart.gameObject.GetComponent<Tile>().occupied = true;
                            Ustart.gameObject.GetComponent<Tile>().occupant = newURussian.gameObject.GetComponent<Unit>();
                            var UquaternionString = dataline.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                            newURussian.transform.rotation = new Quaternion((float)Convert.ToDecimal(UquaternionString.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[3], CultureInfo.InvariantCulture));
                        }
                        // Russian artillery, the last type. A Russian record whose type text
                        // matches none of Line, Grenadiers, Cav or Art creates nothing.
                        if (dataline.Split('|')[1].Contains("Art"))
                        {
                            GameObject newURussian;
                            string uname = dataline.Split('|')[3];
                            Ustart = GameObject.Find(dataline.Split('|')[3]);
                            newURussian = Instantiate(pURussianArtillery);
                            newURussian.transform.position = Ustart.transform.position;
                            newURussian.gameObject.GetComponent<Unit>().localTile = Ustart;
                            newURussian.gameObject.GetComponent<Unit>().faction = "Coalition";
                            newURussian.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(dataline.Split('|')[2]);
                            newURussian.gameObject.GetComponent<Unit>().bAIDefensiveStance = true;
                            newURussian.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(dataline.Split('|')[5]);
                            newURussian.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(dataline.Split('|')[6]);
                            Ustart.gameObject.GetComponent<Tile>().occupied = true;
                            Ustart.gameObject.GetComponent<Tile>().occupant = newURussian.gameObject.GetComponent<Unit>();
                            var UquaternionString = dataline.Split('|')[4].Replace("(", string.Empty).Replace(")", string.Empty);
                            // Same quaternion parsing as every other block: the parentheses are
                            // stripped and the four comma-separated parts are read in x, y, z, w
                            // order.
                            newURussian.transform.rotation = new Quaternion((float)Convert.ToDecimal(UquaternionString.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(UquaternionString.Split(',')[3], CultureInfo.InvariantCulture));
                        }

                        
                    }
                }

               
                
            }
        }
    }
}
