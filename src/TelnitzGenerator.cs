/*
 * Builds a ten-by-ten hex battlefield of named tile objects, marks its special tiles and places
 * units: either a fixed starting set, or units read back from a save file. GenerateField first
 * lays every tile and its scenery in one pass over rows and columns, naming each tile from its row
 * and column. Only then does it read the save file, because saved units find their tiles by those
 * names. Tiles and units are linked both ways: a unit's localTile points at its tile, and the
 * tile's occupied and occupant fields point back at the unit.
 */
using System.Globalization;
using System;
using UnityEngine;
using System.IO;
public class TelnitzGenerator : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Takes the prefabs to clone for each tile, scenery piece and unit type. With loadedFromSave
	/// false it places the starting units during the grid pass. With true it skips them and instead
	/// creates units from savedata.txt under Application.persistentDataPath, so that file must
	/// exist or the StreamReader throws. Houses and the church are placed in both cases.
	/// </summary>
	public void GenerateField(GameObject pHexFieldTile, GameObject pHexRiverTile, GameObject pHexRiverbendTile, GameObject pHexBridgeTile, GameObject pUAustrianLine, GameObject pUFrenchLine, GameObject pUAustrianArtillery, GameObject pUFrenchArtillery, GameObject pUAustrianCavalry, GameObject pUFrenchCavalry, GameObject pHousei, GameObject pTree, GameObject pwindmill, GameObject ptreeTile, GameObject pHouseii, GameObject pHouseiii, GameObject pChurch, bool loadedFromSave = false)
	{
		Camera.main.transform.position = new Vector3(6.4f, 6.2f, -20f);
		// Columns are 1.66 apart along x and rows step 1.9 down z, with odd columns shifted half a
		// row (0.95) so the hexes interlock. Example: row 7, column 4 lands at (6.64, 0, -13.3),
		// and row 7, column 5 at (8.3, 0, -12.35).
		float widthForOffsetHex = 1.66f;
		float heightForOffsetHex = 0.95f;
		float depthForOffsetRow = -1.9f;
		// Angles past 360 simply wrap, so after six objects of one kind the orientations repeat.
		int iTreeRotationCounter = 60;
		int iHouseRotationCounter = 60;
		int iFieldTileRotationCounter = 60;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (j % 2 == 0)
				{
					heightForOffsetHex = 0f;
				}
				else
				{
					heightForOffsetHex = 0.95f;
				}
				GameObject newHextile;
				// i + j.ToString() joins the int and the string into a row-then-column key such as
				// "74" for row 7, column 4. Both run 0 to 9, so every cell has its own key, and
				// the same digits end the tile's name ("oHexTile74").
				if (i + j.ToString() == "74" || i + j.ToString() == "85" || i + j.ToString() == "75" || i + j.ToString() == "86")
				{
					newHextile = Instantiate(ptreeTile);
					newHextile.transform.position = new Vector3(j * widthForOffsetHex, 0f, heightForOffsetHex + i * depthForOffsetRow);
					newHextile.gameObject.name = "oHexTile" + i + j;
					newHextile.transform.Rotate(new Vector3(0f, 0f, 0f));
					// Marks the wood tiles as cover, which Tile.CreateEligibleTile keeps closed to
					// cavalry and artillery unless the tile is also a redoubt.
					newHextile.transform.GetComponent<Tile>().cover = true;
					// Each wood tile turns a further 60 degrees (60, 120, 180, 240) so adjacent
					// woods don't look identical. Field tiles do the same with
					// iFieldTileRotationCounter, and houses with iHouseRotationCounter.
					newHextile.transform.Rotate(new Vector3(0f, iTreeRotationCounter, 0f));
					iTreeRotationCounter += 60;
				}
				else if (i + j.ToString() == "73")
				{
					// The single church tile at row 7, column 3 is a garrison point worth 100
					// victory points. Tile.OnGUI draws its victory marker, and CreateEligibleTile
					// keeps cavalry and artillery out of it.
					newHextile = Instantiate(pChurch);
					newHextile.transform.position = new Vector3(j * widthForOffsetHex, 0f, heightForOffsetHex + i * depthForOffsetRow);
					newHextile.gameObject.name = "oHexTile" + i + j;
					newHextile.gameObject.GetComponent<Tile>().garrisonPoint = true;
					newHextile.gameObject.GetComponent<Tile>().victoryPointValue = 100;
					newHextile.gameObject.GetComponent<Tile>().victoryPoint = true;
					newHextile.transform.Rotate(new Vector3(0f, -120f, 0f));
					newHextile.gameObject.tag = "garrison";
				}
				else
				{
					// Every other cell becomes an open field tile.
					newHextile = Instantiate(pHexFieldTile);
					newHextile.transform.position = new Vector3(j * widthForOffsetHex, 0f, heightForOffsetHex + i * depthForOffsetRow);
					newHextile.gameObject.name = "oHexTile" + i + j;
					newHextile.transform.Rotate(new Vector3(0f, iFieldTileRotationCounter, 0f));
					iFieldTileRotationCounter += 60;
				}
				// Starting units are placed only for a new game; a loaded game gets its units from
				// the save file after this loop.
				if (!loadedFromSave)
				{
					if (i + j.ToString() == "35" || i + j.ToString() == "36")
					{
						// Each unit is moved onto its tile and linked both ways. Setting the
						// tile's occupied and occupant makes movement code treat the tile as held
						// by that unit. The rotation only sets which way the unit faces.
						GameObject newUnit = Instantiate(pUAustrianLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						newUnit.transform.Rotate(new Vector3(0f, -120f, 0f));
					}
					if (i + j.ToString() == "68" || i + j.ToString() == "78")
					{
						GameObject newUnit = Instantiate(pUAustrianLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						newUnit.transform.Rotate(new Vector3(0f, -90f, 0f));
					}
					if (i + j.ToString() == "49")
					{
						GameObject newUnit = Instantiate(pUAustrianCavalry);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						newUnit.transform.Rotate(new Vector3(0f, -120f, 0f));
					}
					// French units get faction "France" and the others "Coalition".
					// Tile.CreateEligibleTile compares these strings to decide whether an occupied
					// tile offers a charge.
					if (i + j.ToString() == "70" || i + j.ToString() == "81" || i + j.ToString() == "80")
					{
						GameObject newUnit = Instantiate(pUFrenchLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "France";
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						newUnit.transform.Rotate(new Vector3(0f, 60f, 0f));
					}
				}
				// Houses are placed whether or not the game was loaded. They set occupied but
				// leave occupant null, so CreateEligibleTile offers neither a move nor a charge
				// onto these tiles.
				if (i + j.ToString() == "52")
				{
					GameObject newHouses = Instantiate(pHouseii);
					newHouses.transform.position = newHextile.transform.position;
					newHextile.gameObject.GetComponent<Tile>().occupied = true;
					newHouses.transform.Rotate(new Vector3(0f, iHouseRotationCounter, 0f));
					iHouseRotationCounter += 60;
				}
				// Both house prefabs share iHouseRotationCounter. The loop reaches the houses in
				// the order 52, 64, 92, so they face 60, 120 and 180 degrees.
				if (i + j.ToString() == "64" || i + j.ToString() == "92")
				{
					GameObject newHouses = Instantiate(pHouseiii);
					newHouses.transform.position = newHextile.transform.position;
					newHextile.gameObject.GetComponent<Tile>().occupied = true;
					newHouses.transform.Rotate(new Vector3(0f, iHouseRotationCounter, 0f));
					iHouseRotationCounter += 60;
				}
			}
		}
		// Runs after the grid loop so that every "oHexTile" name already exists when
		// GameObject.Find looks it up.
		if (loadedFromSave)
		{
			string path = Application.persistentDataPath + "/savedata.txt";
			using StreamReader reader = new StreamReader(path);
			while (!reader.EndOfStream)
			{
				GameObject newHextile;
				// Fields by index: 1 unit type text, 2 strength, 3 tile object name, 4 rotation as
				// four comma-separated numbers in brackets, 5 turns to wait before the next move,
				// 6 fired flag. A line that isn't skipped needs at least two fields, and one that
				// matches a unit type needs seven, or indexing throws.
				string[] lineFields = reader.ReadLine().Split('|');
				// A line whose first field contains "H" is skipped before any other field is read.
				if (lineFields[0].Contains("H"))
				{
					continue;
				}
				// Text containing "French" selects the French prefabs and faction "France";
				// anything else selects the Coalition ones. Then "Line", "Cav" or "Art" picks the
				// unit type, and a line matching none of them creates nothing.
				if (lineFields[1].Contains("French"))
				{
					if (lineFields[1].Contains("Line"))
					{
						// GameObject.Find returns null when no active object has that name, and
						// the next line then throws, so the tile names in the file must match the
						// generated ones.
						newHextile = GameObject.Find(lineFields[3]);
						GameObject newUnit = Instantiate(pUFrenchLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "France";
						// Convert.ToInt32 and Convert.ToBoolean throw FormatException on text they
						// can't parse; ToBoolean accepts "True" and "False" in any letter case.
						newUnit.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(lineFields[2]);
						// The stance is not read from the file; every loaded unit of both factions
						// gets true.
						newUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						newUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(lineFields[5]);
						newUnit.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(lineFields[6]);
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						// The brackets are stripped so the four comma-separated parts can be
						// parsed. Convert.ToDecimal uses the invariant culture, the number format
						// the file is written with.
						string squaternions = lineFields[4].Replace("(", string.Empty).Replace(")", string.Empty);
						// Each part is parsed to decimal and then cast to float. Convert.ToDecimal
						// tolerates the space after each comma, and fewer than four parts throws.
						newUnit.transform.rotation = new Quaternion((float)Convert.ToDecimal(squaternions.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[3], CultureInfo.InvariantCulture));
					}
					if (lineFields[1].Contains("Cav"))
					{
						newHextile = GameObject.Find(lineFields[3]);
						GameObject newUnit = Instantiate(pUFrenchCavalry);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "France";
						newUnit.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(lineFields[2]);
						newUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						newUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(lineFields[5]);
						newUnit.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(lineFields[6]);
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						string squaternions = lineFields[4].Replace("(", string.Empty).Replace(")", string.Empty);
						newUnit.transform.rotation = new Quaternion((float)Convert.ToDecimal(squaternions.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[3], CultureInfo.InvariantCulture));
					}
					if (lineFields[1].Contains("Art"))
					{
						newHextile = GameObject.Find(lineFields[3]);
						GameObject newUnit = Instantiate(pUFrenchArtillery);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "France";
						newUnit.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(lineFields[2]);
						newUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						newUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(lineFields[5]);
						newUnit.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(lineFields[6]);
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						string squaternions = lineFields[4].Replace("(", string.Empty).Replace(")", string.Empty);
						newUnit.transform.rotation = new Quaternion((float)Convert.ToDecimal(squaternions.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[3], CultureInfo.InvariantCulture));
					}
				}
				else
				{
					// Coalition units are read the same way as French ones, using the Austrian
					// prefabs and faction "Coalition".
					if (lineFields[1].Contains("Line"))
					{
						newHextile = GameObject.Find(lineFields[3]);
						GameObject newUnit = Instantiate(pUAustrianLine);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(lineFields[2]);
						newUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						newUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(lineFields[5]);
						newUnit.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(lineFields[6]);
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						string squaternions = lineFields[4].Replace("(", string.Empty).Replace(")", string.Empty);
						newUnit.transform.rotation = new Quaternion((float)Convert.ToDecimal(squaternions.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[3], CultureInfo.InvariantCulture));
					}
					if (lineFields[1].Contains("Cav"))
					{
						newHextile = GameObject.Find(lineFields[3]);
						GameObject newUnit = Instantiate(pUAustrianCavalry);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(lineFields[2]);
						newUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						newUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(lineFields[5]);
						newUnit.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(lineFields[6]);
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						string squaternions = lineFields[4].Replace("(", string.Empty).Replace(")", string.Empty);
						newUnit.transform.rotation = new Quaternion((float)Convert.ToDecimal(squaternions.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[3], CultureInfo.InvariantCulture));
					}
					if (lineFields[1].Contains("Art"))
					{
						newHextile = GameObject.Find(lineFields[3]);
						GameObject newUnit = Instantiate(pUAustrianArtillery);
						newUnit.transform.position = newHextile.transform.position;
						newUnit.gameObject.GetComponent<Unit>().localTile = newHextile;
						newUnit.gameObject.GetComponent<Unit>().faction = "Coalition";
						newUnit.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(lineFields[2]);
						newUnit.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						newUnit.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(lineFields[5]);
						newUnit.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(lineFields[6]);
						newHextile.gameObject.GetComponent<Tile>().occupied = true;
						newHextile.gameObject.GetComponent<Tile>().occupant = newUnit.gameObject.GetComponent<Unit>();
						string squaternions = lineFields[4].Replace("(", string.Empty).Replace(")", string.Empty);
						newUnit.transform.rotation = new Quaternion((float)Convert.ToDecimal(squaternions.Split(',')[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(squaternions.Split(',')[3], CultureInfo.InvariantCulture));
					}
				}
			}
			// Close is reached if every line parses. An exception partway through closes the reader
			// through its using declaration.
			reader.Close();
		}
	}
}
