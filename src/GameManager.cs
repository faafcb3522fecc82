//Class Event Calculations and reinforcements
using UnityEngine; //Unity functions, such as vector calculation
using System.Threading; //threading. used for randomization
using System.Collections; // Collection functions
using System.Collections.Generic;//Generic Look up dictionaries list
using System; //loading and saving
using System.IO; //loading and saving. data file i/o

//GameManager. Not a gameobject. Stores key variables for run-time and methods for running the game and battle engines
public class GameManager : MonoBehaviour {
	//Gameobjects. Similar to HTML tags. Loads data into game manager so that it can distribut it to anything else
	public StartGameParameters oStartGameParameters; //starts the game engine. All menu actions redirect here to start the selected game, passing along the parameters
	public GameObject hexFieldTile; //open field
	public GameObject hexFieldLightSnowTile; //light snow
	public GameObject hexRiverTile; // River straight
	public GameObject hexRiverBendTile; // River bend
	public GameObject hexBridgeTile; //Bridge
	public GameObject hexChurchTile; //church tile
	public GameObject hexChurchiiTile; //church tile with cross
	//line infantry gamepieces (rectangles, by my choice)
	public GameObject uFrenchLine;
	public GameObject uFrenchLineEarly;
	public GameObject uBritishLine;
	public GameObject uAustrianLine;
	public GameObject uRussianLine;
	public GameObject uPrussianLine;
	//Artillery Battery Game pieces, var depending on faction
	public GameObject uFrenchArtillery;
	public GameObject uBritishArtillery;
	public GameObject uAustrianArtillery;
	public GameObject uRussianArtillery;
	public GameObject uPrussianArtillery;
	//Cavalry squadrons. These icons are all the same.
	public GameObject uFrenchCavalry;
	public GameObject uBritishCavalry;
	public GameObject uAustrianCavalry;
	public GameObject uRussianCavalry;
	public GameObject uPrussianCavalry;
	//Select Guard units, factions that can have them have 1, - France, Prussia (of Germany/Lutzow's freecorps)
	public GameObject uFrenchGuard;
	public GameObject uRussianGrenadiers;
	public GameObject uPrussianHussars; //prussian light cavalry for taking on select special assignments
	//British rifleman. Small, elite units, very powerful 1 (for now) per game
	public GameObject uBritishRifles;
	public GameObject uAustrianGrenadiers; //austrian, spanish/portugese, prussian british
	//landwehr, russian/prussian Landstrum, etc
	public GameObject uRussianMilitia; // All factions
	public GameObject uPrussianMilitia;
	//Losses are accounted for and placed to the side of the battle, for counting for VP (extinguyihed units)
	public GameObject uFallenFrenchFoot; //Line Infantry, Artillery Battery, Guard, Light Infantry
	public GameObject uFallenBritishFoot;
	public GameObject uFallenAustrianFoot;
	public GameObject uFallenPrussianFoot;
	public GameObject uFallenRussianFoot;
	public GameObject uFallenFrenchCav; //Cavalry, Guard Cavalry,
	public GameObject uFallenBritishCav;
	public GameObject uFallenAustrianCav;
	public GameObject uFallenPrussianCav;
	public GameObject uFallenRussianCav;
	//Selected Unit that the player is controlling at the moment, AI does not use this
	public GameObject selectedUnit;
	//House, added as a Tile child.
	public GameObject windmill;
	public GameObject redoubt;
	public GameObject tree1;
	public GameObject barn;
	public GameObject treeTile;
	public GameObject hougoumont1;
	public GameObject hougoumont2;
	public GameObject housei;
	public GameObject houseii;
	public GameObject houseiii;
	public List<Unit> lAllAIUnitsMaster; //tracks all AI units as a single Unit list not divided by cavalry, artillery, and Battery units)
	public AudioClip inGameMusic;
	public AudioClip[] arrayInGameMusic;
	private AudioSource oAudio;
	//faction music
	public AudioClip franceVictoryTrack;
	public AudioClip britainVictoryTrack;
	public AudioClip austriaVictoryTrack;
	public AudioClip prussiaVictoryTrack;
	public AudioClip russiaVictoryTrack;
	//Images loaded at runtime used to compose views of text or images by tailoring color, poistion, scaling
	public Texture btnEndTurn;
	public Texture btnEndTurnReady;
	public Texture btnEndTurnReadyBlink;
	public Texture btnSave;
	public Texture music;
	public Texture noMusic;
	public Texture msgTargetBlocked;
	public Texture imageGameOver;
	public Texture btnReturnToMain;
	public Texture imageStartInstructions;
	public Texture imageMovePhase;
	public Texture imageFirePhase;
	public Texture digit0;
	public Texture digit1;
	public Texture digit2;
	public Texture digit3;
	public Texture digit4;
	public Texture digit5;
	public Texture digit6;
	public Texture digit7;
	public Texture digit8;
	public Texture digit9;
	public Texture playerScoreD0;
	public Texture playerScoreD1;
	public Texture playerScoreD2;
	public Texture playerScoreD3;
	public Texture playerAIScoreD0;
	public Texture playerAIScoreD1;
	public Texture playerAIScoreD2;
	public Texture playerAIScoreD3;
	public Texture turnCount;
	public Texture turnD0;
	public Texture turnD1;
	public Texture playerFlag;
	public Texture playerAIFlag;
	public Texture tCoalitionMovePhase;
	public Texture tCoalitionMeleePhase;
	public Texture tCoalitionFirePhase;
	public Texture tFranceMovePhase;
	public Texture tFranceMeleePhase;
	public Texture tFranceFirePhase;
	public Texture[] playerVPTotalTextureArray;
	public Texture[] playerAIVPTotalTextureArray;
	public Texture timeBar;
	public Texture timeBarBack;
	public Texture flagFrance;
	public Texture flagBritain;
	public Texture flagAustria;
	public Texture flagRussia;
	public Texture flagPrussia;
	public Texture victoryAustria;
	public Texture defeatAustria;
	public Texture victoryBritian;
	public Texture defeatBritian;
	public Texture victoryFrance;
	public Texture defeatFrance;
	public Texture victoryPrussia;
	public Texture defeatPrussia;
	public Texture victoryRussia;
	public Texture defeatRussia;
	public Texture SavedGraphic;
	public Texture tRight;
	//General class Variables
	public bool playMusic;
	public bool bShotBlocked;
	public bool bplayerVictory;
	public bool bplayerAIVictory;
	public bool bGameStart;
	public bool bGameOver;
	public bool bLargeMap;
	
	public bool disablePlayerControls;
	public bool bStartFirePhase;
	public bool bPlayerMovePhase; // supports a graphic popup of "Player Move Phase
	public bool bPlayerMeleePhase; // supports a graphic popup of "Player Melee Phase"
	public bool bPlayerFirePhase; // supports a graphic popup of "Player Fire Phase"
	public bool bPlayerAIMovePhase;// supports a graphic popup of "AI Move Phase
	public bool bPlayerAIMeleePhase; // supports a graphic popup of "AI Melee Phase"
	public bool bPlayerAIFirePhase; // supports a graphic popup of "AI Fire Phase"
	public bool bEndTurnFlash;
	public bool bSavedGraphic;
	public string playerFaction; //France, Britain, Austria, Prussia, Russia
	public string playerAIFaction; //France, Britain, Austria, Prussia, Russia
	public string debugText;
	public string battle;
	public int turn; //iTurn
	public int playerAIMoves;
	public int playerVPTotal;
	public int playerAIVPTotal;
	public int playerKillTotal;
	public int playerAIKillTotal;
	public int shotBlockedFrameCount;
	public int phaseFrameCount;
	public int iBtnEndTurnFrameCount;
	public int iAIMoveFrameCount; //paces AI moves over several frames
	public int iAIHeadCountTurnStart;
	public int iAIHeadCount;
	public int iMusicTrackIndex;//Next battle theme
	public float fCamReturnOrthSize;
	public Vector3 camReturnPosition;
    void Start() {
		// Keeps the screen awake for the whole session, so a long AI turn doesn't let the device
		// dim or lock mid-battle.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; //don't sleep during a running game. Hangs up OS level plugins otherwise
		// While bGameStart is true, OnGUI draws only the time bar background and skips the score,
		// music and end-turn controls until the board is built.
		bGameStart = true;
		
		// Everything below reads from StartGameParameters, so a scene object named exactly
		// "StartGameParameters" with that component must exist before this scene starts.
		oStartGameParameters = GameObject.Find ("StartGameParameters").GetComponent<StartGameParameters> ();
		playerFaction = oStartGameParameters.playerfaction;
		playerAIFaction = oStartGameParameters.AIfaction;
		bLargeMap = oStartGameParameters.bLargeMap;
		battle = oStartGameParameters.battleToLoad;
		// Each named battle picks the flag pair, victory images and victory tracks from the
		// player's faction, then builds its field. Any faction that isn't "France" takes the else
		// branch, so that branch decides the coalition side.
		if (oStartGameParameters.battleToLoad == "Arcola") {
			//choose flags
			if (playerFaction == "France"){
				playerFlag = flagFrance;
				playerAIFlag = flagAustria;
				oStartGameParameters.playerFactionVictoryImage = victoryFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatFrance;
				oStartGameParameters.playerFactionVictoryTrack = franceVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = austriaVictoryTrack;
			} else{
				playerFlag = flagAustria;
				playerAIFlag = flagFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatAustria;
				oStartGameParameters.playerFactionVictoryImage = victoryAustria;
				oStartGameParameters.playerFactionVictoryTrack = austriaVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = franceVictoryTrack;
			}
			//Generate Arcola here
			ArcolaGenerator ArcolaLoader = new ArcolaGenerator();
			ArcolaLoader.GenerateField(hexFieldTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
						uAustrianLine, //extra line
						uFrenchLineEarly, //united french line, early version of Line_4619 (not 2-3-, not 3-3-)
						uAustrianArtillery, //extra battery
						uFrenchArtillery, // Elite Guard Artillery Battery
						uAustrianCavalry, // Extra cavalry (player only, I don't use it at all, gets eaten by line soon
						uFrenchCavalry, // Elite Guard Cavalry Squadron 
						uAustrianGrenadiers, // extra grenadier unit (player only, I don't use it)
						uFrenchGuard, // Elite Guard Infantry - behind river, cannot move (by design, gets eaten by line regiment soon)
						housei, 
						tree1, barn, treeTile, houseii, houseiii,oStartGameParameters.bLoadedFromPrevious); //decorations
		}
		if (oStartGameParameters.battleToLoad == "Marengo") {
			//choose flags
			if (playerFaction == "France"){
				playerFlag = flagFrance;
				playerAIFlag = flagAustria;
				oStartGameParameters.playerFactionVictoryImage = victoryFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatFrance;
				oStartGameParameters.playerFactionVictoryTrack = franceVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = austriaVictoryTrack;
			} else{
				playerFlag = flagAustria;
				playerAIFlag = flagFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatAustria;
				oStartGameParameters.playerFactionVictoryImage = victoryAustria;
				oStartGameParameters.playerFactionVictoryTrack = austriaVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = franceVictoryTrack;
			}
			//Generate Marengo here
			MarengoGenerator MarengoLoader = new MarengoGenerator();
			MarengoLoader.GenerateField(hexFieldTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
			                           uAustrianLine, //extra line
			                           uFrenchLineEarly, //united french line, early version of Line_4619 (not 2-3-, not 3-3-)
			                           uAustrianArtillery, //extra battery
			                           uFrenchArtillery, // Elite Guard Artillery Battery
			                           uAustrianCavalry, // Extra cavalry (player only, I don't use it at all, gets eaten by line soon
			                           uFrenchCavalry, // Elite Guard Cavalry Squadron 
			                           uAustrianGrenadiers, // extra grenadier unit (player only, I don't use it)
			                           uFrenchGuard, // Elite Guard Infantry - behind river, cannot move (by design, gets eaten by line regiment soon)
			                           housei, //town
			                           tree1, windmill, treeTile, houseii, houseiii,oStartGameParameters.bLoadedFromPrevious); //decorations
		}
		if (oStartGameParameters.battleToLoad == "Hougoumont") {
			//choose flags
			if (playerFaction == "France"){
				playerFlag = flagFrance;
				playerAIFlag = flagBritain;
				oStartGameParameters.playerFactionVictoryImage = victoryFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatFrance;
				oStartGameParameters.playerFactionVictoryTrack = franceVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = britainVictoryTrack;
			} else{
				playerFlag = flagBritain;
				playerAIFlag = flagFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatBritian;
				oStartGameParameters.playerFactionVictoryImage = victoryBritian;
				oStartGameParameters.playerFactionVictoryTrack = britainVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = franceVictoryTrack;
			}
			//Generate Hougoumont here
			HougoumontGenerator HougoumontLoader = new HougoumontGenerator();
			HougoumontLoader.GenerateField(hexFieldTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
				               uBritishLine, //extra line
				               uFrenchLine, //united french line, early version of Line_4619 (not 2-3-, not 3-3-)
				              uBritishArtillery, //extra battery
				              uFrenchArtillery, // Elite Guard Artillery Battery
				              uBritishCavalry, // Extra cavalry (player only, I don't use it at all, gets eaten by line soon
				              uFrenchCavalry, // French cavalry
				              windmill, //town
				              tree1, barn, treeTile, hougoumont1, hougoumont2, oStartGameParameters.bLoadedFromPrevious); //decorations
		}
		if (oStartGameParameters.battleToLoad == "Friedland") {
			//choose flags
			if (playerFaction == "France"){
				playerFlag = flagFrance;
				playerAIFlag = flagRussia;
				oStartGameParameters.playerFactionVictoryImage = victoryFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatFrance;
				oStartGameParameters.playerFactionVictoryTrack = franceVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = russiaVictoryTrack;
			} else{
				playerFlag = flagRussia;
				playerAIFlag = flagFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatRussia;
				oStartGameParameters.playerFactionVictoryImage = victoryRussia;
				oStartGameParameters.playerFactionVictoryTrack = russiaVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = franceVictoryTrack;
			}
			//Generate Friedland here
			FriedlandGenerator FriedlandLoader = new FriedlandGenerator();
			FriedlandLoader.GenerateField(hexFieldTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
			                              uRussianLine, //extra line
			                              uFrenchLine, //united french line, early version of Line_4619 (not 2-3-, not 3-3-)
			                              uRussianArtillery, //extra battery
			                              uFrenchArtillery, // Elite Guard Artillery Battery
			                              uRussianCavalry, // Extra cavalry (player only, I don't use it at all, gets eaten by line soon
			                              uFrenchCavalry, // French cavalry
			                              uRussianGrenadiers, //or Russian Grenadiers
			                              uFrenchGuard, //or Guard
			                               windmill, //town
			                               tree1, barn, treeTile, hougoumont1, hougoumont2,oStartGameParameters.bLoadedFromPrevious); //decorations
		}
		if (oStartGameParameters.battleToLoad == "Ligny") {
			//choose flags
			if (playerFaction == "France"){
				playerFlag = flagFrance;
				playerAIFlag = flagPrussia;
				oStartGameParameters.playerFactionVictoryImage = victoryFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatFrance;
				oStartGameParameters.playerFactionVictoryTrack = franceVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = prussiaVictoryTrack;
			} else{
				playerFlag = flagPrussia;
				playerAIFlag = flagFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatPrussia;
				oStartGameParameters.playerFactionVictoryImage = victoryPrussia;
				oStartGameParameters.playerFactionVictoryTrack = prussiaVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = franceVictoryTrack;
			}
			//Generate Ligny here
			LignyGenerator LignyLoader = new LignyGenerator();
			LignyLoader.GenerateField(hexFieldTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
			                          uPrussianLine, //extra line
			                          uFrenchLine, //united french line, early version of Line_4619 (not 2-3-, not 3-3-)
			                          uPrussianArtillery, //extra battery
			                          uFrenchArtillery, // Elite Guard Artillery Battery
			                          uPrussianCavalry, // Extra cavalry (player only, I don't use it at all, gets eaten by line soon
			                          uFrenchCavalry, // French cavalry
			                          new GameObject(), //0 prussian grenadiers
			                          uFrenchGuard, //or Guard
			                          housei, //town
			                          tree1, windmill, treeTile, houseii, houseiii,oStartGameParameters.bLoadedFromPrevious); //decorations
		}
		// Random battles take their flags straight from the menu parameters instead of choosing
		// them here, and they never set playerAIFactionVictoryTrack in this block.
		if (oStartGameParameters.battleToLoad == "Random") {
			playerFlag = oStartGameParameters.playerFlag;
			playerAIFlag = oStartGameParameters.AIFlag;
			
			// These five locals are assigned on every branch below, including the final else. That
			// is required because C# won't pass an unassigned local.
			GameObject choicePlayerLine;
			GameObject choicePlayerCavalry;
			GameObject choicePlayerArtillery;
			GameObject choicePlayerGuard;
			GameObject choicePlayerMilitia;
			//choose unit prefabs for each here
			if (playerFaction == "France"){
				oStartGameParameters.playerFactionVictoryImage = victoryFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatFrance;
				oStartGameParameters.playerFactionVictoryTrack = franceVictoryTrack;
				choicePlayerLine = uFrenchLine;
				choicePlayerCavalry = uFrenchCavalry;
				choicePlayerArtillery = uFrenchArtillery;
				choicePlayerGuard = uFrenchGuard;
				choicePlayerMilitia = uRussianMilitia;
			} else if (playerFaction == "Austria"){
				oStartGameParameters.playerFactionVictoryImage = victoryAustria;
				oStartGameParameters.AIFactionVictoryImage = defeatAustria;
				oStartGameParameters.playerFactionVictoryTrack = austriaVictoryTrack;
				choicePlayerLine = uAustrianLine;
				choicePlayerCavalry = uAustrianCavalry;
				choicePlayerArtillery = uAustrianArtillery;
				choicePlayerGuard = uAustrianGrenadiers;
				choicePlayerMilitia = uRussianMilitia;
			}else if (playerFaction == "Russia"){
				oStartGameParameters.playerFactionVictoryImage = victoryRussia;
				oStartGameParameters.AIFactionVictoryImage = defeatRussia;
				oStartGameParameters.playerFactionVictoryTrack = russiaVictoryTrack;
				choicePlayerLine = uRussianLine;
				choicePlayerCavalry = uRussianCavalry;
				choicePlayerArtillery = uRussianArtillery;
				choicePlayerGuard = uRussianGrenadiers;
				choicePlayerMilitia = uRussianMilitia;
			}else if (playerFaction == "Prussia"){
				oStartGameParameters.playerFactionVictoryImage = victoryPrussia;
				oStartGameParameters.AIFactionVictoryImage = defeatPrussia;
				oStartGameParameters.playerFactionVictoryTrack = prussiaVictoryTrack;
				choicePlayerLine = uPrussianLine;
				choicePlayerCavalry = uPrussianCavalry;
				choicePlayerArtillery = uPrussianArtillery;
				choicePlayerGuard = uPrussianHussars;
				choicePlayerMilitia = uPrussianMilitia;
			}else {
				oStartGameParameters.AIFactionVictoryImage = defeatBritian;
				oStartGameParameters.playerFactionVictoryImage = victoryBritian;
				oStartGameParameters.playerFactionVictoryTrack = britainVictoryTrack;
				choicePlayerLine = uBritishLine;
				choicePlayerCavalry = uBritishCavalry;
				choicePlayerArtillery = uBritishArtillery;
				choicePlayerGuard = uBritishRifles;
				choicePlayerMilitia = uRussianMilitia;
			}
			
			GameObject choiceAILine;
			GameObject choiceAICavalry;
			GameObject choiceAIArtillery;
			GameObject choiceAIGuard;
			GameObject choiceAIMilitia;
			//choose unit prefabs for each here
			if (playerAIFaction == "France"){
				choiceAILine = uFrenchLine;
				choiceAICavalry = uFrenchCavalry;
				choiceAIArtillery = uFrenchArtillery;
				choiceAIGuard = uFrenchGuard;
				choiceAIMilitia = uPrussianMilitia;
			} else if (playerAIFaction == "Austria"){
				choiceAILine = uAustrianLine;
				choiceAICavalry = uAustrianCavalry;
				choiceAIArtillery = uAustrianArtillery;
				choiceAIGuard = uAustrianGrenadiers;
				choiceAIMilitia = uPrussianMilitia;
			}else if (playerAIFaction == "Russia"){
				choiceAILine = uRussianLine;
				choiceAICavalry = uRussianCavalry;
				choiceAIArtillery = uRussianArtillery;
				choiceAIGuard = uRussianGrenadiers;
				choiceAIMilitia = uRussianMilitia;
			}else if (playerAIFaction == "Prussia"){
				choiceAILine = uPrussianLine;
				choiceAICavalry = uPrussianCavalry;
				choiceAIArtillery = uPrussianArtillery;
				choiceAIGuard = uPrussianHussars;
				choiceAIMilitia = uPrussianMilitia;
			}else {
				choiceAILine = uBritishLine;
				choiceAICavalry = uBritishCavalry;
				choiceAIArtillery = uBritishArtillery;
				choiceAIGuard = uBritishRifles;
				choiceAIMilitia = uPrussianMilitia;
			}
			//Generate Random here
			RandomGenerator RandomLoader = new RandomGenerator();
			RandomLoader.GenerateField(hexFieldTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
			                          choicePlayerLine, //player line
			                          choiceAILine, //AI line
			                          choicePlayerArtillery, //player battery
			                          choiceAIArtillery, //AI battery
			                          choicePlayerCavalry, // player cavalry
			                          choiceAICavalry, // AI cavalry
			                          choicePlayerGuard, //player guard
			                          choiceAIGuard, // AI guard
			                          choicePlayerMilitia, // player militia
			                          choiceAIMilitia, //AI Militia
			                          housei, //town
			                          tree1, windmill, treeTile, hougoumont1, houseiii, //decorations
			                          oStartGameParameters.bLargeMap,//true if large X card, else smaller medium maps
					                  oStartGameParameters.iCustMaphDim, oStartGameParameters.iCustMapiDim, //custom map if not random
					                  oStartGameParameters.iCustMapHouseCount, oStartGameParameters.iCustMapTreeCount, //sets of buildings (custom)
					                  oStartGameParameters.sCustMapType, //plain or river
					                  oStartGameParameters.iCustMapSpecial, //special here, for field enclosed by woods
					                  oStartGameParameters.iCustMapPlayerInf, oStartGameParameters.iCustMapPlayerCav, //player unit count
					                  oStartGameParameters.iCustMapPlayerArt, oStartGameParameters.iCustMapPlayerScl,
					                  oStartGameParameters.iCustMapPlayerMil, //player unit count continued
					                  oStartGameParameters.iCustMapAIInf, oStartGameParameters.iCustMapAICav, //AI unit count
					                  oStartGameParameters.iCustMapAIArt, oStartGameParameters.iCustMapAIScl,
					                  oStartGameParameters.iCustMapAIMil, //AI unit count continued
					                  oStartGameParameters.playerfaction, oStartGameParameters.AIfaction); //factions
		}
		if (oStartGameParameters.battleToLoad == "Telnitz") {
			//choose flags
			if (playerFaction == "France"){
				playerFlag = flagFrance;
				playerAIFlag = flagAustria;
				oStartGameParameters.playerFactionVictoryImage = victoryFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatFrance;
				oStartGameParameters.playerFactionVictoryTrack = franceVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = austriaVictoryTrack;
			} else{
				playerFlag = flagRussia;
				playerAIFlag = flagFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatAustria;
				oStartGameParameters.playerFactionVictoryImage = victoryAustria;
				oStartGameParameters.playerFactionVictoryTrack = russiaVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = franceVictoryTrack;
			}
			//Generate Telnitz here
			TelnitzGenerator TelnitzLoader = new TelnitzGenerator();
			TelnitzLoader.GenerateField(hexFieldLightSnowTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
			                           uAustrianLine, //extra line
			                           uFrenchLineEarly, //united french line, early version of Line_4619 (not 2-3-, not 3-3-)
			                           uAustrianArtillery, //extra battery
			                           uFrenchArtillery, // Elite Guard Artillery Battery
			                           uAustrianCavalry, // Extra cavalry (player only, I don't use it at all, gets eaten by line soon
			                           uFrenchCavalry, // Elite Guard Cavalry Squadron 
			                           housei,  //town
			                           tree1, hougoumont1, treeTile, houseii, houseiii,
			                           hexChurchTile, //church
			                           oStartGameParameters.bLoadedFromPrevious); //decorations
		}	
		if (oStartGameParameters.battleToLoad == "Borodino") {
			//choose flags
			if (playerFaction == "France"){
				playerFlag = flagFrance;
				playerAIFlag = flagRussia;
				oStartGameParameters.playerFactionVictoryImage = victoryFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatFrance;
				oStartGameParameters.playerFactionVictoryTrack = franceVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = russiaVictoryTrack;
			} else{
				playerFlag = flagRussia;
				playerAIFlag = flagFrance;
				oStartGameParameters.AIFactionVictoryImage = defeatRussia;
				oStartGameParameters.playerFactionVictoryImage = victoryRussia;
				oStartGameParameters.playerFactionVictoryTrack = russiaVictoryTrack;
				oStartGameParameters.playerAIFactionVictoryTrack = franceVictoryTrack;
			}
			//Generate Borodino here
			BorodinoGenerator BorodinoLoader = new BorodinoGenerator();
			BorodinoLoader.GenerateField(hexFieldTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
			                          uRussianLine, //extra line
			                          uFrenchLine, //united french line, early version of Line_4619 (not 2-3-, not 3-3-)
			                          uRussianArtillery, //extra battery
			                          uFrenchArtillery, // Elite Guard Artillery Battery
			                          uRussianCavalry, // Extra cavalry (player only, I don't use it at all, gets eaten by line soon
			                          uFrenchCavalry, // French cavalry
			                          uRussianGrenadiers, //russian grenadiers
			                          uFrenchGuard, //or Guard
			                          housei, //town
			                          tree1, //trees surrounding the two unfortified barns, button hill plentiful trees
			                          redoubt,//1 fortified barn, the grand Redoubt (Kutuzov Field HQ)
			                          treeTile,//2 fortified Barn, the Bagration Redoubt
			                          houseii,
			                          houseiii,
			                          hexChurchiiTile,oStartGameParameters.bLoadedFromPrevious); //decorations
		}
		// "Field" sets only the flags. The victory images and tracks stay whatever
		// StartGameParameters already held.
		if (oStartGameParameters.battleToLoad == "Field") {
			//choose flags
			if (playerFaction == "France"){
				playerFlag = flagFrance;
				playerAIFlag = flagBritain;
			} else{
				playerFlag = flagBritain;
				playerAIFlag = flagFrance;
			}

			FieldGenerator currentField = new FieldGenerator ();
			currentField.GenerateField(hexFieldTile, hexRiverTile, hexRiverBendTile, hexBridgeTile,
				uBritishLine, //extra line
				uFrenchLine, //united french line, early version of Line_4619 (not 2-3-, not 3-3-)
				uBritishArtillery, //extra battery
				uFrenchArtillery, // Elite Guard Artillery Battery
				uBritishCavalry, // Extra cavalry (player only, I don't use it at all, gets eaten by line soon
				uFrenchCavalry, // French cavalry
				windmill, //town
				tree1, barn, treeTile, hougoumont1, hougoumont2); //decorations			
		}
		//startup. no turns, no markers, place teams (like poker chips) on board
		turn = 1;
		
		//Battle Tracks
		oAudio = gameObject.GetComponent<AudioSource>();
		oAudio.clip = inGameMusic;
		oAudio.loop = true;
		playMusic = oStartGameParameters.playMusic;
		if (oStartGameParameters.playMusic){
			oAudio.Play();
		}
		// Stored scores are kept per side, France versus coalition, not per human or AI, so they
		// are mapped onto player and AI here by the player's faction.
		if (playerFaction == "France") {
			playerVPTotal = oStartGameParameters.franceScore;
			playerAIVPTotal = oStartGameParameters.coalitionScore;
		} else{
			playerAIVPTotal = oStartGameParameters.franceScore;
			playerVPTotal = oStartGameParameters.coalitionScore;
		}		
		turn = oStartGameParameters.iTurn;
		
		// "D4" zero-pads the score to four characters, e.g. 37 becomes "0037". Each call then
		// picks one digit texture by position.
		playerScoreD0 = showScore (playerVPTotal.ToString ("D4"))[0];
		playerScoreD1 = showScore (playerVPTotal.ToString ("D4"))[1];
		playerScoreD2 = showScore (playerVPTotal.ToString ("D4"))[2];
		playerScoreD3 = showScore (playerVPTotal.ToString ("D4"))[3];
		playerAIScoreD0 = showScore (playerAIVPTotal.ToString ("D4"))[0];
		playerAIScoreD1 = showScore (playerAIVPTotal.ToString ("D4"))[1];
		playerAIScoreD2 = showScore (playerAIVPTotal.ToString ("D4"))[2];
		playerAIScoreD3 = showScore (playerAIVPTotal.ToString ("D4"))[3];
		// "D2" pads the turn to two characters, e.g. 7 becomes "07". From turn 100 on the string
		// has three characters and only the first two are shown.
		turnD0 = showTurn (turn.ToString ("D2"))[0];
		turnD1 = showTurn (turn.ToString ("D2"))[1];

		//Sequences:
		//Player:
		//Move Phase
		//Melee Phase
		//Fire Phase
		//Phase Change
		//AI:
		//Move Phase
		//Melee Phase
		//Fire Phase
		//phase change
		bGameStart = false;
		bPlayerMovePhase = true;
		disablePlayerControls = true;//check for user input used for determining who is doing what (if !disable, then it is the player
	}
    
	// Update is called once per frame
	void Update()
	{
	try{
		//AI units are moved one at a time, spread over several frames
		if(lAllAIUnitsMaster.Count>0 && iAIMoveFrameCount<40){
			// AIFactor2 runs every frame for the head unit and may set or clear its
			// AIMovementObjective. A null objective means the unit has nothing to do and is
			// dropped from the queue.
			lAllAIUnitsMaster[0].AIFactor2();
			if(lAllAIUnitsMaster[0].AIMovementObjective == null){
				lAllAIUnitsMaster.RemoveAt(0);
				iAIHeadCount++;
				// iAIHeadCountTurnStart is the queue length taken when the player ended the turn.
				// Once that many units have left the queue, the AI move phase is over and the fire
				// phase is flagged. With an empty queue this never fires from here.
				if (iAIHeadCount == iAIHeadCountTurnStart) {
					iAIHeadCount = 0;
					bStartFirePhase = true;
				}
			}else{
				// The move decision is made only on frame 1 of each 40-frame cycle. The remaining
				// frames give the move time to play out before the next unit is handled.
				if(iAIMoveFrameCount == 1){
					// A unit moves when its remaining wait, less its extra moves, is zero or
					// below. Otherwise it is charged one turn plus its extra moves and skips this
					// turn. Example: wait 3 and extraMoves 1 gives 3-1=2, so it waits and drops to
					// 3-1-1=1.
					if(lAllAIUnitsMaster[0].turnsToWaitUntilNextMove - lAllAIUnitsMaster[0].extraMoves<=0){
						GameObject[] eligibleTilesArray = GameObject.FindGameObjectsWithTag("AIMoveTileSet");	
						// The 999 starting distance means any eligible tile found is closer. If no
						// tile carries EligibleTile, choice stays null, and the Move call below
						// throws NullReferenceException, which the outer handler treats by
						// dropping the head unit.
						GameObject choice = null;
						float minimumDistance = 999f;
						float tempDistance = 999f;
						foreach (GameObject go in eligibleTilesArray) {
							try{
								if(go.GetComponent<EligibleTile>()) {
									tempDistance = Vector3.Distance(go.transform.position, lAllAIUnitsMaster[0].AIMovementObjective.transform.position);
									if(tempDistance<minimumDistance) {
										minimumDistance = tempDistance;
										choice = go;
									}
								}
								// Every ChargeTile seen marks the unit to charge, and the last one
								// found in the array becomes meleeOpponent.
								if(go.GetComponent<ChargeTile>()) {
									Unit uTempMelee = go.GetComponent<ChargeTile>().location.GetComponent<Tile>().occupant.GetComponent<Unit>();
									lAllAIUnitsMaster[0].meleeOpponent = uTempMelee;
									lAllAIUnitsMaster[0].bAICharge=true;
								}
							}catch(Exception e){
								Debug.Log(e.ToString());
							}
						}
						// A charging unit skips the ordinary move here.
						if(lAllAIUnitsMaster[0].bAICharge==false) //charged target won't be in the ChargeTile array. Instead move instead of charging
							lAllAIUnitsMaster[0].Move(choice.GetComponent<EligibleTile>().location.gameObject, true,0);
					}else{
						lAllAIUnitsMaster[0].turnsToWaitUntilNextMove = lAllAIUnitsMaster[0].turnsToWaitUntilNextMove - 1 - lAllAIUnitsMaster[0].extraMoves;
						lAllAIUnitsMaster.RemoveAt(0);
						iAIHeadCount++;
						if (iAIHeadCount == iAIHeadCountTurnStart) {
							iAIHeadCount = 0;
							bStartFirePhase = true;
						}
					}
				}
				iAIMoveFrameCount++;
			}
		}else{
			iAIMoveFrameCount = 0; // reset
		}
	}catch(NullReferenceException){
		try{
			Debug.Log ("Null Reference Exception, try removing top element of AI List...");
			// If removal itself fails, as with an empty list, the error is only logged and the
			// next frame tries again.
			lAllAIUnitsMaster.RemoveAt(0);
			//next AI patch
			iAIHeadCount++;
			if (iAIHeadCount == iAIHeadCountTurnStart) {
				iAIHeadCount = 0;
				bStartFirePhase = true;
			}
		}catch(Exception e){ //retry when problematic units are removed
			Debug.Log ("Error in GameManager Update remove top AIList element "  + e.ToString());
		}
	}catch(Exception e){
		Debug.Log ("Error in GameManager Update "  + e.ToString());
	}finally{
		if(bStartFirePhase) {
			bStartFirePhase=false;
			StartCoroutine(FirePhase ());
			// Totals are recalculated and victory checked right when the AI move phase ends,
			// before the fire coroutine has resolved any shots.
			calculateVPTotals ();
			checkWinLoss ();
		}
	} 	
}   
	
void OnGUI() {
	//Left, timebar background
	GUI.DrawTexture(new Rect(0, 0, Screen.width/8, Screen.height), timeBarBack);
	if (!bGameStart) {
		//Play game. The Rectangle icons can be used to determine what is being displayed (for custom clients)
		if (!bGameOver&&!disablePlayerControls) {

			if (bEndTurnFlash) {
				iBtnEndTurnFrameCount++;
				// OnGUI can run several times per frame, so the blink is counted in OnGUI calls,
				// not frames. One call in 35 shows the blink texture, which gives the flash.
				if (iBtnEndTurnFrameCount % 35 == 0) {
					btnEndTurnReady = btnEndTurnReadyBlink;
					iBtnEndTurnFrameCount = 0;
				} else {
					btnEndTurnReady = btnEndTurn;
				}
				if (GUI.Button (new Rect (0, 0, Screen.width / 8, Screen.height / 8), btnEndTurnReady)) {
					btnEndTurnPressesd ();
					bEndTurnFlash = false;
				}
			} else {
				if (GUI.Button (new Rect (0, 0, Screen.width / 8, Screen.height / 8), btnEndTurn)) {
					btnEndTurnPressesd ();
				}
			}
			// Saving is offered for fixed battles only. A random battle's generated layout isn't
			// written to the save data.
			if (oStartGameParameters.battleToLoad != "Random") {
				if (GUI.Button (new Rect (0, 7 * (Screen.height / 8), Screen.width / 8, Screen.height / 8), btnSave)) {
				
					Save();
				
				}
				
				if (bSavedGraphic == true) {
					GUI.Label (new Rect (Screen.width / 8, 7 * (Screen.height / 8), Screen.width / 8, Screen.height / 8), SavedGraphic);
				}            
			}
			if (bShotBlocked) {
				shotBlockedFrameCount++;
				// The shot-blocked flag clears itself after 100 OnGUI calls, however long that
				// takes in real time.
				if (shotBlockedFrameCount > 100) {
					shotBlockedFrameCount = 0;
					bShotBlocked = false;
				}
			}
		}
				
		// Each score row is the flag followed by four digit labels spaced Screen.width/64 apart,
		// starting just right of the flag. At 1280 wide the first digit sits at x=80 and each next
		// one 20 px further.
		GUI.Label (new Rect (0, (Screen.height / 8), (3 * Screen.width / 64), (Screen.height / 16)), playerFlag);
		GUI.Label (new Rect ((3 * Screen.width / 64 + Screen.width/64), (Screen.height / 8), (3 * Screen.width / 64), (Screen.height / 32)), playerScoreD0);
		GUI.Label (new Rect ((3 * Screen.width / 64 + 2*(Screen.width/64)), (Screen.height / 8), (3 * Screen.width / 64), (Screen.height / 32)), playerScoreD1);
		GUI.Label (new Rect ((3 * Screen.width / 64 + 3*(Screen.width/64)), (Screen.height / 8), (3 * Screen.width / 64), (Screen.height / 32)), playerScoreD2);
		GUI.Label (new Rect ((3 * Screen.width / 64 + 4 * (Screen.width/64)), (Screen.height / 8), (3 * Screen.width / 64), (Screen.height / 32)), playerScoreD3);
		
		GUI.Label (new Rect (0, (2 * (Screen.height / 8)), (3 * Screen.width / 64), (Screen.height / 16)), playerAIFlag);
		GUI.Label (new Rect ((3 * Screen.width / 64 + Screen.width/64), (2 * (Screen.height / 8)),  (3 * Screen.width / 64), (Screen.height / 32)), playerAIScoreD0);
		GUI.Label (new Rect ((3 * Screen.width / 64 + 2*(Screen.width/64)), (2 * (Screen.height / 8)),  (3 * Screen.width / 64), (Screen.height / 32)), playerAIScoreD1);
		GUI.Label (new Rect ((3 * Screen.width / 64 + 3*(Screen.width/64)), (2*(Screen.height / 8)),  (3 * Screen.width / 64), (Screen.height / 32)), playerAIScoreD2);
		GUI.Label (new Rect ((3 * Screen.width / 64 + 4 * (Screen.width/64)), (2* (Screen.height / 8)), (3 * Screen.width / 64), (Screen.height / 32)), playerAIScoreD3);


		if (playMusic) {
			// The square buttons are sized by width on both axes, so they stay square on any
			// aspect ratio.
			if (GUI.Button (new Rect (15 * Screen.width / 16, 0 * Screen.height / 3, Screen.width / 16, Screen.width / 16), music)) {
				oAudio.Stop ();
				playMusic = false;
			}
		} else {
			if (GUI.Button (new Rect (15 * Screen.width / 16, 0 * Screen.height / 3, Screen.width / 16, Screen.width / 16), noMusic)) {
				oAudio.Play();
				playMusic = true;
			}
		}
		// Stepping past the last track makes the array index throw. The catch wraps back to track
		// 0, so the exception is how the playlist loops. An empty array would throw again from
		// inside the catch.
		if (GUI.Button (new Rect (15 * Screen.width / 16, (Screen.width / 16), Screen.width / 16, Screen.width / 16), tRight)) {
			try{
				iMusicTrackIndex++;
				oAudio.clip = arrayInGameMusic[iMusicTrackIndex];
				oAudio.Play();
				playMusic = true;
			}catch(Exception e){
				Debug.Log (e.ToString());
				iMusicTrackIndex = 0;
				oAudio.clip = arrayInGameMusic[0];
				oAudio.Play();
				playMusic = true;
			}
		}
		// Each victory flag is consumed once: it switches the music, picks the image and calls
		// GameOver. The flag is cleared so the track isn't restarted on the next OnGUI call.
		if (bplayerAIVictory) {
			oAudio.Stop ();
			oAudio.clip = oStartGameParameters.playerAIFactionVictoryTrack;
			if (playMusic) {
				oAudio.Play ();
			}
			bplayerAIVictory = false;
			imageGameOver = oStartGameParameters.AIFactionVictoryImage;
			GameOver();
		}
		
		// If both flags were set in the same check, the AI block runs first and this player block
		// runs after it, so the player's image and track end up shown.
		if (bplayerVictory) {
			oAudio.Stop ();
			oAudio.clip = oStartGameParameters.playerFactionVictoryTrack;
			if (playMusic) {
				oAudio.Play ();
			}
			bplayerVictory = false;
			imageGameOver = oStartGameParameters.playerFactionVictoryImage;
			GameOver();
		}
		
		// The bar fills in proportion to turn/20, matching the 20-turn limit in checkWinLoss. The
		// multiplication comes before the integer division so small turns don't round to 0.
		// Example: at 1280 wide and turn 10, (160-10)*10/20 = 75 px.
		GUI.DrawTexture(new Rect(5, Screen.height/2 + 5, (Screen.width/8 - 10)*turn /20 , Screen.height/16-10), timeBar);
		GUI.DrawTexture(new Rect(0, Screen.height/2+Screen.height/16, Screen.width/20, Screen.height/20), turnCount);
		GUI.DrawTexture(new Rect(Screen.width/16 + 0*(Screen.width/32), Screen.height/2+Screen.height/16, Screen.width/40, Screen.height/20), turnD0);
		GUI.DrawTexture(new Rect(Screen.width/16 + 1*(Screen.width/32), Screen.height/2+Screen.height/16, Screen.width/40, Screen.height/20), turnD1);

		if (bGameOver) {
			GUI.Label (new Rect (Screen.width / 16, Screen.height/16, 14 * Screen.width / 16, 14 * Screen.width / 16), imageGameOver);
		}	
	}
	
	// Only this popup enables player controls, when the player clicks it. The move phase has no
	// timeout, so the player must dismiss it.
	if (bPlayerMovePhase && !bGameOver) {
		if (GUI.Button (new Rect (Screen.width / 4, Screen.height / 16, Screen.width / 2, 14 * Screen.height / 16), oStartGameParameters.tPlayerMovePhase)) {
			bPlayerMovePhase = false;
			disablePlayerControls = false;
		}
	}
		
	if (bPlayerMeleePhase && !bGameOver) {
		if (GUI.Button (new Rect (Screen.width / 4, Screen.height / 16, Screen.width / 2, 14 * Screen.height / 16), oStartGameParameters.tPlayerMeleePhase)) {
			bPlayerMeleePhase = false;
		}
	}
	
	// The fire and AI-move popups close themselves after 100 OnGUI calls or on a click. They share
	// phaseFrameCount, so it only stays consistent while just one of them is shown at a time.
	if (bPlayerFirePhase && !bGameOver) {
		phaseFrameCount++;
		if (phaseFrameCount > 100) {
			phaseFrameCount = 0;
			bPlayerFirePhase = false;
		}
		if (GUI.Button (new Rect (Screen.width / 4, Screen.height / 16, Screen.width / 2, 14 * Screen.height / 16), oStartGameParameters.tPlayerFirePhase)) {
			bPlayerFirePhase = false;
		}
	}
	
	if (bPlayerAIMovePhase && !bGameOver) {
		phaseFrameCount++;
		if (phaseFrameCount > 100) {
			phaseFrameCount = 0;
			bPlayerAIMovePhase = false;
		}
		if (GUI.Button (new Rect (Screen.width / 4, Screen.height / 16, Screen.width / 2, 14 * Screen.height / 16), oStartGameParameters.tAIMovePhase)) {
			bPlayerAIMovePhase = false;
		}
	}
	
	// The melee popups have no timeout and stay until clicked.
	if (bPlayerAIMeleePhase && !bGameOver) {
		if (GUI.Button (new Rect (Screen.width / 4, Screen.height / 16, Screen.width / 2, 14 * Screen.height / 16), oStartGameParameters.tAIMeleePhase)) {
			bPlayerAIMeleePhase = false;
		}
	}
	
	if (bPlayerAIFirePhase && !bGameOver) {
		phaseFrameCount++;
		if (phaseFrameCount > 100) {
			phaseFrameCount = 0;
			bPlayerAIFirePhase = false;
		}
		if (GUI.Button (new Rect (Screen.width / 4, Screen.height / 16, Screen.width / 2, 14 * Screen.height / 16), oStartGameParameters.tAIFirePhase)) {
			bPlayerAIFirePhase = false;
		}
	}
}

//***** General class methods

	public void GameOver()
	{
		// All phase popups are cleared so nothing covers the game-over image, and the controls
		// stay disabled for good.
		bPlayerFirePhase=false;
		bPlayerMovePhase=false;
		bPlayerMeleePhase=false;
		bPlayerAIFirePhase=false;
		bPlayerAIMovePhase=false;
		bPlayerAIMeleePhase=false;
		bGameOver = true;
		disablePlayerControls = true;
	}
	public void btnEndTurnPressesd() {
		// Controls are disabled first so no player input lands during the AI turn.
		disablePlayerControls = true;
		// The camera view is stored here, and FirePhase restores it once the AI has fired.
		fCamReturnOrthSize = Camera.main.orthographicSize;
		camReturnPosition = Camera.main.transform.position;
			// Leftover move and charge markers are removed before the AI reads "AIMoveTileSet"
			// tiles. Otherwise stale tiles from this turn could be picked as AI moves.
			DestroyMoveTiles ();
			// The turn increments before the win check below, so the 20-turn limit is tested
			// against the new turn number.
			turn++;
			PlayerEndTurnAutoActions ();
			// This snapshot starts the AI queue that Update works through. Its count is the target
			// that triggers the fire phase.
			lAllAIUnitsMaster = getAIPlayerUnits ();
		iAIHeadCountTurnStart = lAllAIUnitsMaster.Count;
		//Respond to specific battle victory conditions in checkWinLoss()
		checkWinLoss ();
	}
	/// <summary>
	/// This is a one-shot AI move using the same nearest-tile rule as Update, followed by a
	/// 2-second pause. Failures are logged and the pause still happens.
	/// </summary>
	IEnumerator AIMove(Unit pSelectedAIUnit) {
		try{
			//Move
			//Move should resemble player movement as much as possible.
			//choose move, not eligible tile display
			GameObject[] eligibleTilesArray = GameObject.FindGameObjectsWithTag("AIMoveTileSet");	
			GameObject choice = null;
			float minimumDistance = 999f;
			float tempDistance = 999f;
			foreach (GameObject go in eligibleTilesArray) {
				try{
					if(go.GetComponent<EligibleTile>()) {
						tempDistance = Vector3.Distance(go.transform.position, pSelectedAIUnit.AIMovementObjective.transform.position);
						if(tempDistance<minimumDistance) {
							minimumDistance = tempDistance;
							choice = go;
						}
					}
					if(go.GetComponent<ChargeTile>()) {
						Unit uTempMelee = go.GetComponent<ChargeTile>().location.GetComponent<Tile>().occupant.GetComponent<Unit>();
						pSelectedAIUnit.meleeOpponent = uTempMelee;
						pSelectedAIUnit.bAICharge=true;
					}
				}catch(Exception e){
					Debug.Log(e.ToString());
				}
			}
			//Select move, as in Player, but automatically
			pSelectedAIUnit.Move(choice.GetComponent<EligibleTile>().location.gameObject,true,0);
		}catch(Exception e){
			Debug.Log ("Is the game over?" + e.ToString());
		}
		yield return new WaitForSeconds(2);
	}
	
	/// <summary>
	/// The total is rebuilt from scratch each time: victory-point tiles held, plus the score
	/// carried in from StartGameParameters, plus kills. Example: tiles 20, carried 15, kills 6
	/// gives 41.
	/// </summary>
	public void calculateVPTotals() {
		playerVPTotal = 0;
		playerAIVPTotal = 0;
		Tile[] allTiles = FindObjectsOfType<Tile> ();
		foreach (Tile oTile in allTiles) {
			// A tile can count for both sides if both of its ownership flags are set.
			if(oTile.victoryPoint){
				if(oTile.victoryPointPlayer){
					playerVPTotal = playerVPTotal + oTile.victoryPointValue;
				}
				if(oTile.victoryPointPlayerAI){
					playerAIVPTotal = playerAIVPTotal + oTile.victoryPointValue;
				}
			}
		}
		if (playerFaction == "France") {
			playerVPTotal = playerVPTotal + oStartGameParameters.franceScore;
			playerAIVPTotal = playerAIVPTotal + oStartGameParameters.coalitionScore;
		} else {
			playerAIVPTotal = playerAIVPTotal + oStartGameParameters.franceScore;
			playerVPTotal = playerVPTotal + oStartGameParameters.coalitionScore;
		}		
		//add unit VPs
		playerVPTotal = playerVPTotal + playerKillTotal;
		playerAIVPTotal = playerAIVPTotal + playerAIKillTotal;
		playerScoreD0 = showScore (playerVPTotal.ToString ("D4"))[0];
		playerScoreD1 = showScore (playerVPTotal.ToString ("D4"))[1];
		playerScoreD2 = showScore (playerVPTotal.ToString ("D4"))[2];
		playerScoreD3 = showScore (playerVPTotal.ToString ("D4"))[3];
		playerAIScoreD0 = showScore (playerAIVPTotal.ToString ("D4"))[0];
		playerAIScoreD1 = showScore (playerAIVPTotal.ToString ("D4"))[1];
		playerAIScoreD2 = showScore (playerAIVPTotal.ToString ("D4"))[2];
		playerAIScoreD3 = showScore (playerAIVPTotal.ToString ("D4"))[3];
		turnD0 = showTurn (turn.ToString ("D2"))[0];
		turnD1 = showTurn (turn.ToString ("D2"))[1];
	}
	
	/// <summary>
	/// Player units that are waiting lose one turn plus their extra moves. Example: wait 2 with
	/// extraMoves 0 becomes 1. The value can go below zero.
	/// </summary>
	void PlayerEndTurnAutoActions() {
		List<Unit> uTempArrayPlayer = getPlayerUnits ();
		foreach (Unit oUnit in uTempArrayPlayer) {
			if(oUnit.turnsToWaitUntilNextMove>0)
				oUnit.turnsToWaitUntilNextMove = oUnit.turnsToWaitUntilNextMove - (1 + oUnit.extraMoves);
		}	
	}
	/// <summary>
	/// The fire sequence runs in order: player popup, then each player unit fires, then the AI
	/// popup, then each AI unit fires, then back to the player's move phase. Each stage waits until
	/// its popup is dismissed or times out.
	/// </summary>
	IEnumerator FirePhase() {
		bPlayerFirePhase=true;
		while(bPlayerFirePhase) {
			yield return null;
		}	
		List<Unit> lAllPlayerUnits = getPlayerUnits ();
		List<Unit> lAllAIUnits = getAIPlayerUnits ();
		// Units that already fired by hand this turn are skipped. Every unit's fired flag is reset
		// for the next turn either way. The pause between units is 1 second for the player and 0.5
		// for the AI.
		foreach (Unit oUnit in lAllPlayerUnits) {
			if(!oUnit.fired) {
				try{
					oUnit.FireOnNearest(false);
				}catch{
					Debug.Log (oUnit.name + " has no targets");
				}
			}
			oUnit.fired=false;
			yield return new WaitForSeconds(1);
		}
		bPlayerAIFirePhase=true;
		while(bPlayerAIFirePhase) {
			yield return null;
		}
		// The AI list is fetched again because player fire may have destroyed AI units since the
		// earlier call.
		lAllAIUnits = getAIPlayerUnits (); //reloaded AI unit list of current AI units
		foreach (Unit oUnit in lAllAIUnits) {
			if(!oUnit.fired) {
				try{
					oUnit.FireOnNearest(true);
				}catch{
					Debug.Log (oUnit.name + " has no targets");
				}
			}
			oUnit.fired=false;
			yield return new WaitForSeconds(0.5f);
		}
		// Raising the move popup starts the player's next turn, and the camera returns to the view
		// saved at end of turn.
		bPlayerMovePhase=true;
		Camera.main.transform.position = camReturnPosition;
		Camera.main.orthographicSize = fCamReturnOrthSize;
	}
	//Red AI faction calculations
	public List<Unit> getAIPlayerUnits() {
		// AI units are those whose faction string equals playerAIFaction exactly.
		object[] temp = FindObjectsOfType(typeof(Unit));
		List<Unit> redArray = new List<Unit>();
		foreach(Unit oUnit in temp){
			if(playerAIFaction == oUnit.faction){
				redArray.Add(oUnit);
			}
		}	
		return redArray;	
	}
	//Blue player faction calculations
	public List<Unit> getPlayerUnits() {
		object[] temp = FindObjectsOfType(typeof(Unit));
		List<Unit> blueArray = new List<Unit>();
		foreach(Unit oUnit in temp){
			// Every unit not of the AI faction counts as the player's, whatever its faction
			// string.
			if(playerAIFaction != oUnit.faction){
				blueArray.Add(oUnit);
			}
		}	
		return blueArray;	
	}
	public List<Tile> getCoverLocations() {
		GameObject[] temp = GameObject.FindGameObjectsWithTag ("cover");
		List<Tile> newCoverList = new List<Tile> ();
		// Tagged objects without a Tile component are skipped, so the list holds only tiles.
		foreach (GameObject oCoverObject in temp) {
			Tile oCoverTile = oCoverObject.GetComponent<Tile>();
			if (oCoverTile != null)
				newCoverList.Add(oCoverTile);
		}
		return newCoverList;
	}
	public List<Tile> getGarrisonLocations() {
		GameObject[] temp = GameObject.FindGameObjectsWithTag ("garrison");
		List<Tile> newGarrisonList = new List<Tile> ();
		foreach (GameObject oGarrisonObject in temp) {
			Tile oGarrisonTile = oGarrisonObject.GetComponent<Tile>();
			if (oGarrisonTile != null)
				newGarrisonList.Add(oGarrisonTile);
		}
		return newGarrisonList;
	}
	/// <summary>
	/// The returned count includes player move tiles only. AI move tiles are destroyed but not
	/// counted.
	/// </summary>
	public int DestroyMoveTiles() {
		int iMovementTilesDestroyed =0;
		try{
		GameObject[] temp = GameObject.FindGameObjectsWithTag ("MoveTileSet");
		
		foreach (GameObject gMoveTile in temp) {
			//Do not reset chargeTarget to false if called during AI/player distinguised move phase.
			try{
				gMoveTile.GetComponent<ChargeTile>().location.GetComponent<Tile>().occupant.GetComponent<Unit>().chargeTarget=false;
			}catch(NullReferenceException){
			}catch(Exception e){
				Debug.Log(e.ToString());
			}
			Destroy(gMoveTile);
			iMovementTilesDestroyed = iMovementTilesDestroyed +1;
		}
		
		GameObject[] temp2 = GameObject.FindGameObjectsWithTag ("AIMoveTileSet");
		
		foreach (GameObject gMoveTile in temp2) {
			//Do not reset chargeTarget to false if called during AI/player distinguised move phase.
			try{
				gMoveTile.GetComponent<ChargeTile>().location.GetComponent<Tile>().occupant.GetComponent<Unit>().chargeTarget=false;
			}catch(NullReferenceException){
			}catch(Exception e){
				Debug.Log(e.ToString());
			}
			Destroy(gMoveTile);
		}
		}catch(Exception e){
			Debug.Log(e.ToString());
			debugText = e.ToString();
		}
		return iMovementTilesDestroyed;
	}
	public int rollD10(string caller = "") {
		// The int overload of Random.Range excludes the upper bound, so this returns 0 to 9.
		int x = UnityEngine.Random.Range (0, 10);
		Debug.Log (caller + " Roll D10 " + x);
		return x;
	}
	public int rollD4(string caller = "") {
	// Returns 1 to 4, because the upper bound 5 is excluded.
	int x = UnityEngine.Random.Range (1, 5);
	// This blocks the main thread for 10 ms on every roll, and that delay adds up when many rolls
	// happen in one frame.
	Thread.Sleep (10);
	Debug.Log (caller + " Roll D6 " + x);
	return x;
}
	public int rollD6(string caller = "") {
		// Returns 1 to 6.
		int x = UnityEngine.Random.Range (1, 7);
		Thread.Sleep (10);
		Debug.Log (caller + " Roll D6 " + x);
		return x;
	}
	public int rollD8(string caller = "") {
		// Returns 1 to 8.
		int x = UnityEngine.Random.Range (1, 9);
		Thread.Sleep (10);
		Debug.Log (caller + " Roll D8 " + x);
		return x;
	}
	public int rollD30(string caller = "") {
		// Returns 0 to 30.
		int x = UnityEngine.Random.Range (0, 31);
		Thread.Sleep (10);
		Debug.Log (caller + " Roll D100 " + x);
		return x;
	}
	public int rollD100(string caller = "") {
		// Returns 0 to 99.
		int x = UnityEngine.Random.Range (0, 100);
		Thread.Sleep (10);
		Debug.Log(caller + " Roll D100 " + x);
		return x;
	}
	public float randomFloat() {
		// The float overload includes both bounds, so this returns 0.1 to 0.7.
		float x = UnityEngine.Random.Range (0.1f, 0.7f);
		Thread.Sleep (10);
		Debug.Log("Roll D6 " + x);
		return x;
	}
	public void checkWinLoss() {
		// At turn 20 or later a tie goes to the player. Wiping out the other army wins at any
		// turn. Both flags can be set at once if both armies are gone.
		if(this.getAIPlayerUnits ().Count == 0 || ((turn >= 20 && playerVPTotal>= playerAIVPTotal))) {
			Debug.Log (playerFaction + " Victory");
			bplayerVictory = true;
		}
		if(this.getPlayerUnits ().Count == 0 || ((turn >= 20 && playerAIVPTotal > playerVPTotal))) {
			Debug.Log (playerAIFaction + " Victory");
			bplayerAIVictory = true;
		}
		

	}
	/// <summary>
	/// The input is expected to be a zero-padded four-character string. A shorter string makes
	/// getDigit fail for the missing places and return digit0 for them.
	/// </summary>
	public Texture[] showScore(string input) {
			//carry out mod here. May need to increase array size
			Texture[] list = new Texture[4];
		try{

			list[0] = getDigit(input, 0);
			list[1] = getDigit(input, 1);
			list[2] = getDigit(input, 2);
			list[3] = getDigit(input, 3);
			//display 4 digits here
			return list;
		}catch(Exception e){
		Debug.Log(e.ToString());
		return list;
		}
	}
	public Texture[] showTurn(string input) {
	//carry out mod here. May need to increase array size
	Texture[] list = new Texture[2];
	try{
	list[0] = getDigit(input, 0);
	list[1] = getDigit(input, 1);
	//display 2 digits here
	return list;
	}catch(Exception e){
		Debug.Log(e.ToString());
		return list;
	}
	}
	/// <summary>
	/// Any character that isn't 1 to 9, such as a minus sign, or an index past the end of the
	/// string, shows as digit0. For example, -5 formatted "D4" is "-0005", and its first place
	/// shows 0.
	/// </summary>
	public Texture getDigit(string input, int startIndex) {
		try{
		switch (input.Substring(startIndex, 1)) {
			case "1":
			return digit1;
			case "2":
			return digit2;
			case "3":
			return digit3;
			case "4":
			return digit4;
			case "5":
			return digit5;
			case "6":
			return digit6;
			case "7":
			return digit7;
			case "8":
			return digit8;
			case "9":
			return digit9;
			default:
			return digit0;
			}
		}catch(Exception e){
			Debug.Log(e.ToString());
			return digit0;
		}
	}
	//thanks http://answers.unity3d.com/questions/136619/waitforseconds-within-function.html
	private IEnumerator WaitiSecondsBeforePlayerControlReenable(int i) {
		Debug.Log ("Before Waiting " + i + " seconds");
		yield return new WaitForSeconds(i);
		disablePlayerControls = false;
		Debug.Log ("After Waiting " + i + " Seconds");
	}
	//function to overlay attachments in-game, eg showing watermark or stamp.
	public Texture AddWatermark(Texture2D background, Texture2D watermark)
	{
		int startx =0;
		// Texture y counts from the bottom, so this start row puts the watermark in a band along
		// the top edge of the background.
		int starty = background.height - watermark.height;
		
		for(int x =startx; x < background.width; x++)
		{
			for(int y=starty; y < background.height; y++)
			{
				Color bgColor = background.GetPixel(x, y);
				Color wmColor = watermark.GetPixel(x - startx, y - starty);
				
				// The blend uses the watermark's alpha: 0 keeps the background pixel and 1
				// replaces it.
				Color final_color = Color.Lerp(bgColor, wmColor, wmColor.a/1.0f);
				
				background.SetPixel(x,y,final_color);
			}
		}
		
		// SetPixel changes stay CPU-side until Apply uploads them. The background is changed in
		// place, must be readable, and is returned as-is.
		background.Apply();
		
		return background;
	}
	public void clearTargetIndicators () {
		List<Unit> uTempArray = getAIPlayerUnits ();
		foreach (Unit oUnit in uTempArray) {
			oUnit.bShowTargetIndicator = false;
		}
	}
	public void Save() {
		List<Unit> uTempArrayAI = getAIPlayerUnits ();
		List<Unit> uTempArrayP = getPlayerUnits ();
		// Each save overwrites the single save file under persistentDataPath.
		string path = Application.persistentDataPath + "/savedata.txt";
		string dataString = string.Empty;
		// The header line is H|battle|playerfaction|playerVP|aiVP|turn|, with fields separated by
		// "|".
		dataString =
			"H|"+oStartGameParameters.battleToLoad+"|" +
				oStartGameParameters.playerfaction + "|"+ this.playerVPTotal + "|" + this.playerAIVPTotal + "|" + this.turn + "|" +
				"\n";
		// Each unit line is D|name|strength|tile name|rotation|turns to wait|fired. AI units are
		// written first, then player units. The rotation goes out as the quaternion's default
		// string, which uses commas and not "|".
		foreach (Unit uTempUnit in uTempArrayAI) {
				//this is the save string. It would LOOK really long, but its intentionally sparse or sketchy
						 
						dataString =
						dataString + "D|" + uTempUnit.gameObject.name + "|" + uTempUnit.strength+ "|" + uTempUnit.localTile.gameObject.name +
								"|" + uTempUnit.transform.rotation + "|" + uTempUnit.turnsToWaitUntilNextMove + "|" + uTempUnit.fired +"\n";

				}
		foreach (Unit uTempUnit in uTempArrayP) {
			//this is the save string. It would LOOK really long, but its intentionally sparse or sketchy
			
			dataString =
				dataString + "D|" + uTempUnit.gameObject.name + "|" + uTempUnit.strength+ "|" + uTempUnit.localTile.gameObject.name +
					"|" + uTempUnit.transform.rotation + "|" + uTempUnit.turnsToWaitUntilNextMove + "|" + uTempUnit.fired +"\n";
			
		}
		
		File.WriteAllText (path, dataString);
		// This flag shows the saved label next to the save button, and nothing here clears it.
		bSavedGraphic = true;
	}	
}
