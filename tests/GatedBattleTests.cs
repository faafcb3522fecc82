/*
 * Checks the battles the demo menu hides by loading them through Play.Behind, which writes the
 * battle and both factions into StartGameParameters and loads the Field scene directly. Each test
 * then inspects the built board: tile counts, special hexes, each faction's units, the flags and
 * the camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Behind the demo gate: the tests fill StartGameParameters themselves, as the hidden menu would.
public class GatedBattleTests
{
	[Fact]
	public void TelnitzBuildsItsChurchGarrisonAndBothArmies()
	{
		GameManager oGameManager = Play.Behind("Telnitz", "France", "Coalition");
		Assert.Equal(100, Play.Tiles().Length);
		Tile church = Play.Tile("oHexTile73");
		Assert.Equal("garrison", church.tag);
		Assert.True(church.garrisonPoint && church.victoryPoint);
		Assert.NotEmpty(Play.Units("France"));
		Assert.NotEmpty(Play.Units("Coalition"));
		Assert.Equal("flagFrance", oGameManager.playerFlag.name);
		Assert.Equal("flagAustria", oGameManager.playerAIFlag.name);
		// The sides are swapped, so the flags must follow the chosen faction. Behind calls Scene
		// first, which resets the earlier board.
		oGameManager = Play.Behind("Telnitz", "Coalition", "France");
		Assert.Equal("flagRussia", oGameManager.playerFlag.name);
		Assert.Equal("flagFrance", oGameManager.playerAIFlag.name);
		Assert.Equal("franceVictoryTrack", oGameManager.oStartGameParameters.playerAIFactionVictoryTrack.name);
	}

	[Fact]
	public void BorodinoBuildsItsLargeBoardAndCamera()
	{
		// The callback sets bLargeMap, as the menu would for this battle.
		GameManager oGameManager = Play.Behind("Borodino", "France", "Coalition", p => p.bLargeMap = true);
		Tile[] tiles = Play.Tiles();
		// Only tiles whose names start with "o" are counted: 28 × 40 = 1120.
		Assert.Equal(28 * 40, tiles.Count(t => t.name.StartsWith("o")));
		Assert.True(oGameManager.bLargeMap);
		Assert.Contains(tiles, t => t.redoubt && t.victoryPoint && t.tag == "VictoryPoint");
		Assert.Contains(tiles, t => t.GetComponentInChildren<MeshRenderer>().material.color.r == 0.5f);
		Assert.True(Play.Tile("oHexTile1836").garrisonPoint && GameObject.Find("hexChurchiiTile(Clone)") != null);
		Assert.NotEmpty(Play.Units("France"));
		Assert.NotEmpty(Play.Units("Coalition"));
		// Both positions are compared as strings, so only the printed digits must match.
		Assert.Equal(new Vector3(40.03252f, 12.65765f, -70.28741f).ToString(), Camera.main.transform.position.ToString());
		Assert.Equal(10f, Camera.main.orthographicSize);
		Play.Click("btnZoomIn");
		// Zooming in takes the size from 10 to 5.
		Assert.Equal(5f, Camera.main.orthographicSize);
	}

	[Fact]
	public void TheFieldBoardHasItsRiverAndOneBridge()
	{
		Play.Behind("Field", "France", "Coalition");
		Assert.Equal(100, Play.Tiles().Length);
		// The nine river tiles count as occupied, while hex 54 stays free.
		Assert.Equal(9, Play.Tiles().Count(t => t.name.StartsWith("oRiverTile") && t.occupied));
		Assert.False(Play.Tile("oHexTile54").occupied);
		Assert.Equal("flagBritain", Play.Manager.playerAIFlag.name);
	}
}
