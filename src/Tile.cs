using System;
using UnityEngine;
/// <summary>
/// One hex of the map. It holds its terrain flags and occupancy, draws the objective marker, and
/// spawns move or charge markers when a unit asks.
/// </summary>
public class Tile : MonoBehaviour
{
	private Vector3 screenPos;

	private void Start()
	{
		this.oGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		this.screenPos = Camera.main.WorldToScreenPoint(base.transform.position);
		if (this.victoryPoint)
		{
			// GUI space has y pointing down, so the screen y is flipped. The flag is drawn one
			// label height (1/20 of the screen) above the objective icon.
			GUI.Label(new Rect(this.screenPos.x, (float)Screen.height - this.screenPos.y, (float)(Screen.width / 20), (float)(Screen.height / 20)), this.VPGraphic);
			if (this.victoryPointPlayer)
			{
				GUI.Label(new Rect(this.screenPos.x, (float)Screen.height - this.screenPos.y - (float)(Screen.height / 20), (float)(Screen.width / 20), (float)(Screen.height / 20)), this.oGameManager.playerFlag);
			}
			if (this.victoryPointPlayerAI)
			{
				GUI.Label(new Rect(this.screenPos.x, (float)Screen.height - this.screenPos.y - (float)(Screen.height / 20), (float)(Screen.width / 20), (float)(Screen.height / 20)), this.oGameManager.playerAIFlag);
			}
		}
	}

	/// <summary>
	/// pName becomes the marker's name and is also looked up in blockedTo. callerY is compared with
	/// this tile's height to make uphill moves cost one more and downhill moves one less.
	/// </summary>
	public void CreateEligibleTile(string pName, string callerUnitType, string pFaction, string pCallerName, float callerY, bool pCalledByAI = false)
	{
		if (!this.occupied)
		{
			// Infantry may enter any free hex. Cavalry and artillery cannot enter the garrison
			// point, and can only enter cover when it is also a redoubt.
			if ((!(callerUnitType == "Cavalry") && !(callerUnitType == "Artillery")) || (!this.garrisonPoint && (!this.cover || this.redoubt)))
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.eligibleTile);
				gameObject.transform.position = base.transform.position + new Vector3(0f, 0.2f, 0f);
				gameObject.gameObject.GetComponent<EligibleTile>().location = base.gameObject;
				gameObject.gameObject.GetComponent<EligibleTile>().callerName = pCallerName;
				gameObject.gameObject.name = pName;
				if (pCalledByAI)
				{
					gameObject.gameObject.tag = "AIMoveTileSet";
				}
				else
				{
					gameObject.gameObject.tag = "MoveTileSet";
				}
				// blockedTo is a plain string, so this is a substring test: any name that appears
				// inside it adds the cost.
				if (this.blockedTo.Contains(pName))
				{
					gameObject.gameObject.GetComponent<EligibleTile>().additionalMoveCost++;
				}
				if (callerY > base.transform.position.y)
				{
					gameObject.gameObject.GetComponent<EligibleTile>().additionalMoveCost--;
				}
				if (callerY < base.transform.position.y)
				{
					gameObject.gameObject.GetComponent<EligibleTile>().additionalMoveCost++;
				}
			}
		}
		else if (this.occupant != null && this.occupant.faction != pFaction && callerUnitType != "Artillery")
		{
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.chargeTile);
			gameObject2.transform.position = base.transform.position + new Vector3(0f, 0.2f, 0f);
			gameObject2.gameObject.GetComponent<ChargeTile>().location = base.gameObject;
			gameObject2.gameObject.GetComponent<ChargeTile>().callerName = pCallerName;
			gameObject2.gameObject.name = pName;
			if (pCalledByAI)
			{
				gameObject2.gameObject.tag = "AIMoveTileSet";
			}
			else
			{
				gameObject2.gameObject.tag = "MoveTileSet";
			}
			this.occupant.chargeTarget = true;
			// The marker sits in the occupant's hex, and ignoring the collision between their box
			// colliders keeps the two from interacting.
			Physics.IgnoreCollision(gameObject2.GetComponent<BoxCollider>(), this.occupant.gameObject.GetComponent<BoxCollider>());
			if (this.blockedTo.Contains(pName))
			{
				gameObject2.gameObject.GetComponent<ChargeTile>().additionalMoveCost = 1;
			}
			// The height here is measured from the marker, which is raised 0.2 above the tile.
			// This differs from the move branch, which measures from the tile itself.
			if (callerY > gameObject2.transform.position.y)
			{
				gameObject2.gameObject.GetComponent<EligibleTile>().additionalMoveCost--;
			}
			if (callerY < gameObject2.transform.position.y)
			{
				gameObject2.gameObject.GetComponent<EligibleTile>().additionalMoveCost++;
			}
		}
	}

	public GameManager oGameManager;

	public GameObject eligibleTile;

	public GameObject chargeTile;

	public Texture VPGraphic;

	public Texture flag;

	public Unit occupant;

	public bool occupied;

	public bool victoryPoint;

	public bool victoryPointPlayer;

	public bool victoryPointPlayerAI;

	public bool garrisonPoint;

	public bool cover;

	public bool redoubt;

	public int victoryPointValue;

	public string blockedTo;
}
