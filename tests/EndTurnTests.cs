/*
 * Exercises the turn cycle that starts with btnEndTurn or a directly started AITurn. Frames are
 * stepped with WaitFor until a GameManager phase flag turns true, and unit positions, waits and
 * scores are checked along the way. Several tests call a unit's AIFactor2 on its own and read
 * AIMovementObjective. It is null when the unit stays put or engages, and otherwise it names the
 * goal: a hex, or for cavalry an enemy unit. The last group ends a battle by emptying an army or
 * by reaching turn twenty, then reads the game-over image and music.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// End turn: the AI's moves over frames, the fire phase of both sides, and the end of a battle.
public class EndTurnTests
{
	/// <summary>
	/// Runs frames until the condition holds or the given number of simulated seconds has passed,
	/// then asserts the condition. A phase that never arrives therefore fails the test instead of
	/// hanging it.
	/// </summary>
	static void WaitFor(System.Func<bool> condition, float seconds = 60f)
	{
		for (float end = Time.time + seconds; !condition() && Time.time < end;) Engine.Frame();
		Assert.True(condition());
	}

	[Fact]
	public void EndTurnQueuesTheAIWhichMovesThenBothSidesFire()
	{
		GameManager oGameManager = Play.Arcola();
		Unit waiting = Play.On("oHexTile10");
		waiting.turnsToWaitUntilNextMove = 2;
		Play.Click(Play.On("oHexTile21").name);
		Camera.main.orthographicSize = 4;
		Vector3 cameraAtEnd = Camera.main.transform.position;
		Unit gun = Play.On("oHexTile46");
		// A score of 15 plus 6 kills must show as a VP total of 21 after the turn. It is drawn as
		// the digits 0, 0, 2, 1 from D0 to D3.
		oGameManager.oStartGameParameters.franceScore = 15;
		oGameManager.playerKillTotal = 6;
		Play.Click("btnEndTurn");
		Assert.True(oGameManager.disablePlayerControls);
		Assert.Empty(Play.Tagged("MoveTileSet"));
		Assert.Equal(2, oGameManager.turn);
		// Ending the turn takes one turn off a waiting French unit, from 2 to 1 here. The 7 is
		// Arcola's Coalition head count at the start of the turn.
		Assert.Equal(1, waiting.turnsToWaitUntilNextMove);
		Assert.Equal(7, oGameManager.iAIHeadCountTurnStart);
		WaitFor(() => oGameManager.bPlayerFirePhase);
		Assert.Empty(oGameManager.lAllAIUnitsMaster);
		// By the player's fire phase the AI has moved the gun from oHexTile46 to oHexTile36, and
		// its wait is back at 0.
		Assert.Same(gun, Play.On("oHexTile36"));
		Assert.Equal(0, gun.turnsToWaitUntilNextMove);
		Assert.True(Play.Shows("tFranceFirePhase"));
		// Clicking the fire-phase banner ends the player's fire phase and hands over to the AI's.
		Play.Click("tFranceFirePhase");
		WaitFor(() => oGameManager.bPlayerAIFirePhase);
		Assert.True(Play.Shows("tCoalitionFirePhase"));
		WaitFor(() => oGameManager.bPlayerMovePhase);
		Assert.All(Object.FindObjectsOfType<Unit>(), u => Assert.False(u.fired));
		Assert.Contains(Engine.Log, l => l.StartsWith("Range: "));
		// The zoom and camera position set before ending the turn are restored when the move phase
		// returns, and the banner and turn digit appear one frame later.
		Assert.Equal(4f, Camera.main.orthographicSize);
		Assert.Equal(cameraAtEnd, Camera.main.transform.position);
		Engine.Frame();
		Assert.True(Play.Shows("tFranceMovePhase") && Play.Shows("digit2"));
		Assert.Equal(21, oGameManager.playerVPTotal);
		Assert.Equal(new[] { "digit0", "digit0", "digit2", "digit1" }, new[] { oGameManager.playerScoreD0, oGameManager.playerScoreD1, oGameManager.playerScoreD2, oGameManager.playerScoreD3 }.Select(t => t.name));
	}

	[Fact]
	public void ArtilleryHoldsWhileAPlayerUnitIsInRangeElseHeadsForTheVictoryPoint()
	{
		Play.FromMenu("tArcola", "loadFrance");
		Unit gun = Play.On("oHexTile46");
		// With no player unit in range, the gun heads for the victory point on oHexTile55. Once a
		// player unit is placed on oHexTile36, the gun holds and the objective is null.
		gun.AIFactor2();
		Assert.Equal("oHexTile55", gun.AIMovementObjective.name);
		Play.Place(Play.On("oHexTile21"), "oHexTile36");
		gun.AIFactor2();
		Assert.Null(gun.AIMovementObjective);
	}

	[Fact]
	public void InfantryChargesAWeakerNeighbourAndHoldsCoverGarrisonOrTheVictoryPoint()
	{
		GameManager oGameManager = Play.FromMenu("tArcola", "loadFrance");
		foreach (Unit oUnit in Play.Units("Coalition")) oUnit.bAIDefensiveStance = false;
		Unit holder = Play.On("oHexTile55");
		holder.AIFactor2();
		Assert.Null(holder.AIMovementObjective);
		Unit line = Play.On("oHexTile66");
		line.AIFactor2();
		Assert.NotNull(line.AIMovementObjective);
		Play.Tile("oHexTile66").cover = true;
		line.AIFactor2();
		Assert.Null(line.AIMovementObjective);
		Play.Tile("oHexTile66").cover = false;
		Unit weak = Play.On("oHexTile21");
		// A player unit of strength 3 next to the line is weaker, so the line charges it instead
		// of moving, and the melee is left to finish.
		weak.strength = 3;
		Play.Place(weak, "oHexTile67");
		line.AIFactor2();
		Assert.Null(line.AIMovementObjective);
		Assert.True(line.inMelee && weak.inMelee);
		Engine.Wait(3f);
		Assert.True(weak == null || line == null);
	}

	[Fact]
	public void InfantryNearAnOpenVictoryPointHeadsForItAndNotForAFarGarrison()
	{
		Play.FromMenu("tArcola", "loadFrance");
		Play.Remove(Play.On("oHexTile55"));
		// The victory point is emptied and its AI flag cleared, and a far-off garrison is tagged
		// on oHexTile12. The line must still choose the victory point.
		Play.Tile("oHexTile55").victoryPointPlayerAI = false;
		Play.Tile("oHexTile12").tag = "garrison";
		Unit line = Play.On("oHexTile66");
		line.bAIDefensiveStance = false;
		line.AIFactor2();
		Assert.Equal("oHexTile55", line.AIMovementObjective.name);
	}

	[Fact]
	public void AnAIUnitWithNoMoveTileStillEndsTheAIMovePhase()
	{
		GameManager oGameManager = Play.Arcola();
		foreach (Unit oUnit in Play.Units("Coalition")) if (oUnit != Play.On("oHexTile46")) Play.Remove(oUnit);
		// With every tile occupied, the remaining gun has no free tile. The AI move phase must
		// still end within ten simulated seconds, with the log line asserted below.
		foreach (Tile oTile in Play.Tiles()) oTile.occupied = true;
		Play.Click("btnEndTurn");
		WaitFor(() => oGameManager.bPlayerFirePhase, 10f);
		Assert.Contains(Engine.Log, l => l.StartsWith("Null Reference Exception"));
	}

	[Fact]
	public void CavalryHeadsForTheNearestOpenEnemyAndAWaitingUnitIsChargedATurn()
	{
		GameManager oGameManager = Play.FromMenu("tArcola", "loadFrance");
		Unit cavalry = Play.On("oHexTile28");
		Play.Place(Play.On("oHexTile21"), "oHexTile18");
		cavalry.AIFactor2();
		Assert.Equal("oHexTile18", cavalry.AIMovementObjective.GetComponent<Unit>().localTile.name);
		Play.Tile("oHexTile18").cover = true;
		// Once the target's hex is in cover, the cavalry picks a different enemy.
		cavalry.AIFactor2();
		Assert.NotEqual("oHexTile18", cavalry.AIMovementObjective.GetComponent<Unit>().localTile.name);
		Play.Ready();
		foreach (Unit oUnit in Play.Units("Coalition")) oUnit.turnsToWaitUntilNextMove = 2;
		Play.Click("btnEndTurn");
		WaitFor(() => oGameManager.bPlayerFirePhase);
		Assert.Same(cavalry, Play.On("oHexTile28"));
		// A waiting AI unit stays put during the AI turn, and its wait drops by one.
		Assert.Equal(1, cavalry.turnsToWaitUntilNextMove);
	}

	[Fact]
	public void DestroyingTheAIArmyWinsWithTheVictoryTrack()
	{
		GameManager oGameManager = Play.Arcola();
		foreach (Unit oUnit in Play.Units("Coalition")) Play.Remove(oUnit);
		Play.Click("btnEndTurn");
		// With no AI unit left, the game ends at once on the end-turn click.
		Assert.True(oGameManager.bGameOver && oGameManager.disablePlayerControls);
		Assert.Equal("victoryFrance", oGameManager.imageGameOver.name);
		Assert.True(Play.Shows("victoryFrance"));
		Assert.False(Play.Shows("btnEndTurn") || Play.Shows("tFranceMovePhase"));
		AudioSource audio = oGameManager.GetComponent<AudioSource>();
		Assert.True(audio.isPlaying);
		Assert.Equal("franceVictoryTrack", audio.clip.name);
	}

	[Theory]
	[InlineData(100, 0, "victoryFrance", "franceVictoryTrack")]
	[InlineData(99, 0, "defeatFrance", "austriaVictoryTrack")]
	public void TurnTwentyGoesToTheScoreLeader(int franceScore, int coalitionScore, string image, string track)
	{
		GameManager oGameManager = Play.FromMenu("tArcola", "loadFrance");
		oGameManager.oStartGameParameters.franceScore = franceScore;
		oGameManager.oStartGameParameters.coalitionScore = coalitionScore;
		oGameManager.calculateVPTotals();
		oGameManager.turn = 19;
		Play.Ready();
		Play.Click("btnEndTurn");
		Assert.Equal(20, oGameManager.turn);
		// With the AI at 100 points, a French score of 100 is enough for victory at turn 20, and
		// 99 is not.
		Assert.Equal(100, oGameManager.playerAIVPTotal);
		Assert.Equal(image, oGameManager.imageGameOver.name);
		Assert.Equal(track, oGameManager.GetComponent<AudioSource>().clip.name);
		Assert.True(oGameManager.bGameOver);
	}

	[Fact]
	public void LosingThePlayersArmyLosesWithoutMusicWhenItIsOff()
	{
		GameManager oGameManager = Play.Arcola();
		Play.Click("music");
		foreach (Unit oUnit in Play.Units("France")) Play.Remove(oUnit);
		Play.Click("btnEndTurn");
		Assert.Equal("defeatFrance", oGameManager.imageGameOver.name);
		Assert.False(oGameManager.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void AITurnMovesEachReadyAIUnitThenStartsTheFirePhase()
	{
		GameManager oGameManager = Play.Arcola();
		AIPlayer oAIPlayer = new GameObject("AIPlayer").AddComponent<AIPlayer>();
		Unit gun = Play.On("oHexTile46");
		oAIPlayer.StartCoroutine(oAIPlayer.AITurn());
		// The AI move phase flag is already set when the coroutine starts. The banner shows only
		// after a frame, and no unit has moved by then.
		Assert.True(oGameManager.bPlayerAIMovePhase);
		Engine.Frame();
		Assert.True(Play.Shows("tCoalitionMovePhase"));
		Assert.Same(gun, Play.On("oHexTile46"));
		WaitFor(() => !oGameManager.bPlayerAIMovePhase);
		Engine.Frame();
		Unit first = oAIPlayer.allAIUnits[0];
		Assert.True(first.inMotion);
		// The first AI unit starts moving once the move phase flag clears, with one turn to wait.
		// That wait is spent by the time the player's fire phase begins.
		Assert.Equal(1, first.turnsToWaitUntilNextMove);
		WaitFor(() => oGameManager.bPlayerFirePhase, 120f);
		Assert.Same(gun, Play.On("oHexTile36"));
		Assert.Equal(0, gun.turnsToWaitUntilNextMove);
		Assert.Equal(0, first.turnsToWaitUntilNextMove);
	}
}
