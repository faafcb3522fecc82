/*
 * Plays the player's side through the Play and Engine helpers. Each test builds a battle, clicks
 * units and markers by object name, and lets movement and combat play out with Engine.Wait or
 * Engine.Frame. It then reads unit, tile and GameManager state. Units are looked up by the hex
 * they stand on, so Assert.Same after a move proves that the very same Unit reached the new hex.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The player's actions in a battle started from the menu: select and move, charge, fire.
public class ActionTests
{
	/// <summary>
	/// Returns the location names of the markers with the given tag that carry an EligibleTile,
	/// sorted. A set of move targets can then be compared with a sorted literal array, whatever
	/// order the markers were made in.
	/// </summary>
	static string[] Markers(string tag = "MoveTileSet")
	{
		return Play.Tagged(tag).Where(m => m.GetComponent<EligibleTile>() != null)
			.Select(m => m.GetComponent<EligibleTile>().location.name).OrderBy(n => n).ToArray();
	}

	[Fact]
	public void SelectingAUnitMarksItsFreeNeighboursAndAMarkerMovesIt()
	{
		GameManager oGameManager = Play.Arcola();
		Unit line = Play.On("oHexTile21");
		Play.Click(line.name);
		Assert.True(line.selected && line.GetComponent<Light>().enabled);
		Assert.Equal(new[] { "oHexTile11", "oHexTile22", "oHexTile31" }, Markers());
		Play.Click("A");
		Assert.Empty(Markers());
		Assert.Same(line, Play.On("oHexTile11"));
		Assert.False(Play.Tile("oHexTile21").occupied);
		Assert.Equal(1, line.turnsToWaitUntilNextMove);
		Assert.NotEqual(Play.Tile("oHexTile11").transform.position, line.transform.position);
		// The unit glides to its new hex over time. Until this wait its position still differs
		// from the tile's, even though the board already counts it on oHexTile11.
		Engine.Wait(1.5f);
		Assert.Equal(Play.Tile("oHexTile11").transform.position, line.transform.position);
		Play.Click(line.name);
		Assert.Empty(Markers());
	}

	[Fact]
	public void CavalryAndArtilleryKeepOutOfGarrisonsAndCover()
	{
		Play.Arcola();
		Unit cavalry = Play.On("oHexTile60");
		Play.Place(cavalry, "oHexTile61");
		Play.Click(cavalry.name);
		Assert.Equal(new[] { "oHexTile50", "oHexTile51", "oHexTile52", "oHexTile62" }, Markers());
		Unit line = Play.On("oHexTile81");
		Play.Click(line.name);
		Assert.Equal(new[] { "oHexTile70", "oHexTile80", "oHexTile82", "oHexTile91" }, Markers());
		// This move costs two turns of waiting and the one below costs three, against one for the
		// move in the first test, so the cost depends on the move chosen.
		Play.Click("E");
		Assert.Equal(2, line.turnsToWaitUntilNextMove);
		Play.Tile("oHexTile22").garrisonPoint = true;
		Unit artillery = Play.On("oHexTile12");
		Play.Click(artillery.name);
		Assert.DoesNotContain("oHexTile22", Markers());
		Unit other = Play.On("oHexTile21");
		Play.Click(other.name);
		Play.Click("E");
		Assert.Equal(3, other.turnsToWaitUntilNextMove);
	}

	[Fact]
	public void AnotherUnitsMarkerOnlyClearsTheMarkers()
	{
		GameManager oGameManager = Play.Arcola();
		Unit line = Play.On("oHexTile21");
		Play.Click(line.name);
		// Switching the manager's selection to another unit means the marker no longer belongs to
		// the selected unit. Clicking it then only clears the markers, and nobody moves.
		oGameManager.selectedUnit = Play.On("oHexTile20").gameObject;
		Play.Click("A");
		Assert.Empty(Markers());
		Assert.Same(line, Play.On("oHexTile21"));
	}

	[Fact]
	public void HoldingTheVictoryPointScoresItAndUsedMovesFlashEndTurn()
	{
		GameManager oGameManager = Play.FromMenu("tHougoumont", "loadFrance");
		Play.Ready();
		Unit[] french = Play.Units("France");
		// Every French unit but the line is made to wait, so only the line can move. Once it has
		// moved, no French unit can move and bEndTurnFlash must be on.
		foreach (Unit oUnit in french) oUnit.turnsToWaitUntilNextMove = 1;
		Unit line = french.First(u => u.unitType == "Infantry");
		line.turnsToWaitUntilNextMove = 0;
		Play.Place(line, "oHexTile45");
		Play.Click(line.name);
		Play.Click("A");
		Assert.Same(line, Play.On("oHexTile35"));
		Assert.Equal(3, line.turnsToWaitUntilNextMove);
		Engine.Wait(1.5f);
		Assert.True(Play.Tile("oHexTile35").victoryPointPlayer);
		Assert.Equal(100, oGameManager.playerVPTotal);
		Assert.True(oGameManager.bEndTurnFlash);
		bool blinked = false;
		// The blink image need not show on every frame, so forty frames are sampled and a single
		// sighting passes.
		for (int i = 0; i < 40; i++) { Engine.Frame(); blinked |= Play.Shows("btnEndTurnReadyBlink"); }
		Assert.True(blinked);
	}

	[Fact]
	public void OneLongWaitDoesNotFlashEndTurnWhileOtherUnitsCanMove()
	{
		GameManager oGameManager = Play.Arcola();
		// One unit waits as many turns as there are French units while the rest can still move,
		// and the flash must stay off.
		Play.On("oHexTile10").turnsToWaitUntilNextMove = Play.Units("France").Length;
		Unit line = Play.On("oHexTile21");
		Play.Click(line.name);
		Play.Click("A");
		Engine.Wait(1.5f);
		Assert.Same(line, Play.On("oHexTile11"));
		Assert.False(oGameManager.bEndTurnFlash);
	}

	[Fact]
	public void ChargingArtilleryTakesAFreeHitAndTheHex()
	{
		GameManager oGameManager = Play.Arcola();
		Unit line = Play.On("oHexTile21");
		Play.Place(line, "oHexTile36");
		Unit gun = Play.On("oHexTile46");
		Play.Click(line.name);
		Assert.True(gun.chargeTarget);
		Assert.Contains(Play.Tagged("MoveTileSet"), m => m.GetComponent<ChargeTile>() != null && m.GetComponent<ChargeTile>().location.name == "oHexTile46");
		Play.Click(gun.name);
		Engine.Wait(0.5f);
		// gun == null holds because a destroyed object compares equal to null, even though the
		// variable still refers to it.
		Assert.True(gun == null);
		Assert.Same(line, Play.On("oHexTile46"));
		Assert.False(Play.Tile("oHexTile36").occupied);
		// Strength 4 means the charger lost no figure to the gun, while the gun's loss scores 10
		// kills and leaves a fallen Austrian figure.
		Assert.Equal(4, line.strength);
		Assert.Equal(10, oGameManager.playerKillTotal);
		Assert.NotNull(GameObject.Find("uFallenAustrianFoot(Clone)"));
	}

	[Fact]
	public void ChargingAGarrisonThroughItsMarkerCostsTheAttackerAFigureFirst()
	{
		GameManager oGameManager = Play.Arcola();
		Unit line = Play.On("oHexTile21");
		Play.Place(line, "oHexTile54");
		Unit defender = Play.On("oHexTile55");
		Play.Tile("oHexTile55").garrisonPoint = true;
		Play.Click(line.name);
		Play.Click("F");
		Engine.Wait(0.15f);
		Assert.Equal(3, line.strength);
		Assert.Equal(4, defender.strength);
		Engine.Wait(3f);
		Assert.True(line == null || defender == null);
		Assert.Same(line == null ? defender : line, Play.On("oHexTile55"));
		// line.strength can still be read after the line is destroyed. Kills score ten per lost
		// figure, so a line left with one figure gives the AI 10 × (4 − 1) = 30.
		Assert.Equal(10 * (4 - line.strength), oGameManager.playerAIKillTotal);
	}

	[Fact]
	public void AMeleeRollsUntilOneSideIsGone()
	{
		GameManager oGameManager = Play.Arcola();
		Unit cavalry = Play.On("oHexTile60");
		Play.Place(cavalry, "oHexTile54");
		Unit line = Play.On("oHexTile55");
		Play.Click(cavalry.name);
		Play.Click("F");
		Engine.Wait(2f);
		Unit winner = cavalry != null ? cavalry : line;
		Unit loser = winner == cavalry ? line : cavalry;
		Assert.True(loser == null);
		Assert.Same(winner, Play.On("oHexTile55"));
		Assert.Equal(10 * (4 - line.strength), oGameManager.playerKillTotal);
		Assert.Equal(10 * (2 - cavalry.strength), oGameManager.playerAIKillTotal);
		// One fallen Austrian figure is left for each ten points of playerKillTotal, that is, for
		// each Austrian figure killed.
		Assert.Equal(oGameManager.playerKillTotal / 10, Object.FindObjectsOfType<GameObject>().Count(g => g.name.StartsWith("uFallenAustrian")));
	}
}
