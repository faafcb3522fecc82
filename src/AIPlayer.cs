/*
 * Runs the computer side's turn as a coroutine: it sets the GameManager's move-phase flag and
 * waits until something else clears it. It then walks the AI units in list order, stepping each
 * toward its objective with a three-second pause between steps, and finally raises the fire-phase
 * flag. AIMove picks the tagged move tile nearest the target and hands it to the unit's Move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AIPlayer : MonoBehaviour {

	public GameManager oGameManager;
	public List<Unit> allAIUnits;

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {

	}

	public IEnumerator AITurn(){
		oGameManager = GameObject.Find("GameManager").GetComponent<GameManager> ();
		allAIUnits = this.oGameManager.getAIPlayerUnits ();

		oGameManager.bPlayerAIMovePhase = true;
		while (oGameManager.bPlayerAIMovePhase) {
			yield return null;
		}

		oGameManager.bPlayerAIMovePhase = false;

		foreach (Unit oAIUnit in allAIUnits) {
			oAIUnit.AIFactor2 ();
			// A unit keeps stepping while it has an objective and its wait count less extra moves
			// is zero or below, e.g. a wait of 2 with 2 extra moves gives 0; artillery on a
			// redoubt tile never steps.
			while (oAIUnit.AIMovementObjective != null && oAIUnit.turnsToWaitUntilNextMove - oAIUnit.extraMoves <= 0 && (oAIUnit.unitType != "Artillery" || !oAIUnit.localTile.GetComponent<Tile>().redoubt)) {
				AIMove (oAIUnit, oAIUnit.AIMovementObjective.transform.position);
				yield return new WaitForSeconds (3);
			}
			oAIUnit.turnsToWaitUntilNextMove = oAIUnit.turnsToWaitUntilNextMove - 1;
		}
			
		oGameManager.bStartFirePhase = true;
	}

	public void AIMove(Unit pSelectedAIUnit, Vector3 destination){
		try{
			oGameManager = GameObject.Find("GameManager").GetComponent<GameManager> ();
			GameObject[] oEligibleTilePool = GameObject.FindGameObjectsWithTag ("AIMoveTileSet");
			GameObject oMinTile = null;
			// Tiles 999 or more from the destination are never chosen, since the test is strictly
			// less than.
			float fMinDistance = 999;
			float fTempMinDistance = 999;

			foreach(GameObject oEligibleTile in oEligibleTilePool){
				try{
					if(oEligibleTile.GetComponent<EligibleTile>()){
						fTempMinDistance = Vector3.Distance (oEligibleTile.transform.position, destination);
						if(fTempMinDistance < fMinDistance){
							fMinDistance = fTempMinDistance;
							oMinTile = oEligibleTile;
						}
					}

					// Each charge tile sets the unit's melee target to that tile's occupant; with
					// several, the last in the pool wins.
					if (oEligibleTile.GetComponent<ChargeTile>()) {
						Unit oUnitToCharge = oEligibleTile.GetComponent<ChargeTile> ().location.GetComponent<Tile> ().occupant.GetComponent<Unit> ();
						pSelectedAIUnit.meleeOpponent = oUnitToCharge;
						pSelectedAIUnit.bAICharge = true;
					}
				}
				catch (System.Exception error) {
					Debug.Log (error.ToString ());
				}

			}
			// With no eligible tile, oMinTile stays null and the exception is logged below.
			pSelectedAIUnit.Move (oMinTile.GetComponent<EligibleTile>().location.gameObject, true, 0);
		} 
		catch (System.Exception error){
			Debug.Log ("Is the game over?" + error.ToString());
		}
	}
}
