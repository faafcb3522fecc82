/*
 * Each test loads a battle, works the camera or music through named buttons or Engine.Drag, and
 * reads Camera.main or the GameManager's AudioSource. The watermark test calls AddWatermark
 * directly on two small textures.
 */
using UnityEngine;
using Xunit;

// The camera's zoom and drag, the battle music, and GameManager.AddWatermark.
public class CameraMusicTests
{
	[Fact]
	public void ZoomSwitchesBetweenTheTwoSizes()
	{
		Play.FromMenu("tArcola", "loadFrance");
		Assert.Equal(6f, Camera.main.orthographicSize);
		Play.Click("btnZoomIn");
		Assert.Equal(4f, Camera.main.orthographicSize);
		Assert.True(Play.Shows("btnZoomOut"));
		Play.Click("btnZoomOut");
		Assert.Equal(6f, Camera.main.orthographicSize);
	}

	[Theory]
	[InlineData("Arcola", 13f)]
	[InlineData("Borodino", 76f)]
	[InlineData("Random", 35f)]
	public void DragPansWithTheMouseAndStopsAtTheMapsEdge(string battle, float edge)
	{
		if (battle == "Arcola") Play.FromMenu("tArcola", "loadFrance");
		else Play.Behind(battle, "France", "Russia", p => { p.bLargeMap = true; p.iCustMaphDim = p.iCustMapiDim = 12; p.sCustMapType = "Field"; });
		Vector3 start = Camera.main.transform.position;
		// An orthographic camera's size is half the view height in world units, so this gives
		// world units per screen pixel. With size 6 and a 600-pixel screen it would be 0.02.
		float unitsPerPixel = Camera.main.orthographicSize / (Screen.height / 2f);
		Engine.Drag(700, 400, 600, 400);
		// Dragging 100 pixels to the left moves the camera right by 100 pixels' worth, checked to
		// three decimal places.
		Assert.Equal(start.x + 100 * unitsPerPixel, Camera.main.transform.position.x, 3);
		Assert.Equal(start.z, Camera.main.transform.position.z, 3);
		for (int i = 0; i < 20; i++) Engine.Drag(1200, 400, 100, 400);
		// Twenty drags of 1100 pixels each go far past the edge. The camera's x must end at the
		// map's edge or at most a tenth of one drag below it.
		Assert.InRange(Camera.main.transform.position.x, edge - 1100 * unitsPerPixel / 10, edge);
	}

	[Fact]
	public void BattleMusicStopsRestartsAndStepsThroughTheTracks()
	{
		GameManager oGameManager = Play.FromMenu("tArcola", "loadFrance");
		AudioSource audio = oGameManager.GetComponent<AudioSource>();
		Assert.True(audio.isPlaying);
		Assert.Equal("inGameMusic", audio.clip.name);
		Play.Click("music");
		Assert.False(audio.isPlaying);
		Assert.True(Play.Shows("noMusic"));
		Play.Click("noMusic");
		Assert.True(audio.isPlaying);
		// Starting from inGameMusic, tRight steps to battleTrack2, then battleTrack3, then wraps
		// round to battleTrack1.
		foreach (string track in new[] { "battleTrack2", "battleTrack3", "battleTrack1" })
		{
			Play.Click("tRight");
			Assert.Equal(track, audio.clip.name);
			Assert.True(audio.isPlaying);
		}
	}

	[Fact]
	public void MusicOffInTheMenuKeepsTheBattleQuiet()
	{
		Play.Scene("StartMenu");
		Play.Click("music");
		Play.Click("tBattlesMenu");
		Play.Click("tArcola");
		Play.Click("loadFrance");
		Assert.False(Play.Manager.GetComponent<AudioSource>().isPlaying);
		Assert.True(Play.Shows("noMusic"));
	}

	[Fact]
	public void AddWatermarkBlendsTheTopBandByTheWatermarksAlpha()
	{
		Play.FromMenu("tArcola", "loadFrance");
		Texture2D background = new Texture2D(2, 4), watermark = new Texture2D(2, 2);
		for (int x = 0; x < 2; x++)
			for (int y = 0; y < 4; y++) background.SetPixel(x, y, new Color(1f, 0f, 0f, 1f));
		watermark.SetPixel(0, 0, new Color(0f, 0f, 1f, 0f));
		watermark.SetPixel(1, 0, new Color(0f, 0f, 1f, 1f));
		watermark.SetPixel(0, 1, new Color(0f, 0f, 1f, 0.5f));
		watermark.SetPixel(1, 1, new Color(0f, 0f, 1f, 1f));
		// The 2×2 watermark is laid over rows 2 and 3 of the 4-row background, and rows 0 and 1
		// stay red. Each channel moves from background to watermark by the watermark's alpha. For
		// example, alpha 0.5 over opaque red gives (0.5, 0, 0.5) with alpha 1 × 0.5 + 0.5 × 0.5 =
		// 0.75.
		Assert.Same(background, Play.Manager.AddWatermark(background, watermark));
		Assert.Equal(new Color(1f, 0f, 0f, 1f), background.GetPixel(0, 1));
		Assert.Equal(new Color(1f, 0f, 0f, 1f), background.GetPixel(0, 2));
		Assert.Equal(new Color(0f, 0f, 1f, 1f), background.GetPixel(1, 2));
		Assert.Equal(new Color(0.5f, 0f, 0.5f, 0.75f), background.GetPixel(0, 3));
	}
}
