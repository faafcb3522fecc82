using System.Globalization;
using System;
using UnityEngine;
using System.IO;
/// <summary>
/// Builds one fixed 10x10 hex battle map and either places the opening armies or rebuilds them from
/// the save file. Each tile is named "oHexTile" plus row and column, and the load path finds tiles
/// by that name, so the naming must stay in step with the save format.
/// </summary>
public class TelnitzGenerator : MonoBehaviour
{
	public TelnitzGenerator()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void GenerateField(GameObject pHexFieldTile, GameObject pHexRiverTile, GameObject pHexRiverbendTile, GameObject pHexBridgeTile, GameObject pUAustrianLine, GameObject pUFrenchLine, GameObject pUAustrianArtillery, GameObject pUFrenchArtillery, GameObject pUAustrianCavalry, GameObject pUFrenchCavalry, GameObject pHousei, GameObject pTree, GameObject pwindmill, GameObject ptreeTile, GameObject pHouseii, GameObject pHouseiii, GameObject pChurch, bool loadedFromSave = false)
	{
		// The camera position is tuned to frame this 10x10 grid, whose x runs from 0 to 9 * 1.66 =
		// 14.94.
		Camera.main.transform.position = new Vector3(6.4f, 6.2f, -20f);
		float num = 1.66f;
		float num2 = 0.95f;
		float num3 = -1.9f;
		int num4 = 60;
		int num5 = 60;
		int num6 = 60;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				// Odd columns are shifted 0.95 along z so the columns interlock as hexes. Column 3
				// of row 2 sits at x = 3 * 1.66 = 4.98 and z = 0.95 + 2 * -1.9 = -2.85.
				if (j % 2 == 0)
				{
					num2 = 0f;
				}
				else
				{
					num2 = 0.95f;
				}
				GameObject gameObject;
				// The key is the row digit followed by the column digit, e.g. i=7, j=4 gives "74".
				// This only stays unique while both indices are single digits; with 11 or more
				// rows "1" + "11" and "11" + "1" would collide.
				if (i + j.ToString() == "74" || i + j.ToString() == "85" || i + j.ToString() == "75" || i + j.ToString() == "86")
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(ptreeTile);
					gameObject.transform.position = new Vector3((float)j * num, 0f, num2 + (float)i * num3);
					gameObject.gameObject.name = "oHexTile" + i + j;
					gameObject.transform.Rotate(new Vector3(0f, 0f, 0f));
					gameObject.transform.GetComponent<Tile>().cover = true;
					// Each wood tile turns a further 60 degrees (60, 120, 180, 240) so adjacent
					// woods don't look identical. Field tiles do the same with num6, and houses
					// with num5.
					gameObject.transform.Rotate(new Vector3(0f, (float)num4, 0f));
					num4 += 60;
				}
				else if (i + j.ToString() == "73")
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(pChurch);
					gameObject.transform.position = new Vector3((float)j * num, 0f, num2 + (float)i * num3);
					gameObject.gameObject.name = "oHexTile" + i + j;
					// The church is the only tile marked as both garrison and victory point. The
					// "garrison" tag lets other code find it by tag.
					gameObject.gameObject.GetComponent<Tile>().garrisonPoint = true;
					gameObject.gameObject.GetComponent<Tile>().victoryPointValue = 100;
					gameObject.gameObject.GetComponent<Tile>().victoryPoint = true;
					gameObject.transform.Rotate(new Vector3(0f, -120f, 0f));
					gameObject.gameObject.tag = "garrison";
				}
				else
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(pHexFieldTile);
					gameObject.transform.position = new Vector3((float)j * num, 0f, num2 + (float)i * num3);
					gameObject.gameObject.name = "oHexTile" + i + j;
					gameObject.transform.Rotate(new Vector3(0f, (float)num6, 0f));
					num6 += 60;
				}
				// Opening units are only spawned on a new game. On load, the tiles are built first
				// and units are added afterwards from the file.
				if (!loadedFromSave)
				{
					if (i + j.ToString() == "35" || i + j.ToString() == "36")
					{
						GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(pUAustrianLine);
						gameObject2.transform.position = gameObject.transform.position;
						gameObject2.gameObject.GetComponent<Unit>().localTile = gameObject;
						gameObject2.gameObject.GetComponent<Unit>().faction = "Coalition";
						// Tile and unit point at each other through occupant and localTile. Both
						// links must be set whenever a unit is placed, or moves and charges will
						// treat the hex wrongly.
						gameObject.gameObject.GetComponent<Tile>().occupied = true;
						gameObject.gameObject.GetComponent<Tile>().occupant = gameObject2.gameObject.GetComponent<Unit>();
						gameObject2.transform.Rotate(new Vector3(0f, -120f, 0f));
					}
					if (i + j.ToString() == "68" || i + j.ToString() == "78")
					{
						GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(pUAustrianLine);
						gameObject2.transform.position = gameObject.transform.position;
						gameObject2.gameObject.GetComponent<Unit>().localTile = gameObject;
						gameObject2.gameObject.GetComponent<Unit>().faction = "Coalition";
						gameObject.gameObject.GetComponent<Tile>().occupied = true;
						gameObject.gameObject.GetComponent<Tile>().occupant = gameObject2.gameObject.GetComponent<Unit>();
						gameObject2.transform.Rotate(new Vector3(0f, -90f, 0f));
					}
					if (i + j.ToString() == "49")
					{
						GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(pUAustrianCavalry);
						gameObject2.transform.position = gameObject.transform.position;
						gameObject2.gameObject.GetComponent<Unit>().localTile = gameObject;
						gameObject2.gameObject.GetComponent<Unit>().faction = "Coalition";
						gameObject.gameObject.GetComponent<Tile>().occupied = true;
						gameObject.gameObject.GetComponent<Tile>().occupant = gameObject2.gameObject.GetComponent<Unit>();
						gameObject2.transform.Rotate(new Vector3(0f, -120f, 0f));
					}
					if (i + j.ToString() == "70" || i + j.ToString() == "81" || i + j.ToString() == "80")
					{
						GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(pUFrenchLine);
						gameObject2.transform.position = gameObject.transform.position;
						gameObject2.gameObject.GetComponent<Unit>().localTile = gameObject;
						gameObject2.gameObject.GetComponent<Unit>().faction = "France";
						gameObject.gameObject.GetComponent<Tile>().occupied = true;
						gameObject.gameObject.GetComponent<Tile>().occupant = gameObject2.gameObject.GetComponent<Unit>();
						gameObject2.transform.Rotate(new Vector3(0f, 60f, 0f));
					}
				}
				if (i + j.ToString() == "52")
				{
					GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(pHouseii);
					gameObject3.transform.position = gameObject.transform.position;
					// Houses mark their tile occupied without setting an occupant.
					// CreateEligibleTile then offers neither a move nor a charge onto it, so the
					// house blocks the hex.
					gameObject.gameObject.GetComponent<Tile>().occupied = true;
					gameObject3.transform.Rotate(new Vector3(0f, (float)num5, 0f));
					num5 += 60;
				}
				if (i + j.ToString() == "64" || i + j.ToString() == "92")
				{
					GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(pHouseiii);
					gameObject3.transform.position = gameObject.transform.position;
					gameObject.gameObject.GetComponent<Tile>().occupied = true;
					gameObject3.transform.Rotate(new Vector3(0f, (float)num5, 0f));
					num5 += 60;
				}
			}
		}
		// This runs after the whole grid exists, because GameObject.Find needs every oHexTile name
		// to be in the scene already.
		if (loadedFromSave)
		{
			string text = Application.persistentDataPath + "/savedata.txt";
			using StreamReader streamReader = new StreamReader(text);
			while (!streamReader.EndOfStream)
			{
				GameObject gameObject4;
				// Each line is '|'-separated: [1] unit kind, [2] strength, [3] tile name, [4]
				// rotation as "(x, y, z, w)", [5] turns to wait, [6] fired flag. Lines whose first
				// field contains "H" are skipped.
				string[] array = streamReader.ReadLine().Split(new char[]
				{
					'|'
				});
				if (array[0].Contains("H"))
				{
					continue;
				}
				// Any kind that does not contain "French" is rebuilt as a Coalition unit. A kind
				// holding more than one of "Line", "Cav" and "Art" would spawn one unit for each.
				if (array[1].Contains("French"))
				{
					if (array[1].Contains("Line"))
					{
						// GameObject.Find returns null for a name that is not on the map, and the
						// next line then throws.
						gameObject4 = GameObject.Find(array[3]);
						GameObject gameObject5 = (GameObject)UnityEngine.Object.Instantiate(pUFrenchLine);
						gameObject5.transform.position = gameObject4.transform.position;
						gameObject5.gameObject.GetComponent<Unit>().localTile = gameObject4;
						gameObject5.gameObject.GetComponent<Unit>().faction = "France";
						gameObject5.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(array[2]);
						// Every restored unit is set to offensive stance whatever it was when
						// saved.
						gameObject5.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						gameObject5.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(array[5]);
						gameObject5.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(array[6]);
						gameObject4.gameObject.GetComponent<Tile>().occupied = true;
						gameObject4.gameObject.GetComponent<Tile>().occupant = gameObject5.gameObject.GetComponent<Unit>();
						// The brackets are stripped so the four comma-separated parts can be
						// parsed. Convert.ToDecimal uses the invariant culture, the number format
						// the file is written with.
						string text2 = array[4].Replace("(", string.Empty).Replace(")", string.Empty);
						gameObject5.transform.rotation = new Quaternion((float)Convert.ToDecimal(text2.Split(new char[]
						{
							','
						})[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text2.Split(new char[]
						{
							','
						})[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text2.Split(new char[]
						{
							','
						})[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text2.Split(new char[]
						{
							','
						})[3], CultureInfo.InvariantCulture));
					}
					if (array[1].Contains("Cav"))
					{
						gameObject4 = GameObject.Find(array[3]);
						GameObject gameObject6 = (GameObject)UnityEngine.Object.Instantiate(pUFrenchCavalry);
						gameObject6.transform.position = gameObject4.transform.position;
						gameObject6.gameObject.GetComponent<Unit>().localTile = gameObject4;
						gameObject6.gameObject.GetComponent<Unit>().faction = "France";
						gameObject6.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(array[2]);
						gameObject6.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						gameObject6.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(array[5]);
						gameObject6.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(array[6]);
						gameObject4.gameObject.GetComponent<Tile>().occupied = true;
						gameObject4.gameObject.GetComponent<Tile>().occupant = gameObject6.gameObject.GetComponent<Unit>();
						string text3 = array[4].Replace("(", string.Empty).Replace(")", string.Empty);
						gameObject6.transform.rotation = new Quaternion((float)Convert.ToDecimal(text3.Split(new char[]
						{
							','
						})[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text3.Split(new char[]
						{
							','
						})[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text3.Split(new char[]
						{
							','
						})[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text3.Split(new char[]
						{
							','
						})[3], CultureInfo.InvariantCulture));
					}
					if (array[1].Contains("Art"))
					{
						gameObject4 = GameObject.Find(array[3]);
						GameObject gameObject7 = (GameObject)UnityEngine.Object.Instantiate(pUFrenchArtillery);
						gameObject7.transform.position = gameObject4.transform.position;
						gameObject7.gameObject.GetComponent<Unit>().localTile = gameObject4;
						gameObject7.gameObject.GetComponent<Unit>().faction = "France";
						gameObject7.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(array[2]);
						gameObject7.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						gameObject7.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(array[5]);
						gameObject7.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(array[6]);
						gameObject4.gameObject.GetComponent<Tile>().occupied = true;
						gameObject4.gameObject.GetComponent<Tile>().occupant = gameObject7.gameObject.GetComponent<Unit>();
						string text4 = array[4].Replace("(", string.Empty).Replace(")", string.Empty);
						gameObject7.transform.rotation = new Quaternion((float)Convert.ToDecimal(text4.Split(new char[]
						{
							','
						})[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text4.Split(new char[]
						{
							','
						})[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text4.Split(new char[]
						{
							','
						})[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text4.Split(new char[]
						{
							','
						})[3], CultureInfo.InvariantCulture));
					}
				}
				else
				{
					if (array[1].Contains("Line"))
					{
						gameObject4 = GameObject.Find(array[3]);
						GameObject gameObject8 = (GameObject)UnityEngine.Object.Instantiate(pUAustrianLine);
						gameObject8.transform.position = gameObject4.transform.position;
						gameObject8.gameObject.GetComponent<Unit>().localTile = gameObject4;
						gameObject8.gameObject.GetComponent<Unit>().faction = "Coalition";
						gameObject8.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(array[2]);
						gameObject8.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						gameObject8.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(array[5]);
						gameObject8.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(array[6]);
						gameObject4.gameObject.GetComponent<Tile>().occupied = true;
						gameObject4.gameObject.GetComponent<Tile>().occupant = gameObject8.gameObject.GetComponent<Unit>();
						string text5 = array[4].Replace("(", string.Empty).Replace(")", string.Empty);
						gameObject8.transform.rotation = new Quaternion((float)Convert.ToDecimal(text5.Split(new char[]
						{
							','
						})[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text5.Split(new char[]
						{
							','
						})[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text5.Split(new char[]
						{
							','
						})[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text5.Split(new char[]
						{
							','
						})[3], CultureInfo.InvariantCulture));
					}
					if (array[1].Contains("Cav"))
					{
						gameObject4 = GameObject.Find(array[3]);
						GameObject gameObject9 = (GameObject)UnityEngine.Object.Instantiate(pUAustrianCavalry);
						gameObject9.transform.position = gameObject4.transform.position;
						gameObject9.gameObject.GetComponent<Unit>().localTile = gameObject4;
						gameObject9.gameObject.GetComponent<Unit>().faction = "Coalition";
						gameObject9.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(array[2]);
						gameObject9.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						gameObject9.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(array[5]);
						gameObject9.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(array[6]);
						gameObject4.gameObject.GetComponent<Tile>().occupied = true;
						gameObject4.gameObject.GetComponent<Tile>().occupant = gameObject9.gameObject.GetComponent<Unit>();
						string text6 = array[4].Replace("(", string.Empty).Replace(")", string.Empty);
						gameObject9.transform.rotation = new Quaternion((float)Convert.ToDecimal(text6.Split(new char[]
						{
							','
						})[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text6.Split(new char[]
						{
							','
						})[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text6.Split(new char[]
						{
							','
						})[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text6.Split(new char[]
						{
							','
						})[3], CultureInfo.InvariantCulture));
					}
					if (array[1].Contains("Art"))
					{
						gameObject4 = GameObject.Find(array[3]);
						GameObject gameObject10 = (GameObject)UnityEngine.Object.Instantiate(pUAustrianArtillery);
						gameObject10.transform.position = gameObject4.transform.position;
						gameObject10.gameObject.GetComponent<Unit>().localTile = gameObject4;
						gameObject10.gameObject.GetComponent<Unit>().faction = "Coalition";
						gameObject10.gameObject.GetComponent<Unit>().strength = Convert.ToInt32(array[2]);
						gameObject10.gameObject.GetComponent<Unit>().bAIOffensiveStance = true;
						gameObject10.gameObject.GetComponent<Unit>().turnsToWaitUntilNextMove = Convert.ToInt32(array[5]);
						gameObject10.gameObject.GetComponent<Unit>().fired = Convert.ToBoolean(array[6]);
						gameObject4.gameObject.GetComponent<Tile>().occupied = true;
						gameObject4.gameObject.GetComponent<Tile>().occupant = gameObject10.gameObject.GetComponent<Unit>();
						string text7 = array[4].Replace("(", string.Empty).Replace(")", string.Empty);
						gameObject10.transform.rotation = new Quaternion((float)Convert.ToDecimal(text7.Split(new char[]
						{
							','
						})[0], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text7.Split(new char[]
						{
							','
						})[1], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text7.Split(new char[]
						{
							','
						})[2], CultureInfo.InvariantCulture), (float)Convert.ToDecimal(text7.Split(new char[]
						{
							','
						})[3], CultureInfo.InvariantCulture));
					}
				}
			}
			// Close is reached if every line parses. An exception partway through closes the reader
			// through its using declaration.
			streamReader.Close();
		}
	}
}
