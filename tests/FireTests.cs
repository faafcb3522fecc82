/*
 * Sets up shots by moving the Coalition unit from oHexTile65 in range of a French shooter and
 * fixing the die with Rolls. It then clicks the target or calls Fire and waits 0.3 simulated
 * seconds for the result. The table test encodes each outcome as the damage marker's name followed
 * by the number of figures the target lost from its starting four.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Fire: artillery targets by click, the result table, line of sight, and cavalry intimidation.
public class FireTests
{
	// A seed whose first die after Fire's effect delay comes up as the roll wanted.
	static void Rolls(int roll)
	{
		// Tries seeds from 0 upward, making one draw for the delay and one die draw for each,
		// where Random.Range(1, 7) gives 1 to 6. The first seed whose die matches is set again, so
		// Fire repeats the same two draws. This holds only while Fire draws nothing else before
		// the die.
		for (int seed = 0; ; seed++)
		{
			Random.InitState(seed);
			Random.Range(0.1f, 0.7f);
			if (Random.Range(1, 7) != roll) continue;
			Random.InitState(seed);
			return;
		}
	}

	static Unit Enemy(string tile)
	{
		Unit target = Play.On("oHexTile65");
		Play.Place(target, tile);
		return target;
	}

	[Fact]
	public void ArtilleryMarksTargetsInRangeAndAClickFires()
	{
		Play.Arcola();
		Unit gun = Play.On("oHexTile12");
		Unit target = Enemy("oHexTile32");
		Play.Click(gun.name);
		Assert.True(target.bShowTargetIndicator);
		Assert.Equal(1, Play.Units("Coalition").Count(u => u.bShowTargetIndicator));
		Assert.True(Play.Shows("targetIndicator"));
		Rolls(4);
		Play.Click(target.name);
		Engine.Wait(0.3f);
		Assert.True(gun.fired);
		Assert.Equal(1, gun.turnsToWaitUntilNextMove);
		Assert.Equal(3, target.strength);
		Assert.True(Play.Shows("tHit") && Play.Shows("D6_4"));
		Assert.False(target.bShowTargetIndicator);
		// A gun that has already fired marks no targets when it is selected again.
		Play.Click(gun.name);
		Assert.False(target.bShowTargetIndicator);
	}

	/// <summary>
	/// Read in pairs, the rows show each modifier. Against the plain target a 2 misses, a 3 hits
	/// and a 6 crits. Cover at the far hex needs a 5 instead of a 4. An artillery target, or a
	/// shooter down to one figure, turns a 3 into a miss. Raising the shooter's tile turns a far
	/// garrison's miss on a 6 into a crit. A unit that has already fired produces nothing.
	/// </summary>
	[Theory]
	[InlineData("oHexTile12", "oHexTile32", 2, "", "tMiss 0")]
	[InlineData("oHexTile12", "oHexTile32", 3, "", "tHit 1")]
	[InlineData("oHexTile12", "oHexTile32", 6, "", "tCrit 2")]
	[InlineData("oHexTile12", "oHexTile42", 4, "cover far", "tMiss 0")]
	[InlineData("oHexTile12", "oHexTile42", 5, "cover far", "tHit 1")]
	[InlineData("oHexTile12", "oHexTile32", 3, "gun", "tMiss 0")]
	[InlineData("oHexTile21", "oHexTile51", 6, "garrison far", "tMiss 0")]
	[InlineData("oHexTile21", "oHexTile51", 6, "garrison far high", "tCrit 2")]
	[InlineData("oHexTile21", "oHexTile41", 3, "", "tHit 1")]
	[InlineData("oHexTile21", "oHexTile41", 3, "last", "tMiss 0")]
	[InlineData("oHexTile60", "oHexTile50", 1, "", "tHit 1")]
	[InlineData("oHexTile60", "oHexTile50", 2, "fired", "none 0")]
	public void TheResultFollowsTheTable(string shooterTile, string targetTile, int roll, string setup, string result)
	{
		Play.FromMenu("tArcola", "loadFrance");
		Unit shooter = Play.On(shooterTile);
		Unit target = Enemy(targetTile);
		if (setup.Contains("gun")) target.unitType = "Artillery";
		if (setup.Contains("cover")) target.localTile.GetComponent<Tile>().cover = true;
		if (setup.Contains("garrison")) target.localTile.GetComponent<Tile>().garrisonPoint = true;
		if (setup.Contains("far")) shooter.maxWeaponRange = 8;
		if (setup.Contains("high")) shooter.localTile.transform.position = new Vector3(shooter.localTile.transform.position.x, 0.5f, shooter.localTile.transform.position.z);
		if (setup.Contains("last")) shooter.strength = 1;
		// fired is set in every row so that leftover state cannot decide the row. tDamage is
		// cleared so that none means Fire showed no marker for this shot.
		shooter.fired = setup.Contains("fired");
		shooter.tDamage = null;
		Rolls(roll);
		shooter.Fire(target.gameObject);
		Engine.Wait(0.3f);
		Assert.Equal(result, (shooter.tDamage == null ? "none" : shooter.tDamage.name) + " " + (4 - target.strength));
	}

	// A house of full height, and one sunk until its top is just above the shot's height of 0.5.
	[Theory]
	[InlineData(0f)]
	[InlineData(-2.45f)]
	public void SceneryInTheWayBlocksTheShotBeforeAnyRoll(float houseY)
	{
		GameManager oGameManager = Play.Arcola();
		Unit gun = Play.On("oHexTile12");
		Unit target = Enemy("oHexTile32");
		// The house stands on oHexTile22, between the gun on oHexTile12 and the target on
		// oHexTile32.
		Object.Instantiate(oGameManager.housei).transform.position = Play.Tile("oHexTile22").transform.position + new Vector3(0f, houseY, 0f);
		Play.Click(gun.name);
		// The log count is taken after the gun is selected, so only lines written during the shot
		// click are checked for a roll.
		int logged = Engine.Log.Count;
		Play.Click(target.name);
		Assert.True(oGameManager.bShotBlocked);
		Assert.False(gun.fired);
		Assert.Equal(0, gun.turnsToWaitUntilNextMove);
		Assert.DoesNotContain(Engine.Log.Skip(logged), l => l.Contains("Roll D6"));
	}

	[Fact]
	public void AnIntimidatingSixRoutsTheTargetAwayFromTheShooter()
	{
		Play.FromMenu("tArcola", "loadFrance");
		Unit cavalry = Play.On("oHexTile60");
		Unit target = Enemy("oHexTile50");
		Assert.True(cavalry.bCanIntimidate);
		Rolls(6);
		cavalry.Fire(target.gameObject);
		Engine.Wait(0.3f);
		// The six drives the target one hex further from the cavalry, from oHexTile50 to
		// oHexTile40. It costs two figures and three turns of waiting and leaves no AIMoveTileSet
		// markers behind.
		Assert.Same(target, Play.On("oHexTile40"));
		Assert.False(Play.Tile("oHexTile50").occupied);
		Assert.Equal(3, target.turnsToWaitUntilNextMove);
		Assert.Equal(2, target.strength);
		Assert.Empty(Play.Tagged("AIMoveTileSet"));
	}

	[Fact]
	public void ARoutWithNowhereToGoCostsTwoTurnsAndNoExtraHit()
	{
		Play.FromMenu("tArcola", "loadFrance");
		Unit cavalry = Play.On("oHexTile60");
		Unit target = Enemy("oHexTile50");
		foreach (Tile oTile in Play.Tiles()) oTile.occupied = true;
		Rolls(6);
		cavalry.Fire(target.gameObject);
		Engine.Wait(0.3f);
		Assert.Same(target, Play.On("oHexTile50"));
		// With no free hex the target stays where it is and still loses two figures, but it waits
		// two turns instead of three.
		Assert.Equal(2, target.turnsToWaitUntilNextMove);
		Assert.Equal(2, target.strength);
	}

	[Fact]
	public void ARoutOnALargeMapMovesTheTargetAway()
	{
		Play.Behind("Random", "France", "Britain", p => { p.bLargeMap = true; p.iCustMaphDim = p.iCustMapiDim = 12; p.sCustMapType = "Field"; p.iCustMapPlayerCav = 1; p.iCustMapAICav = 1; });
		Unit shooter = Play.Units("France")[0], target = Play.Units("Britain")[0];
		Play.Place(target, "oHexTile1515");
		Play.Place(shooter, "oHexTile1615");
		Rolls(6);
		shooter.Fire(target.gameObject);
		Engine.Wait(0.3f);
		Assert.NotEqual("oHexTile1515", target.localTile.name);
		Assert.True(Vector3.Distance(target.localTile.transform.position, shooter.transform.position) > 2f);
	}

	[Fact]
	public void AFallenFigureIsOfTheTargetsNationAndType()
	{
		GameManager oGameManager = Play.Behind("Random", "France", "Britain", p => { p.iCustMaphDim = p.iCustMapiDim = 8; p.sCustMapType = "Field"; p.iCustMapPlayerCav = 1; p.iCustMapAICav = 1; });
		Unit shooter = Play.Units("France")[0], target = Play.Units("Britain")[0];
		Play.Place(target, "oHexTile31");
		Play.Place(shooter, "oHexTile41");
		Rolls(1);
		shooter.Fire(target.gameObject);
		Engine.Wait(0.3f);
		// The roll of 1 hits the British cavalry and leaves it one figure. The fallen figure is
		// chosen by the target's nation and type, and the kill scores 10.
		Assert.Equal(1, target.strength);
		Assert.NotNull(GameObject.Find("uFallenBritishCav(Clone)"));
		Assert.Equal(10, oGameManager.playerKillTotal);
	}
}
