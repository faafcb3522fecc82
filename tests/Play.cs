using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start program's scenes as a player does: clicks by texture or object name, and frames.
/// </summary>
static class Play
{
	public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "hexbattle-tests");

	public static void Scene(string name)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.Echo = false;
		Directory.CreateDirectory(SaveFolder);
		Application.persistentDataPath = SaveFolder;
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		Engine.LoadNow(name);
		Engine.Frame();
	}

	// Battles, the battle's button, the side's button: the Field scene starts.
	public static GameManager FromMenu(string battle, string side)
	{
		Scene("StartMenu");
		Click("tBattlesMenu");
		Click(battle);
		Click(side);
		return Manager;
	}

	// Arcola as France from the menu, with the move-phase pop-up clicked away.
	public static GameManager Arcola()
	{
		FromMenu("tArcola", "loadFrance");
		Ready();
		return Manager;
	}

	// Behind the demo gate: the test fills StartGameParameters as the menu would, and loads Field.
	public static GameManager Behind(string battle, string faction, string aiFaction, Action<StartGameParameters> more = null)
	{
		Scene("StartMenu");
		StartGameParameters oParameters = Parameters;
		oParameters.battleToLoad = battle;
		oParameters.playerfaction = faction;
		oParameters.AIfaction = aiFaction;
		if (more != null) more(oParameters);
		UnityEngine.Object.DontDestroyOnLoad(oParameters);
		Engine.LoadNow("Field");
		Engine.Frame();
		return Manager;
	}

	public static StartGameParameters Parameters { get { return GameObject.Find("StartGameParameters").GetComponent<StartGameParameters>(); } }
	public static GameManager Manager { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }
	public static MenuManager Menu { get { return GameObject.Find("MenuManager").GetComponent<MenuManager>(); } }

	public static void Click(string name) { Assert.True(Engine.Click(name), name + " is not on the screen or in the scene"); }

	// Clicks the move-phase pop-up away, so the player's controls are on.
	public static void Ready() { Click(Manager.oStartGameParameters.tPlayerMovePhase.name); }

	public static bool Shows(string name) { return Engine.LastFrame.Any(d => d.Name == name); }

	public static Tile Tile(string name) { return GameObject.Find(name).GetComponent<Tile>(); }

	public static Unit On(string tile) { return Tile(tile).occupant; }

	public static Unit[] Units(string faction) { return UnityEngine.Object.FindObjectsOfType<Unit>().Where(u => u.faction == faction).ToArray(); }

	public static Tile[] Tiles() { return UnityEngine.Object.FindObjectsOfType<Tile>(); }

	public static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	// Puts a unit on another hex, as a generator places it.
	public static void Place(Unit oUnit, string tile)
	{
		oUnit.localTile.GetComponent<Tile>().occupied = false;
		oUnit.localTile.GetComponent<Tile>().occupant = null;
		oUnit.localTile = GameObject.Find(tile);
		oUnit.transform.position = oUnit.localTile.transform.position;
		oUnit.localTile.GetComponent<Tile>().occupied = true;
		oUnit.localTile.GetComponent<Tile>().occupant = oUnit;
	}

	public static void Remove(Unit oUnit)
	{
		oUnit.localTile.GetComponent<Tile>().occupied = false;
		oUnit.localTile.GetComponent<Tile>().occupant = null;
		UnityEngine.Object.Destroy(oUnit.gameObject);
		Engine.Frame();
	}
}
