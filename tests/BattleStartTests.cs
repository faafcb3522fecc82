/*
 * Starts battles from the menu and checks the board, the armies, the flags and the first turn's
 * banner. For the scripted battles it also checks that each unit and its tile point at each other.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleStartTests
{
	[Fact]
	public void ArcolaAsFranceFromTheMenu()
	{
		GameManager oGameManager = Play.FromMenu("tArcola", "loadFrance");
		Assert.Equal(100, Play.Tiles().Length);
		Assert.Equal(9, Play.Tiles().Count(t => t.name.StartsWith("oRiverTile")));
		Assert.Equal(8, Play.Units("France").Length);
		Assert.Equal(7, Play.Units("Coalition").Length);
		// A unit's name is its prefab clone's name followed by its faction, its type and its
		// starting hex.
		Assert.Equal("uFrenchArtillery(Clone)FranceArtilleryoHexTile12", Play.On("oHexTile12").name);
		Assert.Equal("Coalition", Play.On("oHexTile55").faction);
		Assert.Equal("flagFrance", oGameManager.playerFlag.name);
		Assert.Equal("flagAustria", oGameManager.playerAIFlag.name);
		Assert.Equal(1, oGameManager.turn);
		Assert.True(Play.Shows("tFranceMovePhase") && Play.Shows("digit1"));
		// Controls stay off until Play.Ready.
		Assert.True(oGameManager.disablePlayerControls);
		Play.Ready();
		Assert.False(oGameManager.disablePlayerControls);
	}

	[Fact]
	public void ArcolaAsCoalitionGivesThePlayerTheAustrianFlag()
	{
		GameManager oGameManager = Play.FromMenu("tArcola", "loadAustria");
		Assert.Equal("Coalition", oGameManager.playerFaction);
		Assert.Equal("flagAustria", oGameManager.playerFlag.name);
		Assert.Equal("flagFrance", oGameManager.playerAIFlag.name);
		Assert.True(Play.Shows("tCoalitionMovePhase"));
	}

	[Theory]
	[InlineData("tMarengo", "loadAustria", "flagAustria", "uAustrianLine")]
	[InlineData("tFriedland", "loadRussia", "flagRussia", "uRussianLine")]
	[InlineData("tLigny", "loadPrussia", "flagPrussia", "uPrussianLine")]
	[InlineData("tHougoumont", "loadUK", "flagBritain", "uBritishLine")]
	public void EachScriptedBattleBuildsItsBoardAndArmies(string battle, string coalitionButton, string flag, string line)
	{
		GameManager oGameManager = Play.FromMenu(battle, "loadFrance");
		// The battle's name is the button's name without its leading t, so tMarengo gives Marengo.
		Assert.Equal(battle.Substring(1), oGameManager.battle);
		Assert.Equal(flag, oGameManager.playerAIFlag.name);
		Assert.True(Play.Tiles().Length >= 80);
		Assert.Contains(Play.Units("Coalition"), u => u.name.StartsWith(line));
		Assert.NotEmpty(Play.Units("France"));
		foreach (Unit oUnit in Object.FindObjectsOfType<Unit>())
			Assert.Same(oUnit, oUnit.localTile.GetComponent<Tile>().occupant);
		// Loading the same battle as the coalition nation gives the player the flag that was the
		// AI's when playing France.
		Play.FromMenu(battle, coalitionButton);
		Assert.Equal(flag, Play.Manager.playerFlag.name);
	}
}
