/*
 * Drives the StartMenu and HowToPlay scenes by clicking, as a player would. Play.Shows looks only
 * at Engine.LastFrame, so each check reflects what was drawn after the latest click.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BattlesOpensTheListAndBackClosesIt()
	{
		Play.Scene("StartMenu");
		Assert.True(Play.Shows("title"));
		Play.Click("tBattlesMenu");
		Assert.True(Play.Shows("tArcola") && Play.Shows("tLoad") && Play.Shows("tFullVersion"));
		Play.Click("tBack");
		Assert.False(Play.Shows("tArcola"));
		Assert.True(Play.Shows("title"));
	}

	[Fact]
	public void TheDemoHidesBorodinoTelnitzAndTheSandbox()
	{
		Play.Scene("StartMenu");
		Play.Click("tBattlesMenu");
		// The demo's battle list must draw none of these three entries.
		Assert.False(Play.Shows("tBorodino") || Play.Shows("tTelnitz") || Play.Shows("tRandom"));
	}

	[Fact]
	public void AboutShowsTheAboutPanel()
	{
		Play.Scene("StartMenu");
		Play.Click("btnAbout");
		Assert.True(Play.Shows("aboutDescription") && Play.Shows("aboutDescriptionBackground"));
	}

	[Fact]
	public void MusicButtonStopsAndRestartsTheMenuTrack()
	{
		Play.Scene("StartMenu");
		AudioSource audio = Play.Menu.GetComponent<AudioSource>();
		Assert.True(audio.isPlaying);
		Play.Click("music");
		Assert.False(audio.isPlaying);
		// Turning the music off also clears playMusic in StartGameParameters.
		Assert.False(Play.Parameters.playMusic);
		Play.Click("noMusic");
		Assert.True(audio.isPlaying);
	}

	[Fact]
	public void QuitEndsTheRunAndTheLinksOpen()
	{
		Play.Scene("StartMenu");
		Play.Click("PatreonImage");
		Play.Click("tBattlesMenu");
		Play.Click("tFullVersion");
		// Engine.Log records each link opening, so the Patreon image and the full-version entry
		// together give exactly two OpenURL lines.
		Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("OpenURL https://")));
		Play.Click("btnQuit");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void HowToPlayGoesThroughFivePagesThenTheMenu()
	{
		Play.Scene("HowToPlay");
		for (int page = 1; page <= 5; page++)
		{
			Assert.True(Play.Shows("tHowToPlay" + page));
			// Each page is drawn and then clicked to go on.
			Play.Click("tHowToPlay" + page);
		}
		// Clicking after the fifth page loads the menu scene, so MenuManager exists and
		// HowToPlayScreens is gone.
		Assert.NotNull(GameObject.Find("MenuManager"));
		Assert.Null(GameObject.Find("HowToPlayScreens"));
	}
}
