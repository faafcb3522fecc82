/*
 * Runs the game from a text console. It loads the scene named by the first argument (else
 * StartMenu) and runs one frame, so that Start and OnGUI have run and LastFrame already holds the
 * first screen's buttons. Each later input line then becomes one Engine call. The loop ends on
 * quit, at end of input, or once Engine.Quit is set, which Application.Quit does.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads the first one (StartMenu, or the one named on the
/// command line) and reads commands from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Sets invariant culture on this thread and on new ones, so floats joined into the printed
		// lines use a dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.LoadNow(args.Length > 0 ? args[0] : "StartMenu");
		Engine.Frame();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// The key joins the command and its word count, so 'click 10 20' is a point and 'click
			// 10' a name. A known command with another count, such as 'wait' alone, prints the
			// help.
			switch (words[0] + "/" + words.Length)
			{
				case "click/3": Engine.Click(Number(words[1]), Number(words[2])); break;
				case "click/2": if (!Engine.Click(words[1])) Console.WriteLine("nothing named " + words[1]); break;
				case "drag/5": Engine.Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
				case "wait/2": Engine.Wait(Number(words[1])); break;
				case "screen/1": Screen(); break;
				case "list/2": List(words[1]); break;
				case "quit/1": return;
				default: Console.WriteLine("commands: click X Y | click NAME | drag X1 Y1 X2 Y2 | wait SECONDS | screen | list TEXT | quit"); break;
			}
		}
	}

	/// <summary>
	/// Throws FormatException on text that is not a number, and nothing here catches it.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static void Screen()
	{
		foreach (Engine.Drawn d in Engine.LastFrame) Console.WriteLine(d);
		foreach (AudioSource audio in UnityEngine.Object.FindObjectsOfType<AudioSource>())
			if (audio.isPlaying) Console.WriteLine("audio " + audio.name + " plays " + audio.clip.name);
	}

	static void List(string text)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			// Case-sensitive substring match, so 'list Tile' prints every object whose name holds
			// Tile.
			if (!go.name.Contains(text)) continue;
			string line = go.name + " at " + go.transform.position + " tag " + go.tag;
			Unit oUnit = go.GetComponent<Unit>();
			if (oUnit != null)
				line += " | " + oUnit.faction + " " + oUnit.unitType + " strength " + oUnit.strength + " wait " + oUnit.turnsToWaitUntilNextMove
					+ " fired " + oUnit.fired + " selected " + oUnit.selected + " on " + (oUnit.localTile == null ? "-" : oUnit.localTile.name);
			Tile oTile = go.GetComponent<Tile>();
			if (oTile != null)
				line += " | occupied " + oTile.occupied + " by " + (oTile.occupant == null ? "-" : oTile.occupant.name) + " victoryPoint " + oTile.victoryPoint
					+ " cover " + oTile.cover + " garrison " + oTile.garrisonPoint;
			Console.WriteLine(line);
		}
	}
}
