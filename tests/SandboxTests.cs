/*
 * Opens the sandbox editor by setting MenuManager's fields and running a frame, then clicks its
 * buttons and reads back MenuManager and StartGameParameters. Most buttons step a value and wrap
 * back to their start. Randomize must keep every setting in range, and Start must build a board
 * whose tiles and units match the chosen settings. Draws picks random seeds so that dice checks
 * can hit chosen faces.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The sandbox editor and its random battles, behind the demo gate: the tests open the editor by
// setting MenuManager's fields as its hidden button does.
public class SandboxTests
{
	/// <summary>
	/// The frame after the field writes lets the menu draw the editor, so later clicks find its
	/// buttons.
	/// </summary>
	static MenuManager Sandbox()
	{
		Play.Scene("StartMenu");
		Play.Menu.battleToLoad = "Random";
		Play.Menu.bSandboxMenu = true;
		Engine.Frame();
		return Play.Menu;
	}

	static void ClickTimes(string name, int times)
	{
		for (int i = 0; i < times; i++) Play.Click(name);
	}

	// A seed whose first draw from [min, max) is the value wanted.
	static void Draws(int min, int max, int value)
	{
		// Seeds are tried upward from 0 until a System.Random with that seed returns value first.
		// The seed is then handed to UnityEngine.Random. The value must lie in [min, max), or the
		// search never ends.
		int seed = 0;
		while (new System.Random(seed).Next(min, max) != value) seed++;
		Random.InitState(seed);
	}

	[Fact]
	public void TheEightAndHundredSidedDiceReachTheirTopFaces()
	{
		MenuManager oMenu = Sandbox();
		// Next(1, 9) spans 1 to 8, so 8 is the d8's top face. Likewise Next(0, 100) tops out at
		// 99.
		Draws(1, 9, 8);
		Assert.Equal(8, oMenu.rollD8());
		Draws(0, 100, 99);
		Assert.Equal(99, oMenu.rollD100());
		// The same top faces are checked on the GameManager's dice once Arcola has loaded.
		GameManager oGameManager = Play.Arcola();
		Draws(1, 9, 8);
		Assert.Equal(8, oGameManager.rollD8());
		Draws(0, 100, 99);
		Assert.Equal(99, oGameManager.rollD100());
	}

	[Fact]
	public void MapButtonsCycleTheirValues()
	{
		MenuManager oMenu = Sandbox();
		StartGameParameters oParameters = Play.Parameters;
		Assert.True(Play.Shows("tCustMapSize8"));
		// Each size button carries its current size. The cycle runs 8 → 10 → 12 → 16 → 8, with
		// bLargeMap on at 12 and off again at 8.
		Play.Click("tCustMapSize8");
		Assert.Equal(10, oParameters.iCustMaphDim);
		Assert.False(oParameters.bLargeMap);
		Play.Click("tCustMapSize10");
		Assert.Equal(12, oParameters.iCustMaphDim);
		Assert.True(oParameters.bLargeMap);
		Play.Click("tCustMapSize12");
		Assert.Equal(16, oParameters.iCustMapiDim);
		Play.Click("tCustMapsize16");
		Assert.Equal(8, oParameters.iCustMaphDim);
		Assert.False(oParameters.bLargeMap);

		// The type cycles Field → River → Town → Field. The bridge count wraps from 4 to 1, and
		// the town allows 3 garrisons.
		Play.Click("tCustMapTypeField");
		Assert.Equal("River", oMenu.sCustMapType);
		ClickTimes("tCustMapBridge", 4);
		Assert.Equal(4, oMenu.iCustMapSpecial);
		Play.Click("tCustMapBridge");
		Assert.Equal(1, oMenu.iCustMapSpecial);
		Play.Click("tCustMapTypeRiver");
		Assert.Equal("Town", oMenu.sCustMapType);
		ClickTimes("tCustMapGarrison", 3);
		Assert.Equal(3, oMenu.iCustMapSpecial);
		Play.Click("tCustMaptypeTown");
		Assert.Equal("Field", oMenu.sCustMapType);

		// Six clicks reach 30 trees, and a seventh wraps to 0. Houses wrap after 4.
		ClickTimes("tCustMapTree", 6);
		Assert.Equal(30, oMenu.iCustMapTreeCount);
		Play.Click("tCustMapTree");
		Assert.Equal(0, oMenu.iCustMapTreeCount);
		ClickTimes("tCustMapHouseObstacle", 4);
		Assert.Equal(4, oMenu.iCustMapHouseObstacleCount);
		Play.Click("tCustMapHouseObstacle");
		Assert.Equal(0, oMenu.iCustMapHouseObstacleCount);
	}

	[Fact]
	public void FactionsNeverMatchAndCountsWrap()
	{
		MenuManager oMenu = Sandbox();
		// The flags are clicked by screen position, player at x 40 and AI at x 360. Across six
		// rounds the two factions must never match.
		Assert.Equal("Russia", oMenu.sCustMapAIFaction);
		for (int i = 0; i < 6; i++)
		{
			Engine.Click(40, 200); // the player's flag
			Assert.NotEqual(oMenu.sCustMapPlayerFaction, oMenu.sCustMapAIFaction);
			Engine.Click(360, 200); // the AI's flag
			Assert.NotEqual(oMenu.sCustMapPlayerFaction, oMenu.sCustMapAIFaction);
		}
		while (oMenu.sCustMapPlayerFaction != "Russia") Engine.Click(40, 200);
		ClickTimes("tCustMapRussiaMilitia", 3);
		Assert.Equal(3, oMenu.iCustMapPlayerMil);
		ClickTimes("tCustMapInf", 1);
		// One infantry click gives 5, and the next wraps to 0.
		Assert.Equal(5, oMenu.iCustMapPlayerInf);
		ClickTimes("tCustMapInf", 1);
		Assert.Equal(0, oMenu.iCustMapPlayerInf);
		ClickTimes("tCustMapCav", 3);
		Assert.Equal(0, oMenu.iCustMapPlayerCav);
		// Changing the player's faction to Austria resets the militia count to 0.
		Engine.Click(40, 200);
		Assert.Equal("Austria", oMenu.sCustMapPlayerFaction);
		Assert.Equal(0, oMenu.iCustMapPlayerMil);
	}

	[Fact]
	public void RandomizeKeepsEverySettingInRange()
	{
		MenuManager oMenu = Sandbox();
		// Five fixed seeds give five randomized setups, each checked against the ranges below.
		for (int seed = 0; seed < 5; seed++)
		{
			Random.InitState(seed);
			Play.Click("tCustMapRandomize");
			Assert.InRange(oMenu.iCustMapSizeIndex, 1, 4);
			Assert.InRange(oMenu.iCustMapTreeCount, 0, 30);
			Assert.InRange(oMenu.iCustMapHouseObstacleCount, 0, 4);
			Assert.NotEqual(oMenu.sCustMapPlayerFaction, oMenu.sCustMapAIFaction);
			Assert.InRange(oMenu.iCustMapPlayerInf + oMenu.iCustMapPlayerMil, 0, 8);
			Assert.InRange(oMenu.iCustMapAICav, 0, 4);
			Assert.InRange(oMenu.iCustMapAIArt, 0, 4);
			Assert.InRange(oMenu.iCustMapPlayerScl, 0, 4);
		}
	}

	[Fact]
	public void StartBuildsASmallRiverBattle()
	{
		Sandbox();
		// Starting from 8, one click gives size 10, so the board has 10 × 10 = 100 tiles. Field
		// steps to River, and two clicks set the bridge count to 2.
		Play.Click("tCustMapSize8");
		Play.Click("tCustMapTypeField");
		ClickTimes("tCustMapBridge", 2);
		Play.Click("tCustMapStart");
		GameManager oGameManager = Play.Manager;
		Assert.Equal("Random", oGameManager.battle);
		Assert.Equal(100, Play.Tiles().Length);
		// Substring(10) strips the "oRiverTile" prefix, leaving each river hex's number.
		Assert.Equal(new[] { "28", "29", "36", "44", "45", "52", "60", "61" }, Play.Tiles().Where(t => t.name.StartsWith("oRiverTile")).Select(t => t.name.Substring(10)).OrderBy(n => n));
		Assert.NotNull(GameObject.Find("oHexTile53"));
		Assert.Equal("tCustMapFranceFlag", oGameManager.playerFlag.name);
		Assert.Equal("tCustMapRussiaFlag", oGameManager.playerAIFlag.name);
		Unit[] player = Play.Units("France"), ai = Play.Units("Russia");
		Assert.Equal(7, player.Length);
		Assert.Equal(7, ai.Length);
		Assert.Equal(4, player.Count(u => u.name.StartsWith("uFrenchLine")));
		Assert.Equal(2, ai.Count(u => u.name.StartsWith("uRussianCavalry")));
		// Index 8 is the first character after "oHexTile". The player's units lie where it is 5 to
		// 9, and the AI's where it is 0 to 4.
		Assert.All(player, u => Assert.InRange(u.localTile.name[8] - '0', 5, 9));
		Assert.All(ai, u => Assert.InRange(u.localTile.name[8] - '0', 0, 4));
	}

	[Fact]
	public void StartBuildsALargeTownBattleWhoseUnitsGetMarkers()
	{
		MenuManager oMenu = Sandbox();
		// Size goes 8 → 10 → 12, giving a large 12 × 12 board of 144 tiles. The type steps Field →
		// River → Town, with one garrison.
		ClickTimes("tCustMapSize8", 1);
		Play.Click("tCustMapSize10");
		Play.Click("tCustMapTypeField");
		Play.Click("tCustMapTypeRiver");
		Play.Click("tCustMapGarrison");
		Play.Click("tCustMapStart");
		Assert.True(Play.Manager.bLargeMap);
		Assert.Equal(144, Play.Tiles().Length);
		Tile town = Play.Tile("oHexTile1516");
		Assert.True(town.garrisonPoint && town.victoryPoint);
		Unit[] player = Play.Units("France");
		Assert.Equal(7, player.Length);
		// The first two digits after "oHexTile" must be 16 to 21 for the player and 10 to 15 for
		// the AI.
		Assert.All(player, u => Assert.InRange(int.Parse(u.localTile.name.Substring(8, 2)), 16, 21));
		Assert.All(Play.Units("Russia"), u => Assert.InRange(int.Parse(u.localTile.name.Substring(8, 2)), 10, 15));
		// Once the pop-up is gone, clicking an infantry unit selects it and creates
		// MoveTileSet-tagged objects.
		Play.Ready();
		Unit oUnit = player.First(u => u.unitType == "Infantry");
		Play.Click(oUnit.name);
		Assert.True(oUnit.selected);
		Assert.NotEmpty(Play.Tagged("MoveTileSet"));
	}
}
