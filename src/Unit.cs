/*
 * Runs one game piece on a hex board: mouse selection, animated moves between tiles, ranged fire
 * and melee settled with d6 rolls, damage that removes child figures, and objective choice for
 * computer-controlled units. It shares state with the GameManager found in Start and with the Tile
 * on localTile, whose occupancy flags Move and Die keep in step. The player path is: OnMouseOver
 * selects the unit and builds move tiles, Move claims the new tile and sets inMotion, then Update
 * slides the piece there and builds tiles again. Fire and Charge start Hit coroutines that lower
 * strength after a delay, and Update calls Die once strength drops below one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Expects a Rigidbody, a Light and an AudioSource on the same object, with the figures as children
/// starting at child 0. The GetComponent and GetChild calls below use these directly.
/// </summary>
public class Unit : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so every method that reaches the manager relies on Start having run
    /// first.
    /// </summary>
    public GameManager oGameManager;
    /// <summary>
    /// Move swaps this to the destination before the piece has arrived. The move-tile generators
    /// parse the hex coordinates from the end of this object's name.
    /// </summary>
    public GameObject localTile;    //our local tile
    public GameObject smoke;
    public GameObject fire;

    /// <summary>
    /// Written by AIFactor2 from the type-specific objective methods. A null value means the unit
    /// has chosen to hold its position.
    /// </summary>
    public GameObject AIMovementObjective;
    /// <summary>
    /// Charge sets this on both sides of a melee. Update passes it to Charge when bAICharge is
    /// raised.
    /// </summary>
    public Unit meleeOpponent;

    /// <summary>
    /// Start sets this style to bold and gives it a font size that scales with the screen width.
    /// </summary>
    public GUIStyle oShowHitDisplay = new GUIStyle();
    public string showHitMessage = string.Empty;
    public int maxWeaponRange = 4;  //made these ints from decimal till I figure out what 2.25f looks like in the world
    /// <summary>
    /// In Fire, a truncated distance at or above this value, plus the last-stand modifier, counts
    /// as long range.
    /// </summary>
    public int shortWeaponRange = 4;

    public AudioClip marching;
    public AudioClip soundFire;
    public AudioClip soundMelee;

    //types of unit: Infantry, Cavalry, Artillery
    public string faction;
    /// <summary>
    /// Most checks compare against the exact strings "Infantry", "Cavalry" and "Artillery". Start
    /// only tests whether the text contains "Art", "Cav" or "Inf".
    /// </summary>
    public string unitType;
    /// <summary>
    /// Move sets this and Update clears it on arrival. While it is true, Update moves the piece a
    /// step toward Destination each frame.
    /// </summary>
    public bool inMotion;
    public Vector3 Destination;
    public bool inGarrison;
    public bool selected;
    /// <summary>
    /// Fire sets this when it takes a shot, and Move sets it for artillery. Fire declines to shoot
    /// again while it is true.
    /// </summary>
    public bool fired;
    public bool fireAndAdvance;
    /// <summary>
    /// While this is true, OnGUI draws tDamage and D6_roll above the unit. Fire and Charge raise it
    /// after they choose both textures.
    /// </summary>
    public bool showHitD6;
    /// <summary>
    /// When this is set on an enemy, clicking that enemy makes the currently selected unit charge
    /// it.
    /// </summary>
    public bool chargeTarget;
    /// <summary>
    /// OnGUI adds one to this per call and lifts the damage icon one pixel each time. Once the
    /// count passes 50, the display is cleared.
    /// </summary>
    public int showHitFrameCounter;
    public bool inMelee;
    /// <summary>
    /// Update reads this once and clears it. It then starts a charge against meleeOpponent, but
    /// only if the unit is allowed to move.
    /// </summary>
    public bool bAICharge;
    public bool bAIDefensiveStance;
    public bool bAIOffensiveStance;
    /// <summary>
    /// GenerateArtilleryTargetTiles sets this on enemies in range. Clicking a marked enemy makes
    /// the selected unit fire at it.
    /// </summary>
    public bool bShowTargetIndicator;
    /// <summary>
    /// If Fire produces a modified roll of exactly 6, the target is routed unless it is in
    /// garrison.
    /// </summary>
    public bool bCanIntimidate;
    /// <summary>
    /// Move then adds just one turn of wait. It also skips the cover and garrison costs, the
    /// marching sound and the AI camera jump.
    /// </summary>
    public bool bRoughTerrainImmunity;

    /// <summary>
    /// Holds the scale of child 0 from Start. InfantryUnitVisibleCheck uses it to show the first
    /// four figures again after hiding them in a garrison.
    /// </summary>
    public Vector3 originalLocalScale;
    /// <summary>
    /// Counts the remaining figures. Each Hit removes one child and subtracts one, and Update calls
    /// Die once the count is below one.
    /// </summary>
    public int strength;
    /// <summary>
    /// Movement is allowed only while this value minus extraMoves is at or below zero. Move adds to
    /// it, and OnGUI fades the flag while it is one or more.
    /// </summary>
    public int turnsToWaitUntilNextMove;    //artillery has to wait a turn before moving or firing, this feels really cheesy but hey
    public int rangedAttackModifier;
    public int meleeModifier;
    /// <summary>
    /// Subtracted from turnsToWaitUntilNextMove wherever the code checks whether a unit may move.
    /// Example: a wait of 2 with 2 extra moves still allows a move.
    /// </summary>
    public int extraMoves;

    public Texture targetIndicator;
    public Texture flag;
    public Texture flagFaded;
    public Texture D6_1, D6_2, D6_3, D6_4, D6_5, D6_6, D6_roll;     //our 1d6 representation
    public Texture tMiss, tHit, tCrit, tDamage, tGarrisonIcon, tCoverIcon;              //the outcome of the 1d6 roll

    // use this for initialization
    void Start()
    {
        // Looks the manager up by object name, so a scene without an object named "GameManager"
        // fails here.
        oGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // The returned roll is not stored.
        oGameManager.rollD6();
        oShowHitDisplay.fontStyle = FontStyle.Bold;
        // Uses integer division. Example: a 1920 pixel wide screen gives a font size of 38.
        oShowHitDisplay.fontSize = Screen.width / 50;

        // This must run before InfantryUnitVisibleCheck. If the unit starts in a garrison, that
        // check scales the children to zero, and a zero capture would stop them from ever being
        // shown again.
        originalLocalScale = transform.GetChild(0).localScale;
        if (unitType == "Infantry")
        {
            // Hides an infantry unit's figures if it starts on a garrison tile.
            InfantryUnitVisibleCheck();
        }

        // Appends faction, type and tile name to the object name. Hit later tests the target's
        // name for faction substrings to choose which fallen-figure prefab to spawn.
        name = name + faction + unitType + localTile.name;

        try
        {
            //this is a proper (currently) 1v1 battle
            int maxStrength = 0;
            // All three tests run, so a name containing more than one of these strings gets the
            // value from the last match.
            if (unitType.Contains("Art")) { maxStrength = 1; }
            if (unitType.Contains("Cav")) { maxStrength = 2; }
            if (unitType.Contains("Inf")) { maxStrength = 4; }

            // The figure-trimming loop below runs only when the unit starts below its type's
            // maximum strength.
            if (strength < maxStrength)
            {
                int killedUnits = maxStrength - strength;
                for (int y = killedUnits; y < maxStrength; y++)
                {
                    // Destroy takes effect at the end of the frame, so the child indices do not
                    // shift while the loop runs.
                    Destroy(transform.GetChild(maxStrength - y - 1).gameObject);
                }
            }
        }
        catch
        {
            // Any exception while trimming figures is logged here rather than stopping Start.
            Debug.Log("Source: " + this.gameObject.name + this.gameObject.name + ": this unit has already been destroyed");
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The movement block runs only between a Move call and arrival.
        if ((inMotion == true))
        {
            //ensuring that pieces can't destroy each other by being dropped from high heights if bug is observed in remote testing
            if ((transform.position.y > (localTile.transform.position.y + 0.75)))
            {
                // Snaps a unit that is more than 0.75 above its tile back onto the tile and
                // returns for this frame. inMotion stays true, so the move resumes on the next
                // frame.
                transform.position = localTile.transform.position;
                Debug.Log(name + " returned to local artificcially, haywire");
                return;
            }

            Vector3 adjustedTile = new Vector3(0, 0, 0);

            // When the destination is higher than the piece, the start point is lifted by 0.25
            // each frame before stepping, so the piece climbs instead of sliding into the slope.
            if ((Destination.y - transform.position.y) > 0)
            {
                adjustedTile = new Vector3(0, 0.25f, 0);
                GetComponent<Rigidbody>().useGravity = false;
            }

            // Moves two world units per second. Example: at 60 frames per second each step is
            // about 0.033.
            float step = 2f * Time.deltaTime;
            GetComponent<Rigidbody>().useGravity = false;
            transform.position = Vector3.MoveTowards(transform.position + adjustedTile, Destination, step);

            // Snaps the last 0.25 to the exact destination and turns gravity back on so the piece
            // settles.
            if (Vector3.Distance(transform.position, Destination) < 0.25f)
            {
                transform.position = Destination;
                inMotion = false;
                GetComponent<Rigidbody>().useGravity = true;

                List<Unit> units;
                int iUnitsThatMustWait = 0;
                int iPlayerUnits = 0;

                units = oGameManager.getPlayerUnits();
                foreach (Unit oUnit in units)
                {
                    // The end-turn flash is raised once every player unit has to wait, so none of
                    // them can be offered move tiles. Example: three units with waits 1, 0 and 2
                    // give a count of 2, which is below 3, so it does not flash.
                    if (oUnit.turnsToWaitUntilNextMove - oUnit.extraMoves > 0)
                        iUnitsThatMustWait++;
                    iPlayerUnits++;
                }
                // Counts only units whose remaining wait is above zero. With no player units, 0 >=
                // 0 still raises the flash.
                if (iUnitsThatMustWait >= iPlayerUnits)
                {
                    oGameManager.bEndTurnFlash = true;
                }

                if (this.unitType == "Infantry")
                {
                    // Arriving on or leaving a garrison tile hides or shows the infantry figures.
                    InfantryUnitVisibleCheck();
                }

                // Victory point totals are recomputed after every arrival, for AI units as well as
                // player units.
                oGameManager.calculateVPTotals();

                // Builds fresh move tiles if the unit can still move after this step. Artillery
                // standing on a redoubt tile gets none.
                if (turnsToWaitUntilNextMove - extraMoves <= 0)
                {
                    if ((unitType != "Artillery") || (!this.localTile.GetComponent<Tile>().redoubt))
                    {
                        if (oGameManager.bLargeMap)
                            GenerateMoveTilesLargeMap();
                        else
                            GenerateMoveTiles();
                    }
                }
            }

        }

        // This runs every frame while strength is below one. Die's Destroy completes at the end of
        // the frame.
        if (strength < 1)
        {
            Die();
        }

        // Standing on a victory point hands the tile to this unit's side each frame. Any faction
        // other than the player's counts as the AI side.
        if (localTile.GetComponent<Tile>().victoryPoint == true)
        {
            if (faction == oGameManager.playerFaction)
            {
                localTile.GetComponent<Tile>().victoryPointPlayer = true;
                localTile.GetComponent<Tile>().victoryPointPlayerAI = false;
            }
            else
            {
                localTile.GetComponent<Tile>().victoryPointPlayer = false;
                localTile.GetComponent<Tile>().victoryPointPlayerAI = true;
            }
        }

        if (bAICharge == true)
        {
            // The flag is cleared first so the charge is started only once, even if the unit
            // cannot move this turn.
            bAICharge = false;
            if (turnsToWaitUntilNextMove - extraMoves <= 0)
                StartCoroutine(Charge(meleeOpponent));

        }
    }

    void OnGUI()
    {
        //i think i want this displayed under the miniature
        Vector3 oBorder = Camera.main.WorldToScreenPoint(transform.position);

        // On a garrison tile the flag sits lower, at a twentieth of the screen height, with the
        // strength digit drawn above it. Elsewhere the flag is raised by a tenth of the screen
        // height.
        if (this.localTile.GetComponent<Tile>().garrisonPoint == true)
        {
            // The flag test ignores extraMoves, so a unit that still has extra moves shows the
            // faded flag.
            if (this.turnsToWaitUntilNextMove < 1)
                GUI.Label(new Rect(oBorder.x, Screen.height - oBorder.y - Screen.height / 20, Screen.width / 20, Screen.height / 20), flag);
            else
                GUI.Label(new Rect(oBorder.x, Screen.height - oBorder.y - Screen.height / 20, Screen.width / 20, Screen.height / 20), flagFaded);
            GUI.Label(new Rect(oBorder.x - Screen.width / 32, Screen.height - oBorder.y - Screen.height / 16, Screen.width / 16, Screen.height / 16), oGameManager.getDigit(this.strength.ToString(), 0));
        }
        else
        {
            if (this.turnsToWaitUntilNextMove < 1)
                GUI.Label(new Rect(oBorder.x, Screen.height - oBorder.y - Screen.height / 10, Screen.width / 20, Screen.height / 20), flag);
            else
                GUI.Label(new Rect(oBorder.x, Screen.height - oBorder.y - Screen.height / 10, Screen.width / 20, Screen.height / 20), flagFaded);
        }
        //show our last hit d6
        if (showHitD6 == true)
        {
            // Subtracting the frame counter makes the damage icon drift upward one pixel per OnGUI
            // call.
            GUI.Label(new Rect(oBorder.x, Screen.height - oBorder.y - Screen.height / 16 - showHitFrameCounter, Screen.width / 16, Screen.height / 16), tDamage);
            GUI.Label(new Rect(oBorder.x - Screen.width / 32 + Screen.width / 40, Screen.height - oBorder.y - Screen.height / 8, Screen.width / 20, Screen.height / 20), D6_roll);
            showHitFrameCounter++;

            // After 51 OnGUI calls the display ends. Both textures are nulled, so the next result
            // must set tDamage and D6_roll again.
            if (showHitFrameCounter > 50)
            {
                showHitD6 = false;
                showHitFrameCounter = 0;
                tDamage = null;
                D6_roll = null;
            }
        }
        else
        {
            // Cover and garrison icons share one rectangle. If a tile has both flags, the garrison
            // icon is drawn last, on top.
            if (this.localTile.GetComponent<Tile>().cover == true)
            {
                GUI.Label(new Rect(oBorder.x - Screen.width / 32 + Screen.width / 40, Screen.height - oBorder.y - Screen.height / 8, Screen.width / 20, Screen.height / 20), this.tCoverIcon);

            }
            if (this.localTile.GetComponent<Tile>().garrisonPoint == true)
            {
                GUI.Label(new Rect(oBorder.x - Screen.width / 32 + Screen.width / 40, Screen.height - oBorder.y - Screen.height / 8, Screen.width / 20, Screen.height / 20), this.tGarrisonIcon);

            }
        }

        if (bShowTargetIndicator)
        {
            // The target marker shares its rectangle with the garrison flag.
            GUI.Label(new Rect(oBorder.x, Screen.height - oBorder.y - Screen.height / 20, Screen.width / 20, Screen.height / 20), targetIndicator);
        }
    }

    void OnMouseOver()
    {
        try
        {
            // A left click on one of the player's own units, while controls are enabled, makes it
            // the selected unit.
            if ((Input.GetMouseButtonDown(0)) && (this.faction == oGameManager.playerFaction) && (!oGameManager.disablePlayerControls))
            {
                Debug.Log(this.gameObject.name + "Unit Clicked");
                // Clears the previous selection's flag and light before the new one is lit, so
                // only one unit glows.
                if (oGameManager.selectedUnit != null)
                {
                    oGameManager.selectedUnit.gameObject.GetComponent<Unit>().selected = false;
                    oGameManager.selectedUnit.gameObject.GetComponent<Light>().enabled = false;
                }

                oGameManager.selectedUnit = this.gameObject;
                this.selected = true;
                this.gameObject.GetComponent<Light>().enabled = true;

                // Old move tiles are removed before new ones are built for this unit.
                oGameManager.DestroyMoveTiles();

                // Uses the same movement gate as Update: the remaining wait must be at or below
                // zero, and artillery on a redoubt gets no move tiles.
                if (turnsToWaitUntilNextMove - extraMoves <= 0)
                {
                    if ((unitType != "Artillery") || (!this.localTile.GetComponent<Tile>().redoubt))
                    {
                        if (oGameManager.bLargeMap)
                            GenerateMoveTilesLargeMap();
                        else
                            GenerateMoveTiles();
                    }
                }

                // This check ignores extraMoves. Artillery that has not fired marks reachable
                // enemies, and any other selection clears the existing markers.
                if ((turnsToWaitUntilNextMove <= 0) && (unitType == "Artillery") && (!fired))
                {
                    GenerateArtilleryTargetTiles();
                }
                else
                {
                    oGameManager.clearTargetIndicators();
                }
            }

            // Clicking an enemy marked as a charge target starts the selected unit's charge. With
            // no selected unit the call throws and is logged below.
            if ((Input.GetMouseButtonDown(0)) && (this.faction != oGameManager.playerFaction) && (!oGameManager.disablePlayerControls) && (chargeTarget == true))
            {
                oGameManager.DestroyMoveTiles();
                StartCoroutine(oGameManager.selectedUnit.GetComponent<Unit>().Charge(this));
            }

            // This check is independent of the charge check above. An enemy with both flags set
            // receives a charge and a shot from the same click.
            if ((Input.GetMouseButtonDown(0)) && (this.faction != oGameManager.playerFaction) && (!oGameManager.disablePlayerControls) && (bShowTargetIndicator == true))
            {
                oGameManager.DestroyMoveTiles();
                //this is getting crazy but soooo dope
                oGameManager.selectedUnit.GetComponent<Unit>().Fire(this.gameObject);
                //for some reason this has to be called here
                oGameManager.clearTargetIndicators();
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }


    }

    /// <summary>
    /// Charge passes true when a winning attacker kills its target, which skips the AI move-tile
    /// rebuild below.
    /// </summary>
    public void Die(bool omitMoveTileRefreshStep = false)
    {

        try
        {
            //we need to tell the tile that there is no occupant
            this.localTile.gameObject.GetComponent<Tile>().occupied = false;
            this.localTile.gameObject.GetComponent<Tile>().occupant = null;

            // Destroy is deferred to the end of the frame, so the rest of this method can still
            // read this unit's fields.
            Destroy(gameObject);

            //in situations where the AI engagement flow has two paths, a backup selected unit need to be chosen in case of actor death
            if ((faction == oGameManager.playerAIFaction) && (turnsToWaitUntilNextMove == 0) && (!omitMoveTileRefreshStep))
            {
                int iDestroyedMoveTilesForReal = 0;
                iDestroyedMoveTilesForReal = oGameManager.DestroyMoveTiles();

                if (iDestroyedMoveTilesForReal > 0)
                {
                    if (oGameManager.bLargeMap)
                        oGameManager.selectedUnit.GetComponent<Unit>().GenerateMoveTilesLargeMap(false);
                    else
                        oGameManager.selectedUnit.GetComponent<Unit>().GenerateMoveTiles(false);
                }
            }

            // Drops this side's claim on a victory point tile when the holder dies.
            if (localTile.GetComponent<Tile>().victoryPoint == true)
            {
                if (faction == oGameManager.playerFaction)
                    localTile.GetComponent<Tile>().victoryPointPlayer = false;
                if (faction == oGameManager.playerAIFaction)
                    localTile.GetComponent<Tile>().victoryPointPlayerAI = false;
            }

            // Win and loss are checked after every death.
            oGameManager.checkWinLoss();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }

    }

    /// <summary>
    /// calledByAI moves the camera onto the unit. additionalMoveCost adds extra turns of wait on
    /// top of the base cost.
    /// </summary>
    public void Move(GameObject pDestinationTile, bool calledByAI = false, int additionalMoveCost = 0)
    {
        this.Destination = pDestinationTile.transform.position;
        this.transform.LookAt(pDestinationTile.transform.position);

        // Occupancy moves to the destination at once. For the rest of the animation, the unit is
        // already recorded on the new tile.
        this.localTile.gameObject.GetComponent<Tile>().occupied = false;
        this.localTile.gameObject.GetComponent<Tile>().occupant = null;
        this.localTile = pDestinationTile;

        pDestinationTile.gameObject.GetComponent<Tile>().occupied = true;
        pDestinationTile.gameObject.GetComponent<Tile>().occupant = this;

        // Update does the animation from here on.
        inMotion = true; //start tracking movement up here!
        oGameManager.bSavedGraphic = false; //we only save our screenshot for when another unit is clicked

        // Cost trace: from a wait of 0, a plain tile gives 1 and a cover tile gives 2. A garrison
        // tile gives 3, and a tile with both cover and a garrison gives 4. An immune unit always
        // ends at 1.
        if (bRoughTerrainImmunity)
        {
            this.turnsToWaitUntilNextMove = this.turnsToWaitUntilNextMove + 1;
        }
        else
        {
            //if we add other units to the game, the "additionalMoveCost" act as a multiplier off of the base values to balance the different unit types
            this.turnsToWaitUntilNextMove = this.turnsToWaitUntilNextMove + 1 + additionalMoveCost;
            if (pDestinationTile.GetComponent<Tile>().cover)
            {
                this.turnsToWaitUntilNextMove = this.turnsToWaitUntilNextMove + 1;
            }
            if (pDestinationTile.GetComponent<Tile>().garrisonPoint)
            {
                this.turnsToWaitUntilNextMove = this.turnsToWaitUntilNextMove + 2;
            }

            // Only units without rough-terrain immunity play the marching sound or pull the
            // camera.
            MoveEffects();

            //let's just point the camera at the mover if its an AI unit
            if (calledByAI)
            {
                Camera.main.transform.position = new Vector3(transform.position.x - 0.25f, transform.position.y + 8, transform.position.z - 6);
                Camera.main.orthographicSize = 4;
            }
        }

        // Moving artillery counts as having fired, so it cannot shoot after a move, and its target
        // markers are cleared.
        if (unitType == "Artillery")
        {
            fired = true;   //reusing this variable
            oGameManager.clearTargetIndicators();
        }

    }

    /// <summary>
    /// Fights to the end: the loop keeps rolling until one side has no strength left. The winner
    /// either takes the loser's tile or stays where it is.
    /// </summary>
    public IEnumerator Charge(Unit pChargeTarget, int additionalMoveCost = 0)
    {
        // The target's tile is captured up front so the attacker can move into it if it wins.
        GameObject DestinationTile = pChargeTarget.localTile;
        this.transform.LookAt(pChargeTarget.transform.position);
        // Links both units so each knows its opponent. The opponent links are cleared after the
        // outcome.
        pChargeTarget.meleeOpponent = this;
        this.meleeOpponent = pChargeTarget;
        StartCoroutine(MeleeEffects());

        // Free hits before any rolls: a target that is artillery loses a figure, and so does
        // infantry charged by cavalry. A defender in a garrison costs the attacker a figure, and
        // these rules can stack.
        if (pChargeTarget.unitType == "Artillery")
        {
            StartCoroutine(Hit(pChargeTarget.gameObject));
            // Hit applies its damage after its own 0.1 second delay. Each free hit is paired with
            // an equal wait before the next step.
            yield return new WaitForSeconds(0.1f);
        }

        if ((pChargeTarget.unitType == "Infantry") && (this.unitType == "Cavalry"))
        {
            StartCoroutine(Hit(pChargeTarget.gameObject));
            yield return new WaitForSeconds(0.1f);
        }

        if (pChargeTarget.localTile.GetComponent<Tile>().garrisonPoint)
        {
            StartCoroutine(Hit(this.gameObject));
            yield return new WaitForSeconds(0.1f);
        }

        // Each round both sides roll and add their melee modifiers, and the lower total loses a
        // figure. Example: attacker 4+1=5 against defender 5+0=5 is a tie, so nothing happens and
        // the round repeats.
        while ((strength > 0) && (pChargeTarget.strength > 0))
        {
            int attackerD6 = oGameManager.rollD6(this.gameObject.name);
            int defenderD6 = oGameManager.rollD6(pChargeTarget.gameObject.name);

            attackerD6 += meleeModifier;
            defenderD6 += pChargeTarget.meleeModifier;

            if (attackerD6 > defenderD6)
            {
                StartCoroutine(Hit(pChargeTarget.gameObject));
            }
            if (attackerD6 < defenderD6)
            {
                StartCoroutine(Hit(this.gameObject));
            }

            // Both units show their modified roll, which may lie outside 1 to 6.
            showHitD6 = true;
            setD6Texture(attackerD6);
            pChargeTarget.showHitD6 = true;
            pChargeTarget.setD6Texture(defenderD6);

            yield return new WaitForSeconds(0.1f);
        }
        
        // Move tiles are cleared once the melee has ended.
        oGameManager.DestroyMoveTiles();

        // The attacker survived. It clears its melee state and kills the target without an AI tile
        // rebuild. It then moves into the captured tile, which Die has just freed.
        if (this.strength > 0)
        {
            meleeOpponent = null;
            inMelee = false;
            pChargeTarget.Die(true);
            Move(DestinationTile, false, additionalMoveCost);
            yield return new WaitForSeconds(0f);
        }

        // The defender survived. It clears its melee state and the attacker dies. If both reach
        // zero, neither branch runs and each unit's Update calls Die.
        if (pChargeTarget.strength > 0)
        {
            pChargeTarget.meleeOpponent = null;
            pChargeTarget.inMelee = false;
            this.Die();
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// bCalledByAI stops an AI shot from raising the blocked-shot notice. All other rules are the
    /// same for both sides.
    /// </summary>
    public void Fire(GameObject pTarget, bool bCalledByAI = false)
    {
        oGameManager.bSavedGraphic = false; //we only save our screenshot for when another unit is clicked

        //let's make sure a mountain or something isn't in the way
        RaycastHit[] hits;
        // Centre-to-centre distance, used for the ray length and the range check.
        float fRangeToTarget = Vector3.Distance(this.transform.position, pTarget.transform.position);
        // The ray starts 0.5 above the shooter, points at 0.5 above the target and is cast as far
        // as the centre-to-centre distance.
        hits = Physics.RaycastAll(this.transform.position + new Vector3(0, 0.5f, 0), pTarget.transform.position - this.transform.position, fRangeToTarget);

        // The target tile's garrison and cover flags choose which hit thresholds apply below.
        bool bInGarrison = pTarget.GetComponent<Unit>().localTile.GetComponent<Tile>().garrisonPoint;
        bool bInCover = pTarget.GetComponent<Unit>().localTile.GetComponent<Tile>().cover;

        int x = 0;
        int iLastMileD6Modifier = 0;

        //must be one
        if ((this.strength == 1) && (this.unitType != "Artillery"))
        {
            // A non-artillery unit at strength one has its long-range cutoff pushed out by one and
            // its miss threshold raised by one. Example: infantry with shortWeaponRange 4 at
            // distance 4 fires at short range, but misses on 3 or less instead of 2 or less.
            iLastMileD6Modifier = 1;
        }

        try
        {
            // Walks the hits until x runs past the end of the array. That throws
            // IndexOutOfRangeException, which the first catch logs, and firing continues after the
            // catches.
            while (hits[x].collider.gameObject.name.Length > 0)
            {
                Debug.Log("collider hit: " + hits[x].collider.gameObject.tag);
                // Any Scenery collider on the line cancels the shot. The shooter does not fire and
                // fired stays false. Only the player's own unfired artillery raises the
                // blocked-shot notice.
                if (hits[x].collider.gameObject.tag == "Scenery")
                {
                    if ((!this.fired) && (!bCalledByAI) && (this.unitType == "Artillery") && (!oGameManager.disablePlayerControls))
                    {
                        oGameManager.bShotBlocked = true;
                    }
                    return;
                }
                x++;
            }
        }
        catch (System.IndexOutOfRangeException ioor) { Debug.Log("No colliders " + ioor.ToString()); }
        catch (Exception e) { Debug.Log("Problem with fire collider check " + e.ToString()); }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////

        try
        {
            {
                // A unit fires only if it has not fired yet and the target is within
                // maxWeaponRange.
                if ((!this.fired) && (fRangeToTarget <= this.maxWeaponRange))
                {
                    int rollD6 = 0;
                    int iMinValue = 0;
                    int iMaxValue = 0;
                    // The cast to int truncates. Example: a distance of 3.9 counts as 3.
                    int iRoundedRange = (int)Vector3.Distance(pTarget.transform.position, this.transform.position);

                    this.transform.LookAt(pTarget.transform.position);
                    // Muzzle effects start after a random delay from the manager, while the roll
                    // is settled straight away.
                    StartCoroutine(FireEffects(oGameManager.randomFloat(), pTarget));
                    //firing now begs the question: can a firing unit still move
                    this.fired = true;

                    //base rollD6
                    rollD6 = oGameManager.rollD6();

                    if (this.localTile.GetComponent<Tile>().garrisonPoint)
                    {
                        rollD6++;
                    }

                    //higher elevation converts roll into a hit or critical
                    if (this.localTile.transform.position.y > pTarget.transform.position.y)
                    {
                        rollD6++;
                    }
                    //lower elevation converts into a miss
                    if (this.localTile.transform.position.y < pTarget.transform.position.y)
                    {
                        rollD6--;
                    }

                    rollD6 = (rollD6 + rangedAttackModifier);

                    if (this.unitType == "Infantry")
                    {
                        // Result bands used further down: a roll at or below iMinValue misses, a
                        // roll up to iMaxValue hits, and a higher roll is critical. Example:
                        // infantry at short range with a roll of 3 hits, and with a 5 it scores a
                        // critical.
                        if (iRoundedRange >= (shortWeaponRange + iLastMileD6Modifier))
                        {
                            //long range fire
                            if (bInGarrison)
                            {
                                //low to hit, highest threshhold for success
                                iMinValue = 6;
                                // A 6/6 band makes a plain 6 a miss. Only a modified roll of 7 or
                                // more lands, and it is always critical.
                                iMaxValue = 6;
                            }
                            else if (bInCover)
                            {
                                //low to hit, high threshhold for success
                                iMinValue = 4;
                                iMaxValue = 6;
                            }
                            else
                            {
                                //middle to hit, middle threshhold for success
                                iMinValue = 3;
                                iMaxValue = 6;
                            }
                        }
                        else
                        {
                            //short range fire
                            //high to hit, smallest threashhold for success
                            iMinValue = 2;
                            // At short range the target's cover and garrison flags make no
                            // difference for infantry.
                            iMaxValue = 4;
                        }
                    }
                    else if (this.unitType == "Cavalry")
                    {
                        //cav special attack
                        //long range fire
                        if (iRoundedRange >= (shortWeaponRange + iLastMileD6Modifier))
                        {
                            if (bInGarrison)
                            {
                                //almost impossible to hit
                                iMinValue = 6;
                                // For cavalry at long range, garrison and cover give the same 6/6
                                // band.
                                iMaxValue = 6;
                            }
                            else if (bInCover)
                            {
                                //impossible to hit
                                iMinValue = 6;
                                iMaxValue = 6;
                            }
                            else
                            {
                                //middle to hit, middle threshhold for success
                                iMinValue = 4; //middle to hit, middle threshhold for success
                                iMaxValue = 6;
                            }
                        }
                        else
                        {
                            //short range fire
                            //this is the goal state for the cavalry, a clear shot with a flank
                            //high to hit, smallest threshhold for success
                            iMinValue = 0;
                            // With a minimum of 0, any modified roll of 1 or more hits, and 4 or
                            // more is critical.
                            iMaxValue = 3;
                        }
                    }
                    else
                    {
                        // This branch covers every type other than infantry and cavalry. Its
                        // long-range test uses shortWeaponRange without the last-stand modifier.
                        if (iRoundedRange >= shortWeaponRange)
                        {
                            if (bInGarrison || bInCover)
                            {
                                //low to hit, high threshhold for success
                                iMinValue = 4;
                                iMaxValue = 6;
                            }
                            else
                            {
                                //middle to hit, middle threshhold for success
                                iMinValue = 3;
                                iMaxValue = 6;
                            }
                        }
                        else
                        {
                            if (bInGarrison || bInCover)
                            {
                                //middle to hit, middle threshhold for success
                                iMinValue = 3;
                                iMaxValue = 6;
                            }
                            else
                            {
                                //high to hit, low threshhold for success
                                iMinValue = 2;
                                iMaxValue = 5;
                            }
                        }

                        //limited range fire for follow up assault
                        fired = true;
                        if (!oGameManager.disablePlayerControls)
                        {
                            // Only while player controls are enabled, a shot adds one turn of
                            // wait, delaying the artillery's next move.
                            turnsToWaitUntilNextMove++; //artillery still needs to break from range to charge
                        }

                        //worst case scenario for artillery, runned up against by cavalry
                        if (pTarget.GetComponent<Unit>().unitType == "Artillery")
                        {
                            // Firing at enemy artillery raises the miss threshold by one.
                            iMinValue++;
                        }
                    }

                    // The strength-one modifier is added last and applies to every type's band.
                    iMinValue += iLastMileD6Modifier;

                    //massive pile of if statements to make everything appear as it should
                    {
                        if (rollD6 <= iMinValue)
                        {
                            //missed!
                            Debug.Log("Miss! range: " + iRoundedRange + "RollD6: " + rollD6);
                            tDamage = tMiss;
                        }
                        else if ((rollD6 > iMinValue) && (rollD6 <= iMaxValue))
                        {
                            //hit!
                            StartCoroutine(Hit(pTarget));
                            Debug.Log("Hit! range: " + iRoundedRange + "RollD6: " + rollD6);
                            tDamage = tHit;
                        }
                        else
                        {
                            //critical hit!
                            StartCoroutine(Hit(pTarget));
                            Debug.Log("Critical Hit! range:" + iRoundedRange + "RollD6: " + rollD6);
                            tDamage = tCrit;
                            // A critical starts two Hit coroutines, so it removes two figures.
                            StartCoroutine(Hit(pTarget));
                        }

                        // Intimidation uses the modified roll. A result of exactly 6 routs a
                        // target not marked inGarrison, and the move tiles that Rout builds are
                        // then cleared.
                        if ((this.bCanIntimidate == true) && (rollD6 == 6)
                            && (!pTarget.GetComponent<Unit>().inGarrison))
                        {
                            pTarget.GetComponent<Unit>().Rout(this.gameObject);
                            oGameManager.DestroyMoveTiles();
                        }
                    }
                    // The shooter shows the roll, including on a miss.
                    showHitD6 = true;
                    setD6Texture(rollD6);

                }
                else
                {
                    Debug.Log(this.gameObject.name + " has already fired this turn or the target is out of range");
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Values 1 to 5 map to their own face. Anything else, including 0, 6 or 7, shows the six face.
    /// </summary>
    public void setD6Texture(int pRollD6)
    {
        switch (pRollD6)
        {
            case 1:
                D6_roll = D6_1;
                break;
            case 2:
                D6_roll = D6_2;
                break;
            case 3:
                D6_roll = D6_3;
                break;
            case 4:
                D6_roll = D6_4;
                break;
            case 5:
                D6_roll = D6_5;
                break;
            default:
                D6_roll = D6_6;
                break;
        }
    }

    /// <summary>
    /// Removes one figure from the target after 0.1 seconds, leaves a fallen-figure prefab in its
    /// place, and scores 10 kill points for the other side.
    /// </summary>
    private IEnumerator Hit(GameObject pTarget)
    {
        yield return new WaitForSeconds(0.1f);
        try
        {
            GameObject fallenDude;

            //variables for the target's faction and type; cav first
            if (pTarget.name.Contains("Br")) //or these should just be faction variables
            {
                if (pTarget.GetComponent<Unit>().unitType == "Cavalry")
                {
                    fallenDude = Instantiate(oGameManager.uFallenBritishCav);
                }
                else
                {
                    fallenDude = Instantiate(oGameManager.uFallenBritishFoot);
                }
            }
            else if (pTarget.name.Contains("Au"))
            {
                if (pTarget.GetComponent<Unit>().unitType == "Cavalry")
                {
                    fallenDude = Instantiate(oGameManager.uFallenAustrianCav);
                }
                else
                {
                    fallenDude = Instantiate(oGameManager.uFallenAustrianFoot);
                }
            }
            else if (pTarget.name.Contains("Ru"))
            {
                if (pTarget.GetComponent<Unit>().unitType == "Cavalry")
                {
                    fallenDude = Instantiate(oGameManager.uFallenRussianCav);
                }
                else
                {
                    fallenDude = Instantiate(oGameManager.uFallenRussianFoot);
                }
            }
            else if (pTarget.name.Contains("Pr"))
            {
                if (pTarget.GetComponent<Unit>().unitType == "Cavalry")
                {
                    fallenDude = Instantiate(oGameManager.uFallenPrussianCav);
                }
                else
                {
                    fallenDude = Instantiate(oGameManager.uFallenPrussianFoot);
                }
            }
            else
            {
                if (pTarget.GetComponent<Unit>().unitType == "Cavalry")
                {
                    fallenDude = Instantiate(oGameManager.uFallenFrenchCav);
                }
                else
                {
                    fallenDude = Instantiate(oGameManager.uFallenFrenchFoot);
                }
            }

            // The hit scores for the side opposite the target, whichever unit runs this coroutine.
            if (pTarget.GetComponent<Unit>().faction != oGameManager.playerFaction)
            {
                oGameManager.playerKillTotal += 10;
            }
            else
            {
                oGameManager.playerAIKillTotal += 10;
            }

            oGameManager.calculateVPTotals();
            
            //attempting to target the first child that has been destroyed so the ID will match in the graphic
            try
            {
                // childCount includes children destroyed earlier in the same frame. Example: a
                // critical on 4 figures resolving in one frame removes child 0 with 4 - 4, then
                // child 1 with 4 - 3, so no child is taken twice.
                int childOffset = pTarget.gameObject.transform.childCount - pTarget.gameObject.GetComponent<Unit>().strength;
                fallenDude.transform.position = pTarget.transform.GetChild(childOffset).gameObject.transform.position;
                Destroy(pTarget.transform.GetChild(childOffset).gameObject);
                //strength is a class variable
                pTarget.gameObject.GetComponent<Unit>().strength--;
            }
            catch
            {
                //in this case we can't use the previous method and need to use the last value
                //methinks this caused the problem with the destroy game object
                fallenDude.transform.position = pTarget.transform.position;
                pTarget.gameObject.GetComponent<Unit>().strength = 0;
                Debug.Log("Source: " + this.gameObject.name + pTarget.gameObject.name + ": this unit has already been destroyed");
            }
        }
        catch
        {
            // Reached when the target was destroyed while this coroutine was waiting.
            Debug.Log("This unit has already been destroyed because the End Turn button was clicked too many times in a short period of time");
        }

    }

    private IEnumerator FireEffects(float i, GameObject pTarget)
    {
        // Waits the random delay from Fire before showing smoke and flash one unit ahead of the
        // piece and one unit up.
        yield return new WaitForSeconds(i);

        GameObject oSmoke = Instantiate(smoke, transform.position + transform.forward + new Vector3(0, 1, 0), transform.rotation);

        GameObject oFire = Instantiate(fire, transform.position + transform.forward + new Vector3(0, 1, 0), transform.rotation);

        // Infantry add two more puffs and flashes, half a world unit either side on the x axis.
        if (unitType == "Infantry")
        {
            oSmoke = Instantiate(smoke, transform.position + transform.forward + new Vector3(0.5f, 1, 0), transform.rotation);
            oSmoke = Instantiate(smoke, transform.position + transform.forward + new Vector3(-0.5f, 1, 0), transform.rotation);

            oFire = Instantiate(fire, transform.position + transform.forward + new Vector3(0.5f, 1, 0), transform.rotation);
            oFire = Instantiate(fire, transform.position + transform.forward + new Vector3(-0.5f, 1, 0), transform.rotation);
        }

        // Effects reuse the unit's single AudioSource, so a new clip replaces any sound already
        // playing.
        AudioSource audio = this.gameObject.GetComponent<AudioSource>();
        audio.clip = soundFire;
        audio.Play();
    }

    private IEnumerator MeleeEffects()
    {
        // Yields once before playing the melee sound.
        yield return new WaitForSeconds(0f);
        AudioSource audio = this.gameObject.GetComponent<AudioSource>();
        audio.clip = soundMelee;
        audio.Play();
    }

    private void MoveEffects()
    {
        AudioSource audio = this.gameObject.GetComponent<AudioSource>();
        audio.clip = marching;
        audio.Play();
    }

    /// <summary>
    /// Asks each of the six hex neighbours to offer itself as a destination, labelled A to F. A
    /// neighbour is found by the object name "oHexTile" followed by its column and row.
    /// </summary>
    public void GenerateMoveTiles(bool calledByAI = false)
    {
        String oHexTileX;
        int iHexTileX;
        String oHexTileZ;
        int iHexTileZ;

        try
        {
            //get how long the string is
            int oGameObjectLength = this.localTile.gameObject.name.Length; //find the length of the hex tile object name
            // The last two characters of the tile name are read as single-digit column and row.
            // Example: "oHexTile35" gives column 3 and row 5.
            oHexTileX = this.localTile.gameObject.name.Substring(oGameObjectLength - 2, 1); //get the remaining two chars in the string
            iHexTileX = Int32.Parse(oHexTileX);
            oHexTileZ = this.localTile.gameObject.name.Substring(oGameObjectLength - 1, 1);
            iHexTileZ = Int32.Parse(oHexTileZ);

            //the rules for calculation change depending on which column you're calculating
            if (iHexTileZ % 2 == 0)
            {
                //compute for even rows
                try
                {
                    // A missing neighbour, such as one at column -1, makes Find return null. The
                    // NullReferenceException is caught and the other directions still run.
                    Tile oEastTile = GameObject.Find("oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ).ToString()).GetComponent<Tile>();
                    // Passes this unit's type, faction, name and tile height so the neighbour can
                    // decide what tile to offer.
                    oEastTile.CreateEligibleTile("A", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ).ToString());
                }

                try
                {
                    Tile oSouthWestTile = GameObject.Find("oHexTile" + (iHexTileX).ToString() + (iHexTileZ - 1).ToString()).GetComponent<Tile>();
                    oSouthWestTile.CreateEligibleTile("B", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX).ToString() + (iHexTileZ - 1).ToString());
                }

                try
                {
                    Tile oSouthEastTile = GameObject.Find("oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ - 1).ToString()).GetComponent<Tile>();
                    oSouthEastTile.CreateEligibleTile("C", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ - 1).ToString());
                }

                try
                {
                    Tile oWestTile = GameObject.Find("oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ).ToString()).GetComponent<Tile>();
                    oWestTile.CreateEligibleTile("D", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ).ToString());
                }

                try
                {
                    Tile oNorthEastTile = GameObject.Find("oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ + 1).ToString()).GetComponent<Tile>();
                    oNorthEastTile.CreateEligibleTile("E", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ + 1).ToString());
                }

                try
                {
                    Tile oNorthWestTile = GameObject.Find("oHexTile" + (iHexTileX).ToString() + (iHexTileZ + 1).ToString()).GetComponent<Tile>();
                    oNorthWestTile.CreateEligibleTile("F", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX).ToString() + (iHexTileZ + 1).ToString());
                }
            }

            // Odd rows use these offsets: (x-1,z), (x-1,z-1), (x,z-1), (x+1,z), (x,z+1) and
            // (x-1,z+1). Example: tile 35 checks 25, 24, 34, 45, 36 and 26.
            if (iHexTileZ % 2 != 0)
            {
                try
                {
                    Tile oEastTile = GameObject.Find("oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ).ToString()).GetComponent<Tile>();
                    oEastTile.CreateEligibleTile("A", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ).ToString());
                }
                try
                {
                    Tile oSouthWestTile = GameObject.Find("oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ - 1).ToString()).GetComponent<Tile>();
                    oSouthWestTile.CreateEligibleTile("B", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ - 1).ToString());
                }
                try
                {
                    Tile oSouthEastTile = GameObject.Find("oHexTile" + (iHexTileX).ToString() + (iHexTileZ - 1).ToString()).GetComponent<Tile>();
                    oSouthEastTile.CreateEligibleTile("C", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX).ToString() + (iHexTileZ - 1).ToString());
                }
                try
                {
                    Tile oWestTile = GameObject.Find("oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ).ToString()).GetComponent<Tile>();
                    oWestTile.CreateEligibleTile("D", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ).ToString());
                }
                try
                {
                    Tile oNorthEastTile = GameObject.Find("oHexTile" + (iHexTileX).ToString() + (iHexTileZ + 1).ToString()).GetComponent<Tile>();
                    oNorthEastTile.CreateEligibleTile("E", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX).ToString() + (iHexTileZ + 1).ToString());
                }
                try
                {
                    Tile oNorthWestTile = GameObject.Find("oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ + 1).ToString()).GetComponent<Tile>();
                    oNorthWestTile.CreateEligibleTile("F", this.unitType, this.faction, this.name, this.localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ + 1).ToString());
                }
            }

        }
        catch (Exception e)
        {
            // A tile name that is too short or not numeric ends up here, and the error text is
            // also handed to the manager.
            Debug.Log(e.ToString());
            oGameManager.debugText = e.ToString();
        }

    }

    /// <summary>
    /// Large-map version of GenerateMoveTiles. Column and row are two-digit fields, and the
    /// neighbour offsets and labels are the same.
    /// </summary>
    public void GenerateMoveTilesLargeMap(bool calledByAI = false)
    {
        String oHexTileX;
        int iHexTileX;
        String oHexTileZ;
        int iHexTileZ;

        try
        {
            //get how long the string is
            int oGameObjectLength = localTile.gameObject.name.Length; //find the length of the hex tile object name
            // Reads the last four characters as two pairs. Example: "oHexTile1214" gives column 12
            // and row 14.
            oHexTileX = localTile.gameObject.name.Substring(oGameObjectLength - 4, 2); //get the remaining two chars in the string
            iHexTileX = Int32.Parse(oHexTileX);
            oHexTileZ = localTile.gameObject.name.Substring(oGameObjectLength - 2, 2);
            iHexTileZ = Int32.Parse(oHexTileZ);

            //the rules for calculation change depending on which column you're calculating
            if (iHexTileZ % 2 == 0)
            {
                //compute for even rows
                try
                {
                    Tile oEastTile = GameObject.Find("oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ).ToString()).GetComponent<Tile>();
                    oEastTile.CreateEligibleTile("A", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ).ToString());
                }

                try
                {
                    Tile oSouthWestTile = GameObject.Find("oHexTile" + (iHexTileX).ToString() + (iHexTileZ - 1).ToString()).GetComponent<Tile>();
                    oSouthWestTile.CreateEligibleTile("B", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX).ToString() + (iHexTileZ - 1).ToString());
                }

                try
                {
                    Tile oSouthEastTile = GameObject.Find("oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ - 1).ToString()).GetComponent<Tile>();
                    oSouthEastTile.CreateEligibleTile("C", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ - 1).ToString());
                }

                try
                {
                    Tile oWestTile = GameObject.Find("oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ).ToString()).GetComponent<Tile>();
                    oWestTile.CreateEligibleTile("D", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ).ToString());
                }

                try
                {
                    Tile oNorthEastTile = GameObject.Find("oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ + 1).ToString()).GetComponent<Tile>();
                    oNorthEastTile.CreateEligibleTile("E", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ + 1).ToString());
                }

                try
                {
                    Tile oNorthWestTile = GameObject.Find("oHexTile" + (iHexTileX).ToString() + (iHexTileZ + 1).ToString()).GetComponent<Tile>();
                    oNorthWestTile.CreateEligibleTile("F", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX).ToString() + (iHexTileZ + 1).ToString());
                }
            }

            // Odd rows use the same offsets as in GenerateMoveTiles.
            if (iHexTileZ % 2 != 0)
            {
                try
                {
                    Tile oEastTile = GameObject.Find("oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ).ToString()).GetComponent<Tile>();
                    oEastTile.CreateEligibleTile("A", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ).ToString());
                }
                try
                {
                    Tile oSouthWestTile = GameObject.Find("oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ - 1).ToString()).GetComponent<Tile>();
                    oSouthWestTile.CreateEligibleTile("B", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ - 1).ToString());
                }
                try
                {
                    Tile oSouthEastTile = GameObject.Find("oHexTile" + (iHexTileX).ToString() + (iHexTileZ - 1).ToString()).GetComponent<Tile>();
                    oSouthEastTile.CreateEligibleTile("C", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX).ToString() + (iHexTileZ - 1).ToString());
                }
                try
                {
                    Tile oWestTile = GameObject.Find("oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ).ToString()).GetComponent<Tile>();
                    oWestTile.CreateEligibleTile("D", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX + 1).ToString() + (iHexTileZ).ToString());
                }
                try
                {
                    Tile oNorthEastTile = GameObject.Find("oHexTile" + (iHexTileX).ToString() + (iHexTileZ + 1).ToString()).GetComponent<Tile>();
                    oNorthEastTile.CreateEligibleTile("E", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX).ToString() + (iHexTileZ + 1).ToString());
                }
                try
                {
                    Tile oNorthWestTile = GameObject.Find("oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ + 1).ToString()).GetComponent<Tile>();
                    oNorthWestTile.CreateEligibleTile("F", unitType, faction, name, localTile.transform.position.y, calledByAI);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString() + " ...No Need to generate oHexTile" + (iHexTileX - 1).ToString() + (iHexTileZ + 1).ToString());
                }
            }

        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            // Parse errors are also handed to the manager's debug text.
            oGameManager.debugText = e.ToString();
        }
        
    }

    //player prompt to shoot at nearest enemy
    public void FireOnNearest(bool calledByAI = false)
    {
        // Does nothing if the unit has already fired.
        if (this.fired == false)
        {
            try
            {
                List<Unit> units;

                //the parameter calledByAI kinda does the opposite..
                if (calledByAI == true)
                {
                    // AI callers shoot at the player's units. A player-side call shoots at the
                    // AI's units.
                    units = oGameManager.getPlayerUnits();
                }
                else
                {
                    units = oGameManager.getAIPlayerUnits();
                }

                Unit closestEnemy = new Unit(); //default attempt to bring forward from chopping it out
                // The 999 starting range means only units closer than that can be chosen. The
                // nearest one wins, and the first found wins a tie.
                float range = 999;
                float closestRange = 999;
                foreach (Unit oUnit in units)
                {
                    range = Vector3.Distance(oUnit.transform.position, this.transform.position);
                    if (range < closestRange)
                    {
                        closestRange = range;
                        closestEnemy = oUnit;
                    }
                }
                Debug.Log("Range: " + closestRange);

                // The camera jumps to the shooter, with the same offset Move uses for AI moves.
                Camera.main.transform.position = new Vector3(transform.position.x - 0.25f, transform.position.y + 8, transform.position.z - 6);

                Fire(closestEnemy.gameObject, calledByAI);

                //hack that i only want to apply to the user's actor, not anything the AI has control of
                if ((this.unitType == "Artillery") && (this.faction == oGameManager.playerFaction) && (this.fired == false))
                {
                    this.turnsToWaitUntilNextMove--;
                }
            }
            catch (Exception e) { Debug.Log("No Targets? " + e.ToString()); }
        }
    }

    /// <summary>
    /// Counts opposing units within maxWeaponRange, ignoring line of sight. If an exception is
    /// thrown, the count so far is returned.
    /// </summary>
    public int ShowHideTargets(bool bShowTargets, bool calledByAI = false)
    {
        int iTargets = 0;
        try
        {
            List<Unit> units;

            // As in FireOnNearest, an AI call counts the player's units and a player call counts
            // the AI's units.
            if (calledByAI == true)
            {
                units = oGameManager.getPlayerUnits();
            }
            else
            {
                units = oGameManager.getAIPlayerUnits();
            }

            float range = 999;
            foreach (Unit oUnit in units)
            {
                range = Vector3.Distance(oUnit.transform.position, this.transform.position);
                if (range <= maxWeaponRange)
                {
                    iTargets++;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            oGameManager.debugText = e.ToString();
        }
        return iTargets;
    }

    /// <summary>
    /// Builds AI move tiles, lets the type-specific method choose AIMovementObjective, and then
    /// always removes the tiles.
    /// </summary>
    public void AIFactor2()
    {
        try
        {

            //ok in some cases it may not be a great idea to generate move tiles e.g. if it has been charaged by infantry in a garrison
            {
                // The move tiles exist only during the objective choice below. The finally block
                // removes them even when the catch returns early.
                if (oGameManager.bLargeMap)
                    GenerateMoveTilesLargeMap(true);
                else
                    GenerateMoveTiles(true);
            }

            //I'll have likely four levels of path assessments: Move only, Charge, Shoot, Shoot&Move
            //first let's make some distinct unit types: artillery, which have a larger max weapon range
            switch (unitType)
            {
                case "Artillery":
                    Debug.Log("Artillery AI Factor");
                    AIMovementObjective = this.artilleryAIMO();
                    break;
                case "Cavalry":
                    Debug.Log("Cavalry AI Factor");
                    AIMovementObjective = this.cavalryAIMO();
                    break;
                // Any type other than Artillery or Cavalry uses the infantry logic.
                default:
                    Debug.Log("Infantry AI Factor");
                    AIMovementObjective = this.infantryAIMO();
                    break;
            }

            Debug.Log("AIFactor2" + name);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            return;
        }
        finally 
        {
            oGameManager.DestroyMoveTiles();
        }
    }

    /// <summary>
    /// Artillery holds its position when any player unit is within maxWeaponRange. Otherwise it
    /// heads for the first object tagged VictoryPoint.
    /// </summary>
    public GameObject artilleryAIMO()
    {
        List<Unit> playerUnits = oGameManager.getPlayerUnits();
        GameObject movementObjective = null;
        bool bCanShootNearestEnemy = false;

        try
        {
            foreach (Unit oUnit in playerUnits)
            {
                float range = Vector3.Distance(oUnit.transform.position, this.transform.position);
                if (range <= maxWeaponRange)
                {
                    bCanShootNearestEnemy = true;
                }
            }

            if (bCanShootNearestEnemy == false)
            {
                GameObject[] victoryPointCollection = GameObject.FindGameObjectsWithTag("VictoryPoint");
                // With no tagged victory point, indexing throws, the exception is logged, and the
                // method returns null.
                movementObjective = victoryPointCollection[0]; //last flag so that this actor also stops blocking line of fire
            }
        }
        catch (System.NullReferenceException e)
        {
            Debug.Log("The game is most likely over (closestEnemy.gameObject = null)" + e.ToString());
        }
        catch (Exception e) { Debug.Log(e.ToString()); }

        return movementObjective;
    }

    /// <summary>
    /// Heads for the nearest player unit standing on neither cover nor a garrison tile.
    /// </summary>
    public GameObject cavalryAIMO()
    {
        List<Unit> playerUnits = oGameManager.getPlayerUnits();
        Unit closestEnemy = new Unit();
        GameObject movementObjective = null;
        float playerRange = 999;
        float closestRange = 999;
        bool bPrioritizeTarget = false; ;

        try
        {
            //find the closest target that will not result in a charge
            foreach (Unit oUnit in playerUnits)
            {
                // Units on cover or in a garrison are skipped entirely.
                if ((!oUnit.localTile.GetComponent<Tile>().cover) && (!(oUnit.localTile.GetComponent<Tile>().garrisonPoint)))
                {
                    playerRange = Vector3.Distance(oUnit.transform.position, this.transform.position);
                    if (playerRange < closestRange)
                    {
                        closestRange = playerRange;
                        closestEnemy = oUnit;
                    }
                }
            }

            //can the cav shoot?
            if ((closestEnemy.unitType == "Infantry") && (closestEnemy.strength < 4))
            {
                bPrioritizeTarget = true;
                movementObjective = closestEnemy.gameObject;
            }
            //can it shoot an artillery piece?
            if ((closestEnemy.unitType == "Artillery") && (closestRange < 8))
            {
                bPrioritizeTarget = true;
                movementObjective = closestEnemy.gameObject;
            }
            //can it charge something close?
            if (closestRange < 4)
            {
                bPrioritizeTarget = true;
                movementObjective = closestEnemy.gameObject;
            }
            //nothing to do? charge the closest target anyway
            if (!bPrioritizeTarget)
                movementObjective = closestEnemy.gameObject;
        }
        catch (System.NullReferenceException e)
        {
            Debug.Log("The game is most likely over (closestEnemy.gameObject = null)" + e.ToString());
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }

        return movementObjective;
    }

    /// <summary>
    /// Chooses a movement objective for AI infantry, may start a charge straight away, and returns
    /// null whenever the unit should stay put. Later rules override earlier ones.
    /// </summary>
    public GameObject infantryAIMO()
    {
        GameObject movementObjective = null;
        try
        {
            List<Unit> playerUnits = oGameManager.getPlayerUnits();
            Unit closestEnemy = new Unit();
            float playerRange = 999;
            float closestRange = 999;

            foreach (Unit oUnit in playerUnits)
            {
                playerRange = Vector3.Distance(oUnit.transform.position, this.transform.position);
                if (playerRange < closestRange)
                {
                    closestRange = playerRange;
                    closestEnemy = oUnit;
                }
            }

            // The nearest player unit is the starting objective. It is the first one found when
            // two are equally close.
            movementObjective = closestEnemy.gameObject;

            //can the unit hit something at a distance? hold position if the AI is ahead
            if ((closestRange < maxWeaponRange) && (oGameManager.playerVPTotal >= oGameManager.playerAIVPTotal))
            {
                movementObjective = closestEnemy.gameObject;
            }
            else if ((closestRange < maxWeaponRange) && (oGameManager.playerVPTotal < oGameManager.playerAIVPTotal))
            {
                movementObjective = null;
            }

            //head for a nearby victory point or enemy held garrison
            GameObject[] victoryPointCollection = GameObject.FindGameObjectsWithTag("VictoryPoint");
            GameObject[] garrisonCollection = GameObject.FindGameObjectsWithTag("garrison");
            try
            {
                // Only the first object tagged VictoryPoint and the first tagged garrison are
                // considered, each within 5 world units.
                float victoryPointRange = Vector3.Distance(this.transform.position, victoryPointCollection[0].transform.position);
                // A nearby victory point not already held by the AI replaces the objective.
                if ((victoryPointRange < 5) && (!victoryPointCollection[0].GetComponent<Tile>().victoryPointPlayerAI))
                {
                    movementObjective = victoryPointCollection[0].gameObject;
                }

                float garrisonRange = Vector3.Distance(this.transform.position, garrisonCollection[0].transform.position);
                // A garrison within 5 held by another faction replaces it again, but only when the
                // victory point is also within 5. An empty garrison throws here, and the victory
                // point choice is kept.
                if ((victoryPointRange < 5) && (garrisonRange < 5) && (garrisonCollection.Length > 0)
                    && (garrisonCollection[0].GetComponent<Tile>().occupant.faction != faction))
                {
                    movementObjective = garrisonCollection[0].gameObject;
                }
            }
            catch (Exception e)
            {
                Debug.Log("Possibly No Garrison or VP on this map " + e.ToString());
            }

            // Takes the first charge tile whose occupant is no stronger than this unit and not
            // already fighting, if this unit may move. Both units are marked inMelee so no second
            // attacker picks the same occupant.
            foreach (ChargeTile oChargeTile in FindObjectsOfType<ChargeTile>())
            {
                if ((turnsToWaitUntilNextMove - extraMoves <= 0) &&
                    (oChargeTile.GetComponent<ChargeTile>().location.GetComponent<Tile>().occupant.strength <= strength)
                    && (!oChargeTile.GetComponent<ChargeTile>().location.GetComponent<Tile>().occupant.inMelee))
                {
                    oChargeTile.GetComponent<ChargeTile>().location.GetComponent<Tile>().occupant.inMelee = true;
                    this.inMelee = true;
                    StartCoroutine(Charge(oChargeTile.GetComponent<ChargeTile>().location.GetComponent<Tile>().occupant));
                    // Returns null because the charge coroutine moves the unit itself.
                    return null;
                }

            }

            // Unless the stance is offensive, the unit holds in a garrison, and also holds in
            // cover while the AI is ahead or level.
            if (bAIOffensiveStance == false)
            {
                if ((this.localTile.GetComponent<Tile>().garrisonPoint == true) || ((this.localTile.GetComponent<Tile>().cover == true) && (oGameManager.playerAIVPTotal >= oGameManager.playerVPTotal)))
                {
                    return null;
                }
            }
            // The unit always holds while standing on a victory point tile.
            if (this.localTile.GetComponent<Tile>().victoryPoint == true)
            {
                return null;
            }

            // A defensive stance holds whenever the AI is ahead or level on victory points.
            if ((bAIDefensiveStance == true) && (oGameManager.playerAIVPTotal >= oGameManager.playerVPTotal))
            {
                return null;
            }
        }
        catch (System.NullReferenceException e)
        {
            // On any exception, the objective chosen so far is returned.
            Debug.Log("The game is most likely over (closestEnemy.gameObject = null)" + e.ToString());
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
        return movementObjective;
    }

    /// <summary>
    /// Hides the first four figures on a garrison tile by scaling them to zero, and restores them
    /// elsewhere.
    /// </summary>
    public void InfantryUnitVisibleCheck()
    {
        if (localTile.GetComponent<Tile>().garrisonPoint == true)
        {
            try
            {
                // A unit with fewer than four children throws after handling the ones it has. The
                // catch logs it, so reduced units are still handled.
                for (int i = 0; i < 4; i++)
                {
                    this.transform.GetChild(i).localScale = new Vector3(0, 0, 0);
                }
            }
            catch (Exception e)
            {
                Debug.Log("Hide Unit problem " + e.ToString());
            }
        }

        // Restoring is skipped when the captured scale is zero, which would leave the figures
        // invisible anyway.
        if ((localTile.GetComponent<Tile>().garrisonPoint == false) && (originalLocalScale.x > 0))
        {
            try
            {
                for (int i = 0; i < 4; i++)
                {
                    this.transform.GetChild(i).localScale = originalLocalScale;
                }
            }
            catch (Exception e)
            {
                Debug.Log("Show Unit problem " + e.ToString());
            }
        }
    }
    /// <summary>
    /// Marks every AI unit within maxWeaponRange as a target. Line of sight is checked only later,
    /// when Fire runs.
    /// </summary>
    public void GenerateArtilleryTargetTiles()
    {
        List<Unit> units = oGameManager.getAIPlayerUnits();
        foreach (Unit oUnit in units)
        {
            if (Vector3.Distance(transform.position, oUnit.transform.position) <= maxWeaponRange)
            {
                oUnit.bShowTargetIndicator = true;
            }
        }
    }

    //instigator is the cavalry
    public void Rout(GameObject instigator)
    {
        // The instigator is the unit whose shot triggered the rout. This unit flees to the
        // reachable tile farthest from the instigator's tile and then waits two extra turns.
        GameObject[] oEligibleTiles;
        if (this.faction == oGameManager.playerFaction)
        {
            if (oGameManager.bLargeMap)
                this.GenerateMoveTilesLargeMap();
            else
                this.GenerateMoveTiles();
            // Move tiles are built for this unit's own side and then gathered by that side's tag.
            oEligibleTiles = GameObject.FindGameObjectsWithTag("MoveTileSet");
        }
        else
        {
            if (oGameManager.bLargeMap)
                this.GenerateMoveTilesLargeMap(true);
            else
                this.GenerateMoveTiles(true);
            oEligibleTiles = GameObject.FindGameObjectsWithTag("AIMoveTileSet");
        }
        // If no eligible tile is found, destinationTile stays null and the unit stays where it is.
        GameObject destinationTile = null;
        float range = 0;
        float bestRange = 0;

        // Only objects with an EligibleTile component count. The farthest one from the
        // instigator's tile is kept, and the first found wins a tie.
        foreach (GameObject objTile in oEligibleTiles)
        {
            try
            {
                if (objTile.GetComponent<EligibleTile>())
                {
                    range = Vector3.Distance(objTile.transform.position, instigator.GetComponent<Unit>().localTile.transform.position);
                    if (range > bestRange)
                    {
                        bestRange = range;
                        destinationTile = objTile;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        }

        // The unit moves only if the chosen tile is at least as far from the instigator as its
        // current tile.
        if ((destinationTile != null) && Vector3.Distance(instigator.GetComponent<Unit>().localTile.transform.position, destinationTile.GetComponent<EligibleTile>().transform.position) >= Vector3.Distance(instigator.GetComponent<Unit>().localTile.transform.position, localTile.transform.position))
        {
            // Move is always called as if by the AI, so the camera jumps to the routed unit even
            // when it belongs to the player.
            Move(destinationTile.GetComponent<EligibleTile>().location.gameObject, true, 0);
        }

        // These two increments apply whether or not the unit moved. Example: starting at 0, a move
        // to a plain tile gives 1, and these make it 3.
        this.turnsToWaitUntilNextMove++;
        this.turnsToWaitUntilNextMove++;

    }
}
