/*
 * Builds a fixed 10 by 10 hex battlefield, choosing each tile's prefab, flags and rotation from
 * its row and column. It then either places the scenario's starting units or, when loading,
 * rebuilds units from a pipe-separated save file. Tiles and units are linked both ways: a unit's
 * localTile names its tile, and that tile's Tile component gets occupied set and occupant pointed
 * at the unit. The save pass must run after the grid exists, because it finds each unit's tile by
 * the object name given during generation. Houses mark their tile occupied without any occupant.
 */
using System.Globalization;
using System.IO;
using UnityEngine;

public class ArcolaGenerator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Takes the prefabs to clone as parameters; loadedFromSave only switches which pass places
	/// units, while the terrain is generated the same way every time.
	/// </summary>
	public void GenerateField(GameObject pHexFieldTile, GameObject pHexRiverTile, GameObject pHexRiverbendTile, GameObject pHexBridgeTile, GameObject pUAustrianLine, GameObject pUFrenchLine, GameObject pUAustrianArtillery, GameObject pUFrenchArtillery, GameObject pUAustrianCavalry, GameObject pUFrenchCavalry, GameObject pUAustrianGrenadiers, GameObject pUFrenchGrenadiers, GameObject pHousei, GameObject pTree, GameObject pBarn, GameObject ptreeTile, GameObject pHouseii, GameObject pHouseiii, bool loadedFromSave=false){
		Camera.main.transform.position = new Vector3 (6.4f, 6.2f, -20f);
		// Tile centres: column j sits at x = j * 1.66 and row i at z = i * -1.9, with odd columns
		// shifted 0.95 along z so neighbouring columns stagger. For row 2, column 3 that gives x =
		// 4.98 and z = 0.95 - 3.8 = -2.85.
		float widthForOffsetHex = 1.66f;
		float heightForOffsetHex = 0.95f;
		float depthForOffsetRow = -1.9f;

		// Three separate counters start at 60 and grow by 60 per use, so successive trees, houses
		// or plain field tiles each turn one hex side further than the last; since Rotate takes
		// degrees, 420 turns the same as 60.
		int iTreeRotationCounter = 60;
		int iHouseRotationCounter = 60;
		int iFieldTileRotationCounter = 60;

		// i walks rows and j columns, 100 tiles in all; every branch of the chain below assigns
		// newHextile, so the unit and house checks after it can always use it.
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				// Even columns get no z offset and odd ones 0.95; this overwrites the value set
				// before the loop on every pass.
				if (j % 2 == 0) {
					heightForOffsetHex = 0;
				} else {
					heightForOffsetHex = 0.95f;
				}

				GameObject newHextile;

				// The key i.ToString() + j.ToString() is always two digits, row then column, since
				// both run 0 to 9; here column 4 becomes river in every row but row 5. River tiles
				// are flagged occupied and get a different name prefix, which the save loader's
				// tile lookup has to match.
				if (i.ToString () + j.ToString () == "04" || i.ToString () + j.ToString () =="14" || i.ToString () + j.ToString () =="24" || i.ToString () + j.ToString () =="34" || i.ToString () + j.ToString () =="44"  || i.ToString () + j.ToString () =="64" || i.ToString () + j.ToString () =="74" || i.ToString () + j.ToString () =="84" || i.ToString () + j.ToString () =="94") {
					newHextile = Instantiate (pHexRiverTile);
					newHextile.transform.position = new Vector3 (j * widthForOffsetHex, 0, heightForOffsetHex + i * depthForOffsetRow);
					newHextile.gameObject.name = "oRiverTile" + i.ToString () + j.ToString ();
					newHextile.transform.Rotate (new Vector3 (0, 0, 0));
					newHextile.gameObject.GetComponent<Tile>().occupied = true;
				}
				else if(i.ToString () + j.ToString () == "54"){
					// Row 5, column 4 is the single bridge tile across the river column; it is
					// left unoccupied and named like a field tile.
					newHextile = Instantiate (pHexBridgeTile);
					newHextile.transform.position = new Vector3 (j * widthForOffsetHex, 0, heightForOffsetHex + i * depthForOffsetRow);
					newHextile.gameObject.name = "oHexTile" + i.ToString () + j.ToString ();
					newHextile.transform.Rotate(new Vector3(0,0,0));
				}else if(i.ToString () + j.ToString () == "60" || i.ToString () + j.ToString () == "71" || i.ToString () + j.ToString () == "72" || i.ToString () + j.ToString () =="83" || i.ToString () + j.ToString () == "70" || i.ToString () + j.ToString () =="81" || i.ToString () + j.ToString () =="93" || i.ToString () + j.ToString () =="82" || i.ToString () + j.ToString () =="80" || i.ToString () + j.ToString () =="91" || i.ToString () + j.ToString () == "92" || i.ToString () + j.ToString () =="90" || i.ToString () + j.ToString () =="05" || i.ToString () + j.ToString () =="06" || i.ToString () + j.ToString () =="88"){
					newHextile = Instantiate (ptreeTile);
					newHextile.transform.position = new Vector3 (j * widthForOffsetHex, 0, heightForOffsetHex + i * depthForOffsetRow);
					newHextile.gameObject.name = "oHexTile" + i.ToString () + j.ToString ();
					newHextile.transform.Rotate(new Vector3(0,0,0));
					newHextile.transform.GetComponent<Tile> ().cover = true;
					newHextile.transform.Rotate (new Vector3 (0, iTreeRotationCounter, 0));
					iTreeRotationCounter += 60;
				}else if(i.ToString () + j.ToString () == "55"){
					// Tile 55 is the one victory-point tile generated in either mode, with value
					// 100 and the VictoryPoint tag; it gets a fixed -120 turn and does not advance
					// the field counter.
					newHextile = Instantiate (pHexFieldTile);
					newHextile.transform.position = new Vector3 (j * widthForOffsetHex, 0, heightForOffsetHex + i * depthForOffsetRow);
					newHextile.gameObject.name = "oHexTile" + i.ToString () + j.ToString ();
					newHextile.gameObject.GetComponent<Tile>().victoryPoint = true;
					newHextile.gameObject.GetComponent<Tile>().victoryPointValue = 100;
					newHextile.transform.Rotate (new Vector3 (0, -120, 0));
					newHextile.gameObject.tag = "VictoryPoint";
				}else{
					// Every other cell is a plain field tile, turned by its own counter.
					newHextile = Instantiate (pHexFieldTile);
					newHextile.transform.position = new Vector3 (j * widthForOffsetHex, 0, heightForOffsetHex + i * depthForOffsetRow);
					newHextile.gameObject.name = "oHexTile" + i.ToString () + j.ToString ();
					newHextile.transform.Rotate (new Vector3 (0, iFieldTileRotationCounter, 0));
					iFieldTileRotationCounter += 60;
				}

				// Start units
				if (!loadedFromSave) {
					// Coalition units all get bAIDefensiveStance and France units
					// bAIOffensiveStance, here and in the save pass. Each block copies the tile's
					// position, sets the unit's localTile and then the tile's occupied and
					// occupant, so both sides of the link are set together.
					if (i.ToString () + j.ToString () == "46" || i.ToString () + j.ToString () == "76") {
						GameObject newUnit = Instantiate (pUAustrianArtillery);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit> ().bAIDefensiveStance = true;
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						newUnit.transform.Rotate (new Vector3 (0, -90, 0));
					}

					// Coalition line infantry stands at 65, 66 and 55, so the victory tile starts
					// with a Coalition occupant.
					if (i.ToString () + j.ToString () == "65" || i.ToString () + j.ToString () == "66" || i.ToString () + j.ToString () == "55" || i.ToString () + j.ToString () == "940000") {
						GameObject newUnit = Instantiate (pUAustrianLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit> ().bAIDefensiveStance = true;
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						newUnit.transform.Rotate (new Vector3 (0, -90, 0));
					}

					// Grenadiers at 39 and cavalry at 28 face -120 rather than the -90 used by the
					// other Coalition units.
					if (i.ToString () + j.ToString () == "39") {
						GameObject newUnit = Instantiate (pUAustrianGrenadiers);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit> ().bAIDefensiveStance = true;
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						newUnit.transform.Rotate (new Vector3 (0, -120, 0));
					}

					if (i.ToString () + j.ToString () == "28" || i.ToString () + j.ToString () == "31000") {
						GameObject newUnit = Instantiate (pUAustrianCavalry);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit> ().bAIDefensiveStance = true;
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						newUnit.transform.Rotate (new Vector3 (0, -120, 0));
					}

					// French line units form two groups facing different ways: 20, 21 and 10 turn
					// 150, while 71, 72 and 81 turn 30.
					if (i.ToString () + j.ToString () == "20" || i.ToString () + j.ToString () == "21" || i.ToString () + j.ToString () == "10") {
						GameObject newUnit = Instantiate (pUFrenchLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "France";
						newUnit.gameObject.GetComponent<Unit> ().bAIOffensiveStance = true;
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						newUnit.transform.Rotate (new Vector3 (0, 150, 0));
					}

					// 71, 72 and 81 are also tree tiles, so these units and the cavalry at 60
					// start on tiles flagged as cover.
					if (i.ToString () + j.ToString () == "71" || i.ToString () + j.ToString () == "72" || i.ToString () + j.ToString () == "81") {
						GameObject newUnit = Instantiate (pUFrenchLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "France";
						newUnit.gameObject.GetComponent<Unit> ().bAIOffensiveStance = true;
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						newUnit.transform.Rotate (new Vector3 (0, 30, 0));
					}

					if (i.ToString () + j.ToString () == "12") {
						GameObject newUnit = Instantiate (pUFrenchArtillery);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "France";
						newUnit.gameObject.GetComponent<Unit> ().bAIOffensiveStance = true;
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						newUnit.transform.Rotate (new Vector3 (0, 150, 0));
					}

					if (i.ToString () + j.ToString () == "60") {
						GameObject newUnit = Instantiate (pUFrenchCavalry);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "France";
						newUnit.gameObject.GetComponent<Unit> ().bAIOffensiveStance = true;
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						newUnit.transform.Rotate (new Vector3 (0, 30, 0));
					}

				}

				if (i.ToString () + j.ToString () == "34000") {
					newHextile.gameObject.GetComponent<Tile>().victoryPoint = true;
					newHextile.gameObject.GetComponent<Tile>().victoryPointValue = 100;
					newHextile.gameObject.tag = "VictoryPoint";
				}

				// Houses are separate objects placed on top of field tiles 45, 26, 56, 16 and 15;
				// they set the tile occupied but leave occupant unset, and all three house types
				// share one rotation counter.
				if (i.ToString () + j.ToString () == "45" || i.ToString () + j.ToString () == "26") {
					GameObject newHouses = Instantiate (pHousei);
					newHouses.transform.position = newHextile.transform.position;				
					newHextile.gameObject.GetComponent<Tile> ().occupied = true;
					newHouses.transform.Rotate (new Vector3 (0, iHouseRotationCounter, 0));
					iHouseRotationCounter += 60;
				}

				if (i.ToString () + j.ToString () == "56" || i.ToString () + j.ToString () == "16") {
					GameObject newHouses = Instantiate (pHouseii);
					newHouses.transform.position = newHextile.transform.position;				
					newHextile.gameObject.GetComponent<Tile> ().occupied = true;
					newHouses.transform.Rotate (new Vector3 (0, iHouseRotationCounter, 0));
					iHouseRotationCounter += 60;
				}

				if (i.ToString () + j.ToString () == "15") {
					GameObject newHouses = Instantiate (pHouseiii);
					newHouses.transform.position = newHextile.transform.position;				
					newHextile.gameObject.GetComponent<Tile> ().occupied = true;
					newHouses.transform.Rotate (new Vector3 (0, iHouseRotationCounter, 0));
					iHouseRotationCounter += 60;
				}

			}
		}

		// Loading rebuilds units from savedata.txt in the persistent data folder, one unit per
		// line, after all tiles exist; a missing file makes the StreamReader constructor throw.
		if (loadedFromSave) {
			// The reader declared after this line is disposed when this if block ends, through its
			// using declaration.
			string path = Application.persistentDataPath + "/savedata.txt";
			using StreamReader reader = new StreamReader (path);
			while (!reader.EndOfStream) {
				GameObject newHextile;
				GameObject newUnit;
				string totalLine = reader.ReadLine ();

				// Fields split on '|': 1 holds faction and type, 2 strength, 3 the tile's object
				// name, 4 the rotation, 5 the turns to wait, 6 the fired flag. A line whose field
				// 0 contains H is read and skipped.
				if (totalLine.Split ('|') [0].Contains ("H")) {
				} else if (totalLine.Split ('|') [1].Contains ("French")) {
					// A line with French in field 1 builds a France unit chosen by Line, Cav or
					// Art in that field; each test is a separate if, so a type name matching none
					// of them creates nothing.
					if (totalLine.Split ('|') [1].Contains ("Line")) {

						// GameObject.Find must hit a tile made above, such as oHexTile21 or
						// oRiverTile34, so the saved name has to use the same row-then-column
						// digits.
						newHextile = GameObject.Find (totalLine.Split ('|') [3]);
						newUnit = Instantiate (pUFrenchLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "France";
						newUnit.gameObject.GetComponent<Unit> ().strength = System.Convert.ToInt32 (totalLine.Split ('|') [2]);
						newUnit.gameObject.GetComponent<Unit> ().bAIOffensiveStance = true;
						// Convert.ToInt32 and Convert.ToBoolean throw on text they cannot parse;
						// the fired field must read True or False, in any letter case.
						newUnit.gameObject.GetComponent<Unit> ().turnsToWaitUntilNextMove = System.Convert.ToInt32 (totalLine.Split ('|') [5]);
						newUnit.gameObject.GetComponent<Unit> ().fired = System.Convert.ToBoolean (totalLine.Split ('|') [6]);
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						// Field 4 holds the quaternion as x, y, z, w inside parentheses: the
						// brackets are removed and the rest split on commas, so (0, 0.7, 0, 0.7)
						// gives components 0, 0.7, 0 and 0.7.
						string squaternions = totalLine.Split ('|') [4].Replace ("(", string.Empty).Replace (")", string.Empty);
						// Convert.ToDecimal parses with the invariant culture, the '.' separator the
						// save is written with, whatever the machine's culture.
						newUnit.transform.rotation = new Quaternion ((float)System.Convert.ToDecimal (squaternions.Split (',') [0], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [1], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [2], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [3], CultureInfo.InvariantCulture));
					}

					// The cavalry and artillery blocks repeat the line block with their own
					// prefab, so a change to the field layout has to be made in all six unit
					// blocks.
					if (totalLine.Split ('|') [1].Contains ("Cav")) {
						newHextile = GameObject.Find (totalLine.Split ('|') [3]);
						newUnit = Instantiate (pUFrenchCavalry);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "France";
						newUnit.gameObject.GetComponent<Unit> ().strength = System.Convert.ToInt32 (totalLine.Split ('|') [2]);
						newUnit.gameObject.GetComponent<Unit> ().bAIOffensiveStance = true;
						newUnit.gameObject.GetComponent<Unit> ().turnsToWaitUntilNextMove = System.Convert.ToInt32 (totalLine.Split ('|') [5]);
						newUnit.gameObject.GetComponent<Unit> ().fired = System.Convert.ToBoolean (totalLine.Split ('|') [6]);
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						string squaternions = totalLine.Split ('|') [4].Replace ("(", string.Empty).Replace (")", string.Empty);
						newUnit.transform.rotation = new Quaternion ((float)System.Convert.ToDecimal (squaternions.Split (',') [0], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [1], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [2], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [3], CultureInfo.InvariantCulture));
					}

					if (totalLine.Split ('|') [1].Contains ("Art")) {
						newHextile = GameObject.Find (totalLine.Split ('|') [3]);
						newUnit = Instantiate (pUFrenchArtillery);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "France";
						newUnit.gameObject.GetComponent<Unit> ().strength = System.Convert.ToInt32 (totalLine.Split ('|') [2]);
						newUnit.gameObject.GetComponent<Unit> ().bAIOffensiveStance = true;
						newUnit.gameObject.GetComponent<Unit> ().turnsToWaitUntilNextMove = System.Convert.ToInt32 (totalLine.Split ('|') [5]);
						newUnit.gameObject.GetComponent<Unit> ().fired = System.Convert.ToBoolean (totalLine.Split ('|') [6]);
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						string squaternions = totalLine.Split ('|') [4].Replace ("(", string.Empty).Replace (")", string.Empty);
						newUnit.transform.rotation = new Quaternion ((float)System.Convert.ToDecimal (squaternions.Split (',') [0], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [1], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [2], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [3], CultureInfo.InvariantCulture));
					}
				} else {
					// Every other line builds a Coalition unit; Line and Grenadiers share this
					// block, and a name containing Grenadiers picks the grenadier prefab over the
					// line one.
					if (totalLine.Split ('|') [1].Contains ("Line") || totalLine.Split ('|') [1].Contains ("Grenadiers")) {
						newHextile = GameObject.Find (totalLine.Split ('|') [3]);
						newUnit = Instantiate (totalLine.Split ('|') [1].Contains ("Grenadiers") ? pUAustrianGrenadiers : pUAustrianLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit> ().strength = System.Convert.ToInt32 (totalLine.Split ('|') [2]);
						newUnit.gameObject.GetComponent<Unit> ().bAIDefensiveStance = true;
						newUnit.gameObject.GetComponent<Unit> ().turnsToWaitUntilNextMove = System.Convert.ToInt32 (totalLine.Split ('|') [5]);
						newUnit.gameObject.GetComponent<Unit> ().fired = System.Convert.ToBoolean (totalLine.Split ('|') [6]);
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						string squaternions = totalLine.Split ('|') [4].Replace ("(", string.Empty).Replace (")", string.Empty);
						newUnit.transform.rotation = new Quaternion ((float)System.Convert.ToDecimal (squaternions.Split (',') [0], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [1], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [2], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [3], CultureInfo.InvariantCulture));
					}

					// Coalition cavalry and artillery mirror the France blocks apart from faction,
					// stance and prefab.
					if (totalLine.Split ('|') [1].Contains ("Cav")) {
						newHextile = GameObject.Find (totalLine.Split ('|') [3]);
						newUnit = Instantiate (pUAustrianCavalry);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit> ().strength = System.Convert.ToInt32 (totalLine.Split ('|') [2]);
						newUnit.gameObject.GetComponent<Unit> ().bAIDefensiveStance = true;
						newUnit.gameObject.GetComponent<Unit> ().turnsToWaitUntilNextMove = System.Convert.ToInt32 (totalLine.Split ('|') [5]);
						newUnit.gameObject.GetComponent<Unit> ().fired = System.Convert.ToBoolean (totalLine.Split ('|') [6]);
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						string squaternions = totalLine.Split ('|') [4].Replace ("(", string.Empty).Replace (")", string.Empty);
						newUnit.transform.rotation = new Quaternion ((float)System.Convert.ToDecimal (squaternions.Split (',') [0], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [1], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [2], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [3], CultureInfo.InvariantCulture));
					}
					// As in every load block, the facing comes only from the saved quaternion, not
					// from the fixed turns used at start-up.
					if (totalLine.Split ('|') [1].Contains ("Art")) {
						newHextile = GameObject.Find (totalLine.Split ('|') [3]);
						newUnit = Instantiate (pUAustrianArtillery);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit> ().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit> ().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit> ().strength = System.Convert.ToInt32 (totalLine.Split ('|') [2]);
						newUnit.gameObject.GetComponent<Unit> ().bAIDefensiveStance = true;
						newUnit.gameObject.GetComponent<Unit> ().turnsToWaitUntilNextMove = System.Convert.ToInt32 (totalLine.Split ('|') [5]);
						newUnit.gameObject.GetComponent<Unit> ().fired = System.Convert.ToBoolean (totalLine.Split ('|') [6]);
						newHextile.gameObject.GetComponent<Tile> ().occupied = true;
						newHextile.gameObject.GetComponent<Tile> ().occupant = newUnit.gameObject.GetComponent<Unit> ();
						string squaternions = totalLine.Split ('|') [4].Replace ("(", string.Empty).Replace (")", string.Empty);
						newUnit.transform.rotation = new Quaternion ((float)System.Convert.ToDecimal (squaternions.Split (',') [0], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [1], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [2], CultureInfo.InvariantCulture),
							(float)System.Convert.ToDecimal (squaternions.Split (',') [3], CultureInfo.InvariantCulture));
					}
				}
			}
		}
	}
}
