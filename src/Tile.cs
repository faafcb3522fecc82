/*
 * Represents one hex of the battlefield: it holds terrain and occupancy flags, draws its
 * victory-point marker and owner flag, and spawns the move or charge markers a unit's movement
 * check asks for. CreateEligibleTile reads these flags to choose between a move marker, a charge
 * marker or nothing.
 */
using System;
using UnityEngine;
public class Tile : MonoBehaviour
{
	private Vector3 screenPos;

	private void Start()
	{
		// Looks the manager up by object name, so an object named "GameManager" must exist when
		// the tile starts; OnGUI reads its flags.
		this.oGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		// WorldToScreenPoint measures y from the bottom but GUI rectangles measure from the top,
		// hence Screen.height - y. The owner's flag sits one label height above the marker.
		this.screenPos = Camera.main.WorldToScreenPoint(transform.position);
		if (this.victoryPoint)
		{
			GUI.Label(new Rect(this.screenPos.x, Screen.height - this.screenPos.y, Screen.width / 20, Screen.height / 20), this.VPGraphic);
			if (this.victoryPointPlayer)
			{
				GUI.Label(new Rect(this.screenPos.x, Screen.height - this.screenPos.y - Screen.height / 20, Screen.width / 20, Screen.height / 20), this.oGameManager.playerFlag);
			}
			if (this.victoryPointPlayerAI)
			{
				GUI.Label(new Rect(this.screenPos.x, Screen.height - this.screenPos.y - Screen.height / 20, Screen.width / 20, Screen.height / 20), this.oGameManager.playerAIFlag);
			}
		}
	}

	public void CreateEligibleTile(string pName, string callerUnitType, string pFaction, string pCallerName, float callerY, bool pCalledByAI = false)
	{
		if (!this.occupied)
		{
			// Infantry may enter any free tile; cavalry and artillery may not enter a garrison
			// point, nor a cover tile unless it is a redoubt.
			if ((!(callerUnitType == "Cavalry") && !(callerUnitType == "Artillery")) || (!this.garrisonPoint && (!this.cover || this.redoubt)))
			{
				GameObject oEligibleTile = Instantiate(this.eligibleTile);
				oEligibleTile.transform.position = transform.position + new Vector3(0f, 0.2f, 0f);
				oEligibleTile.gameObject.GetComponent<EligibleTile>().location = gameObject;
				oEligibleTile.gameObject.GetComponent<EligibleTile>().callerName = pCallerName;
				oEligibleTile.gameObject.name = pName;
				if (pCalledByAI)
				{
					oEligibleTile.gameObject.tag = "AIMoveTileSet";
				}
				else
				{
					oEligibleTile.gameObject.tag = "MoveTileSet";
				}
				// A substring test on blockedTo. Moving downhill costs one less and climbing one
				// more: from y 0.5 onto a tile at y 0 gives -1.
				if (this.blockedTo.Contains(pName))
				{
					oEligibleTile.gameObject.GetComponent<EligibleTile>().additionalMoveCost++;
				}
				if (callerY > transform.position.y)
				{
					oEligibleTile.gameObject.GetComponent<EligibleTile>().additionalMoveCost--;
				}
				if (callerY < transform.position.y)
				{
					oEligibleTile.gameObject.GetComponent<EligibleTile>().additionalMoveCost++;
				}
			}
		}
		else if (this.occupant != null && this.occupant.faction != pFaction && callerUnitType != "Artillery")
		{
			GameObject oChargeTile = Instantiate(this.chargeTile);
			oChargeTile.transform.position = transform.position + new Vector3(0f, 0.2f, 0f);
			oChargeTile.gameObject.GetComponent<ChargeTile>().location = gameObject;
			oChargeTile.gameObject.GetComponent<ChargeTile>().callerName = pCallerName;
			oChargeTile.gameObject.name = pName;
			if (pCalledByAI)
			{
				oChargeTile.gameObject.tag = "AIMoveTileSet";
			}
			else
			{
				oChargeTile.gameObject.tag = "MoveTileSet";
			}
			this.occupant.chargeTarget = true;
			Physics.IgnoreCollision(oChargeTile.GetComponent<BoxCollider>(), this.occupant.gameObject.GetComponent<BoxCollider>());
			if (this.blockedTo.Contains(pName))
			{
				oChargeTile.gameObject.GetComponent<ChargeTile>().additionalMoveCost = 1;
			}
			if (callerY > oChargeTile.transform.position.y)
			{
				oChargeTile.gameObject.GetComponent<EligibleTile>().additionalMoveCost--;
			}
			if (callerY < oChargeTile.transform.position.y)
			{
				oChargeTile.gameObject.GetComponent<EligibleTile>().additionalMoveCost++;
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
