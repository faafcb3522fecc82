/*
 * Saves a battle with btnSave into savedata.txt, which sits in the folder Play.Scene sets as
 * persistentDataPath. The tests read the file line by line and bring the battle back through the
 * menu's load button. The header holds battle, faction, the two scores and the turn. Each unit
 * line holds an id, strength, tile, rotation, turns to wait and fired. Every load must restore the
 * same units, the links between tiles and their occupants, and scores, under any current culture.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Save a battle with its button, and bring it back from the menu's load button.
public class SaveLoadTests
{
	static string SaveFile { get { return Path.Combine(Play.SaveFolder, "savedata.txt"); } }

	/// <summary>
	/// Telnitz and Borodino are hidden by the demo, so they go through Behind, and only Borodino
	/// gets bLargeMap. The others use the menu's "t" + battle button.
	/// </summary>
	static GameManager Start(string battle)
	{
		if (battle == "Telnitz" || battle == "Borodino")
			return Play.Behind(battle, "France", "Coalition", p => p.bLargeMap = battle == "Borodino");
		return Play.FromMenu("t" + battle, "loadFrance");
	}

	[Fact]
	public void SaveWritesTheHeaderAndAUnitLineEachAIFirst()
	{
		GameManager oGameManager = Play.Arcola();
		// Deleting the file first makes sure what is read comes from this save alone.
		File.Delete(SaveFile);
		oGameManager.turn = 3;
		oGameManager.playerVPTotal = 40;
		Play.Click("btnSave");
		string[] lines = File.ReadAllLines(SaveFile);
		Assert.Equal("H|Arcola|France|40|0|3|", lines[0]);
		// The header plus 15 units gives 16 lines. The seven Coalition lines come right after the
		// header.
		Assert.Equal(16, lines.Length);
		Assert.All(lines.Skip(1).Take(7), l => Assert.Contains("Coalition", l));
		Assert.Equal("D|uFrenchArtillery(Clone)FranceArtilleryoHexTile12|1|oHexTile12|" + Play.On("oHexTile12").transform.rotation + "|0|False", lines[9]);
		Assert.True(Play.Shows("SavedGraphic"));
		Play.Click(Play.On("oHexTile21").name);
		// Acting after a save hides the saved marker.
		Play.Click("A");
		Assert.False(Play.Shows("SavedGraphic"));
	}

	[Fact]
	public void ARandomBattleHasNoSaveButton()
	{
		Play.Scene("StartMenu");
		Play.Menu.battleToLoad = "Random";
		Play.Menu.bSandboxMenu = true;
		Engine.Frame();
		Play.Click("tCustMapStart");
		// After the pop-up, End Turn is drawn but Save is not.
		Play.Ready();
		Assert.True(Play.Shows("btnEndTurn"));
		Assert.False(Play.Shows("btnSave"));
	}

	[Theory]
	[InlineData("Arcola")]
	[InlineData("Marengo")]
	[InlineData("Friedland")]
	[InlineData("Ligny")]
	[InlineData("Hougoumont")]
	[InlineData("Telnitz")]
	[InlineData("Borodino")]
	public void EachBattleComesBackFromTheLoadButton(string battle)
	{
		GameManager oGameManager = Start(battle);
		Play.Ready();
		Unit moved = Play.Units("France").First(u => u.name.Contains("Line"));
		// Place updates both tiles' occupancy. The rotation, wait and fired values below are set
		// away from their starting values so that the round trip is tested.
		Play.Place(moved, Play.Tiles().First(t => !t.occupied && t.name.StartsWith("oHexTile") && !t.name.EndsWith("0")).name);
		moved.transform.Rotate(new Vector3(0, 90, 0));
		moved.turnsToWaitUntilNextMove = 2;
		moved.fired = true;
		oGameManager.turn = 3;
		oGameManager.playerVPTotal = 40;
		oGameManager.playerAIVPTotal = 30;
		Play.Click("btnSave");
		// Fields 3, 2, 5 and 6 are the tile, strength, wait and fired, matching the unit-line
		// layout. Sorting makes the comparison ignore line order.
		string[] saved = File.ReadAllLines(SaveFile).Skip(1).Select(l => l.Split('|'))
			.Select(f => f[3] + " " + f[2] + " " + f[5] + " " + f[6]).OrderBy(l => l).ToArray();
		string movedTile = moved.localTile.name;
		Quaternion rotation = moved.transform.rotation;

		Play.Scene("StartMenu");
		Play.Click("tBattlesMenu");
		Play.Click("tLoad");
		Assert.True(Play.Shows("tPressedLoad"));
		// Reflection reads MenuManager's tShowing field for this battle, which must hold the
		// pressed texture.
		Assert.Equal("tPressed" + battle, ((Texture)typeof(MenuManager).GetField("tShowing" + battle).GetValue(Play.Menu)).name);
		Assert.True(Play.Parameters.bLoadedFromPrevious);
		Assert.Equal(40, Play.Parameters.franceScore);
		Assert.Equal(30, Play.Parameters.coalitionScore);
		// The load click runs with a comma as decimal separator, so numbers written in invariant
		// form must still load correctly. The culture is restored right after.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		Play.Click("loadFrance");
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		oGameManager = Play.Manager;
		Assert.Equal(battle, oGameManager.battle);
		Assert.Equal(3, oGameManager.turn);
		Assert.Equal(40, oGameManager.playerVPTotal);
		Unit[] units = Object.FindObjectsOfType<Unit>();
		Assert.Equal(saved, units.Select(u => u.localTile.name + " " + u.strength + " " + u.turnsToWaitUntilNextMove + " " + u.fired).OrderBy(l => l));
		Unit back = Play.On(movedTile);
		Assert.Equal(rotation.ToString(), back.transform.rotation.ToString());
		Assert.Equal(moved.unitType, back.unitType);
		// Every tile's occupant must point back at the unit standing on it.
		Assert.All(units, u => Assert.Same(u, u.localTile.GetComponent<Tile>().occupant));
		if (battle == "Arcola" || battle == "Borodino") Assert.All(Play.Units("Coalition"), u => Assert.True(u.bAIDefensiveStance && !u.bAIOffensiveStance));
		// Opening with FileShare.None throws if the game still holds the file open.
		using (File.Open(SaveFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
	}

	[Fact]
	public void AUnitSavedOnAFriedlandHouseComesBackOnTheHouse()
	{
		Start("Friedland");
		Play.Ready();
		Play.Place(Play.Units("France").First(u => u.name.Contains("Line")), "oHexTile79");
		Play.Click("btnSave");
		Play.Scene("StartMenu");
		Play.Click("tBattlesMenu");
		Play.Click("tLoad");
		Play.Click("loadFrance");
		// The house hex must exist once, still be a victory and garrison point, and hold the
		// French unit.
		Assert.Single(Play.Tiles(), t => t.name == "oHexTile79");
		Tile house = Play.Tile("oHexTile79");
		Assert.True(house.victoryPoint && house.garrisonPoint);
		Assert.Equal("France", house.occupant.faction);
	}

	[Fact]
	public void ALowerSavedStrengthTakesFiguresAway()
	{
		GameManager oGameManager = Play.Arcola();
		Play.On("oHexTile21").strength = 2;
		Play.Click("btnSave");
		Play.Scene("StartMenu");
		Play.Click("tBattlesMenu");
		Play.Click("tLoad");
		Play.Click("loadFrance");
		Engine.Frame();
		// A saved strength of 2 leaves two child objects after one more frame.
		Assert.Equal(2, Play.On("oHexTile21").transform.childCount);
	}

	[Fact]
	public void PickingABattleAfterALoadStartsItAnew()
	{
		Play.Scene("StartMenu");
		// A header-only Borodino save makes the load set bLoadedFromPrevious and bLargeMap.
		// Choosing Arcola afterwards must clear them: turn 1, no points, 15 units.
		File.WriteAllText(SaveFile, "H|Borodino|France|40|30|3|\n");
		Play.Click("tBattlesMenu");
		Play.Click("tLoad");
		Assert.True(Play.Parameters.bLoadedFromPrevious && Play.Parameters.bLargeMap);
		Play.Click("tArcola");
		Play.Click("loadFrance");
		GameManager oGameManager = Play.Manager;
		Assert.False(oGameManager.bLargeMap);
		Assert.Equal(1, oGameManager.turn);
		Assert.Equal(0, oGameManager.playerVPTotal);
		Assert.Equal(15, Object.FindObjectsOfType<Unit>().Length);
	}

	[Fact]
	public void TheLoadButtonWithNoSaveDoesNothingAndTheMenuGoesOn()
	{
		Play.Scene("StartMenu");
		// With no save file, Load must log no exception, leave the flag false, and let Back return
		// to the title.
		File.Delete(SaveFile);
		Play.Click("tBattlesMenu");
		Play.Click("tLoad");
		Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception"));
		Assert.False(Play.Parameters.bLoadedFromPrevious);
		Play.Click("tBack");
		Assert.True(Play.Shows("title"));
	}
}
