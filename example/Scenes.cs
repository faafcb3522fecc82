/*
 * Builds the three scenes in code and gives their builders to Engine, which runs one each time
 * that scene loads, so every load makes fresh objects. Field walks GameManager's public GameObject
 * fields by reflection. For each it makes a prefab and sorts it by field name into a tile, scenery
 * or a soldier unit; a name starting with uFallen stays a bare prefab. Art gives components a
 * placeholder for each unset art or sound field before the game reads them.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes and prefabs that the engine's scene files would hold, built in code: StartMenu,
/// Field and HowToPlay. Art and sound are blank placeholders named after the field they fill.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("StartMenu", StartMenu);
		Engine.AddScene("Field", Field);
		Engine.AddScene("HowToPlay", HowToPlay);
	}

	static void StartMenu()
	{
		StartGameParameters oStartGameParameters = Art(new GameObject("StartGameParameters").AddComponent<StartGameParameters>());
		oStartGameParameters.iTurn = 1;
		GameObject menu = new GameObject("MenuManager");
		menu.AddComponent<AudioSource>();
		Art(menu.AddComponent<MenuManager>()).oStartGameParameters = oStartGameParameters;
		MainCamera();
	}

	static void Field()
	{
		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<AudioSource>();
		GameManager oGameManager = Art(manager.AddComponent<GameManager>());
		// Art fills only single Texture and AudioClip fields, not arrays, so the music list is set
		// by hand.
		oGameManager.arrayInGameMusic = new AudioClip[] { new AudioClip("battleTrack1"), new AudioClip("battleTrack2"), new AudioClip("battleTrack3") };
		// The one EligibleTile and the one ChargeTile prefab made here are shared by every tile
		// prefab below.
		GameObject eligibleTile = Engine.Prefab("EligibleTile");
		eligibleTile.AddComponent<EligibleTile>();
		eligibleTile.AddComponent<BoxCollider>();
		GameObject chargeTile = Engine.Prefab("ChargeTile");
		chargeTile.AddComponent<ChargeTile>();
		chargeTile.AddComponent<BoxCollider>();
		GameObject smoke = Effect("smoke"), fire = Effect("fire");
		// Both lists are padded with spaces and matched as ' name ', so a field called tree would
		// not match inside treeTile.
		string tiles = " hexFieldTile hexFieldLightSnowTile hexRiverTile hexRiverBendTile hexBridgeTile hexChurchTile hexChurchiiTile treeTile redoubt hougoumont1 hougoumont2 ";
		string scenery = " windmill barn tree1 housei houseii houseiii ";
		foreach (FieldInfo f in typeof(GameManager).GetFields())
		{
			if (f.FieldType != typeof(GameObject) || f.Name == "selectedUnit") continue;
			GameObject prefab = Engine.Prefab(f.Name);
			if (tiles.Contains(" " + f.Name + " "))
			{
				Tile oTile = Art(prefab.AddComponent<Tile>());
				oTile.eligibleTile = eligibleTile;
				oTile.chargeTile = chargeTile;
				// A flat box so that the physics ray test can hit the tile. For an unscaled
				// prefab, a ray must pass within 0.95 of the centre in x and z and within 0.1 in
				// y.
				prefab.AddComponent<BoxCollider>().size = new Vector3(1.9f, 0.2f, 1.9f);
				Child(prefab, "mesh").AddComponent<MeshRenderer>();
			}
			else if (scenery.Contains(" " + f.Name + " "))
			{
				prefab.tag = "Scenery";
				BoxCollider box = prefab.AddComponent<BoxCollider>();
				// Raised by half its height, so the box spans y 0 to 3 above the object's origin
				// instead of being centred on it.
				box.size = new Vector3(1.5f, 3f, 1.5f);
				box.center = new Vector3(0f, 1.5f, 0f);
			}
			else if (!f.Name.StartsWith("uFallen"))
			{
				Soldiers(prefab, smoke, fire);
			}
			// Every GameObject field except selectedUnit ends up holding its own prefab.
			f.SetValue(oGameManager, prefab);
		}
		Art(MainCamera().AddComponent<CameraControl>());
	}

	static void HowToPlay()
	{
		Art(new GameObject("HowToPlayScreens").AddComponent<HowToPlayScreens>());
		MainCamera();
	}

	// A unit prefab: infantry (4 figures), cavalry (2, and it can intimidate) or artillery (1).
	static void Soldiers(GameObject prefab, GameObject smoke, GameObject fire)
	{
		// The Cavalry test comes first, so a name holding both Hussars and Artillery counts as
		// Cavalry.
		string type = prefab.name.Contains("Cavalry") || prefab.name.Contains("Hussars") ? "Cavalry" : prefab.name.Contains("Artillery") ? "Artillery" : "Infantry";
		int strength = type == "Infantry" ? 4 : type == "Cavalry" ? 2 : 1;
		for (int i = 0; i < strength; i++)
		{
			GameObject figure = Child(prefab, "figure" + i);
			// Figures sit 0.4 apart from x = -0.6: four infantry at -0.6, -0.2, 0.2 and 0.6, two
			// cavalry at -0.6 and -0.2, and one gun at -0.6.
			figure.transform.localPosition = new Vector3(0.4f * i - 0.6f, 0.2f, 0f);
			figure.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
		Unit oUnit = Art(prefab.AddComponent<Unit>());
		oUnit.unitType = type;
		oUnit.strength = strength;
		oUnit.bCanIntimidate = type == "Cavalry";
		oUnit.smoke = smoke;
		oUnit.fire = fire;
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<Light>().enabled = false;
		prefab.AddComponent<AudioSource>();
	}

	static GameObject Effect(string name)
	{
		GameObject effect = Engine.Prefab(name);
		effect.AddComponent<FlareDestroy>();
		return effect;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = Engine.Prefab(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	static GameObject MainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 6;
		camera.transform.position = new Vector3(6.4f, 6.2f, -20f);
		camera.transform.rotation = Quaternion.Euler(new Vector3(20f, 0f, 0f));
		return camera;
	}

	// Every unset public Texture and AudioClip field gets a blank placeholder named after the field.
	static T Art<T>(T component)
	{
		// Reads the public fields of the static type T. A field that already holds a value keeps
		// it.
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.GetValue(component) != null) continue;
			if (f.FieldType == typeof(Texture)) f.SetValue(component, new Texture(f.Name));
			if (f.FieldType == typeof(AudioClip)) f.SetValue(component, new AudioClip(f.Name));
		}
		return component;
	}
}
