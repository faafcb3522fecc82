/*
 * Draws the main menu with Unity's immediate-mode GUI and fills a shared StartGameParameters
 * object before loading the "Field" scene. OnGUI rebuilds every screen on each call from a few
 * flags: a non-empty battleToLoad switches to the faction picker, bSandboxMenu switches to the
 * custom-battle editor, and showAbout, showBattles1, showBattles2 and showLoading choose the panel
 * drawn over them. Start seeds the editor defaults and starts the music. MapSelectedIndicator
 * swaps which battle button looks pressed, NewBattle clears carried progress, and showCount with
 * getDigit turns counts into digit textures. The roll methods supply the random values used by the
 * editor's randomize button.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using System.IO;
public class MenuManager : MonoBehaviour
{
	
	/// <summary>
	/// Button faces for the faction picker. The plain ones are drawn normally, and the Clicked ones
	/// replace them once pressed. Choosing a battle reassigns both loadCoalition and
	/// loadCoalitionClicked to one of the nation textures, so the coalition-side button shows that
	/// battle's nation.
	/// </summary>
	public Texture loadCoalition;
	public Texture loadFrance;
	public Texture loadUK;
	public Texture loadAustria;
	public Texture loadRussia;
	public Texture loadPrussia;
	public Texture loadCoalitionClicked;
	public Texture loadFranceClicked;
	public Texture loadUKClicked;
	public Texture loadAustriaClicked;
	public Texture loadRussiaClicked;
	public Texture loadPrussiaClicked;
	public Texture btnHowToPlay;
	public Texture btnAbout;
	public Texture btnQuit;
	public Texture aboutGraphic;
	public Texture title;
	public Texture music;
	public Texture noMusic;
	public Texture FranceFlag;
	public Texture CoalitionFlag;
	public Texture loadingGraphic;
	public Texture aboutDescription;
	public Texture aboutDescriptionBackground;
	public Texture tCoalitionMovePhase;
	public Texture tCoalitionMeleePhase;
	public Texture tCoalitionFirePhase;
	public Texture tFranceMovePhase;
	public Texture tFranceMeleePhase;
	public Texture tFranceFirePhase;
	public Texture tPlayerMovePhase;
	public Texture tPlayerFirePhase;
	public Texture tAIFirePhase;
	public Texture tAIMovePhase;
	public Texture tBattlesMenu;
	public Texture tArcola;
	public Texture tMarengo;
	public Texture tFriedland;
	public Texture tLigny;
	public Texture tHougoumont;
	public Texture tRandom;
	public Texture tTelnitz;
	public Texture tBorodino;
	public Texture tLoad;
	public Texture tQuatreBras;
	public Texture tPressedArcola;
	public Texture tPressedMarengo;
	public Texture tPressedFriedland;
	public Texture tPressedLigny;
	public Texture tPressedHougoumont;
	public Texture tPressedRandom;
	public Texture tPressedTelnitz;
	public Texture tPressedBorodino;
	public Texture tPressedLoad;
	/// <summary>
	/// The battle list draws these nine tShowing fields, not the plain or pressed fields directly.
	/// MapSelectedIndicator points each one at its plain or pressed texture, so the selection look
	/// is kept here and not in the button code.
	/// </summary>
	public Texture tShowingArcola;
	public Texture tShowingMarengo;
	public Texture tShowingFriedland;
	public Texture tShowingLigny;
	public Texture tShowingHougoumont;
	public Texture tShowingRandom;
	public Texture tShowingTelnitz;
	public Texture tShowingBorodino;
	public Texture tShowingLoad;
	public Texture tBack;
	public Texture tFullVersion;
	public Texture tRight;
	public Texture tCustMapSizeShow;
	public Texture tCustMapSize8;
	public Texture tCustMapSize10;
	public Texture tCustMapSize12;
	public Texture tCustMapsize16;
	public Texture tCustMapTypeShow;
	public Texture tCustMapTypeField;
	public Texture tCustMaptypeTown;
	public Texture tCustMapTypeHill;
	public Texture tCustMapTypeRiver;
	public Texture tCustMapSubtract;
	public Texture tCustMapTree;
	public Texture tCustMapHouseObstacle;
	public Texture tCustMapGarrison;
	public Texture tCustMapHill;
	public Texture tCustMapBridge;
	public Texture tCustMapAdd;
	/// <summary>
	/// Both indices start at 0 here, but Start sets them to 1, and OnGUI wraps them back to 1 after
	/// their last value.
	/// </summary>
	public int iCustMapSizeIndex=0;
	public int iCustMapTypeIndex=0;
	public int iCustMapRiverCount;
	public int iCustMapTownCount;
	public int iCustMapHillCount;
	public int iCustMapTreeCount;
	public int iCustMapHouseObstacleCount;
	public int iCustMapShowingCount;
	/// <summary>
	/// Faction indices map 5 to France, 4 to Britain, 3 to Austria and 2 to Russia. Any other value
	/// becomes Prussia, and the index is rewritten to 1.
	/// </summary>
	public int iCustPlayerFactionIndex;
	public int iCustAIFactionIndex;
	public int iCustMapSpecial;
	/// <summary>
	/// Unit counts for the custom battle. OnGUI keeps infantry within 0 to 8 minus militia and the
	/// other counts within 0 to 4, wrapping to 0 when a count goes past its limit.
	/// </summary>
	public int iCustMapPlayerInf;
	public int iCustMapPlayerCav;
	public int iCustMapPlayerArt;
	public int iCustMapPlayerScl;
	public int iCustMapPlayerMil;
	public int iCustMapAIInf;
	public int iCustMapAICav;
	public int iCustMapAIArt;
	public int iCustMapAIScl;
	public int iCustMapAIMil;
	public bool showAbout;
	public bool showLoading;
	public bool showHowToPlay;
	public bool showBattles1;
	public bool showBattles2;
	public bool bSandboxMenu;
	public AudioClip menuTrack;
	public Texture franceVictoryImage;
	public Texture coalitionVictoryImage;
	public Texture franceDefeatImage;
	public Texture coalitionDefeatImage;
	public Texture PatreonImage;
	/// <summary>
	/// Empty means no battle is chosen, and OnGUI shows the title-screen buttons. Any other value
	/// switches to the faction picker or, with bSandboxMenu set, to the editor.
	/// </summary>
	public string battleToLoad;
	public string sCustMapType;
	public string sCustMapPlayerFaction;
	public string sCustMapAIFaction;
	/// <summary>
	/// Carries every choice made here into the Field scene. OnGUI also reads its playMusic flag on
	/// each call.
	/// </summary>
	public StartGameParameters oStartGameParameters;
	/// <summary>
	/// Nothing in this class changes it. While it is true, Borodino, Telnitz and Random are not
	/// drawn, the load button sits on row 2 and the full-version button is drawn.
	/// </summary>
	private bool bDemo=true;
	AudioSource oAudio;
	/// <summary>
	/// Digit textures returned by getDigit. digit0 also stands for any character that is not 1 to
	/// 9.
	/// </summary>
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
	public Texture tCustMapTreeDigit1;
	public Texture tCustMapTreeDigit2;
	public Texture tCustMapHouseObstacleDigit;
	public Texture tCustMapSpecialDigit;
	public Texture tCustMapFranceSpecial;
	public Texture tCustMapAustriaSpecial;
	public Texture tCustMapBritainSpecial;
	public Texture tCustMapPrussiaSpecial;
	public Texture tCustMapRussiaSpecial;
	public Texture tCustMapRussiaMilitia;
	public Texture tCustMapPrussiaMilitia;
	public Texture tCustMapSpecialPlayerShow;
	public Texture tCustMapMilitiaPlayerShow;
	public Texture tCustMapSpecialAIShow;
	public Texture tCustMapMilitiaAIShow;
	public Texture tCustMapInf;
	public Texture tCustMapCav;
	public Texture tCustMapArt;
	public Texture tCustMapFranceFlag;
	public Texture tCustMapAustriaFlag;
	public Texture tCustMapBritainFlag;
	public Texture tCustMapPrussiaFlag;
	public Texture tCustMapRussiaFlag;
	public Texture tCustMapPlayerFlag;
	public Texture tCustMapAIFlag;
	public Texture tYou;
	public Texture tAI;
	/// <summary>
	/// Cached digit faces for each unit count. Start sets them once so they are not null on the
	/// first draw, and the editor refreshes them from the counts on every pass.
	/// </summary>
	public Texture tCustMapPlayerInfDigit;
	public Texture tCustMapPlayerCavDigit;
	public Texture tCustMapPlayerArtDigit;
	public Texture tCustMapPlayerSclDigit;
	public Texture tCustMapPlayerMilDigit;
	public Texture tCustMapAIInfDigit;
	public Texture tCustMapAICavDigit;
	public Texture tCustMapAIArtDigit;
	public Texture tCustMapAISclDigit;
	public Texture tCustMapAIMilDigit;
	public Texture tCustMapRandomize;
	public Texture tCustMapStart;
	void Start()
	{
		// Expects an AudioSource on the same GameObject. The menu track loops from the first
		// frame.
		oAudio = this.gameObject.GetComponent<AudioSource>();
		oAudio.clip = menuTrack;
		oAudio.loop = true;
		oAudio.Play();
		// Every battle button starts with its unpressed face.
		tShowingArcola = tArcola;
		tShowingMarengo = tMarengo;
		tShowingFriedland = tFriedland;
		tShowingLigny = tLigny;
		tShowingHougoumont = tHougoumont;
		tShowingRandom = tRandom;
		tShowingTelnitz = tTelnitz;
		tShowingBorodino = tBorodino;
		tShowingLoad = tLoad;
		// Editor defaults are an 8x8 field map with France for the player, and two sides of four
		// infantry, two cavalry and one artillery each.
		tCustMapSizeShow = tCustMapSize8;
		tCustMapTypeShow = tCustMapTypeField;
		iCustMapSizeIndex = 1;
		iCustMapTypeIndex = 1;
		iCustPlayerFactionIndex = 5;
		sCustMapPlayerFaction = "France";
		iCustAIFactionIndex = 2;
		sCustMapAIFaction = "Russia";
		tCustMapPlayerFlag = tCustMapFranceFlag;
		tCustMapAIFlag = tCustMapPrussiaFlag;
		tCustMapSpecialPlayerShow = tCustMapFranceSpecial;
		tCustMapSpecialAIShow = tCustMapPrussiaSpecial;
		iCustMapPlayerInf = 4;
		iCustMapPlayerCav = 2;
		iCustMapPlayerArt = 1;
		iCustMapPlayerScl = 0;
		iCustMapAIInf = 4;
		iCustMapAICav = 2;
		iCustMapAIArt = 1;
		iCustMapAIScl = 0;
		// Index 1 of showCount is the ones digit of the padded string. For example, 4 becomes
		// "04", which gives digit4.
		tCustMapPlayerInfDigit = showCount(iCustMapPlayerInf.ToString("D2"))[1];
		tCustMapPlayerCavDigit = showCount(iCustMapPlayerCav.ToString("D2"))[1];
		tCustMapPlayerArtDigit = showCount(iCustMapPlayerArt.ToString("D2"))[1];
		tCustMapPlayerSclDigit = showCount(iCustMapPlayerScl.ToString("D2"))[1];
		tCustMapAIInfDigit = showCount(iCustMapAIInf.ToString("D2"))[1];
		tCustMapAICavDigit = showCount(iCustMapAICav.ToString("D2"))[1];
		tCustMapAIArtDigit = showCount(iCustMapAIArt.ToString("D2"))[1];
		tCustMapAISclDigit = showCount(iCustMapAIScl.ToString("D2"))[1];
	}
	
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event. The wrap checks and
	/// derived textures below therefore run after every button test, leaving the state in range
	/// whichever event carried the press. Later GUI calls paint over earlier ones, so the order of
	/// the blocks sets what is on top.
	/// </summary>
	void OnGUI ()
	{	
		if (battleToLoad.Length > 0) {
			// A blank full-screen box covers the title art while a battle is chosen.
			GUI.Box (new Rect (0, 0, Screen.width, Screen.height), " ");
			if (bSandboxMenu){
				// Back from the editor clears the choice entirely, which returns to the title
				// buttons rather than to the battle list.
				if (GUI.Button (new Rect (0, 0 * (Screen.height / 8), Screen.width / 4, Screen.height / 8), tBack)) {
					showAbout = false;
					showBattles1 = false;
					showBattles2 = false;
					battleToLoad = string.Empty;
					bSandboxMenu = false;
					MapSelectedIndicator(tArcola,tMarengo,
						tFriedland,tLigny,
						tHougoumont,tRandom,
						tTelnitz,tBorodino,
						tLoad);
				}
				// The size index cycles 1 to 4. Any value outside 2 to 4 falls to the last branch,
				// which resets it to 1 with an 8x8 map. That includes 5 to 8 from the randomize
				// button.
				if (GUI.Button (new Rect (Screen.width / 4, 0 * (Screen.height / 8), Screen.width / 4, Screen.height / 8), tCustMapSizeShow)) {
					iCustMapSizeIndex++;
				}
				if (iCustMapSizeIndex == 4){
					tCustMapSizeShow = tCustMapsize16;
					// Only the 12 and 16 sizes set bLargeMap. The dimensions are rewritten on
					// every pass through the editor, so the parameters match the button face
					// before Start is pressed.
					oStartGameParameters.bLargeMap = true;
					oStartGameParameters.iCustMaphDim = 16;
					oStartGameParameters.iCustMapiDim = 16;
				}
				else if (iCustMapSizeIndex==3){
					tCustMapSizeShow = tCustMapSize12;
					oStartGameParameters.bLargeMap = true;
					oStartGameParameters.iCustMaphDim = 12;	
					oStartGameParameters.iCustMapiDim = 12;
				}
				else if (iCustMapSizeIndex==2){
					tCustMapSizeShow = tCustMapSize10;
					oStartGameParameters.bLargeMap = false;
					oStartGameParameters.iCustMaphDim = 10;	
					oStartGameParameters.iCustMapiDim = 10;
				}
				else{
					tCustMapSizeShow = tCustMapSize8;
					oStartGameParameters.bLargeMap = false;
					oStartGameParameters.iCustMaphDim = 8;	
					oStartGameParameters.iCustMapiDim = 8;
					iCustMapSizeIndex = 1;
				}
				if (GUI.Button (new Rect (2 * (Screen.width / 4), 0 * (Screen.height / 8), Screen.width / 4, Screen.height / 8), tCustMapTypeShow)) {
					iCustMapTypeIndex++;
				}
				// The type index cycles through Field, River and Town. Any other value, including
				// 0, becomes Field at index 1.
				if (iCustMapTypeIndex == 3){
					tCustMapTypeShow = tCustMaptypeTown;
					sCustMapType="Town";
				}
				else if (iCustMapTypeIndex==2){
					tCustMapTypeShow = tCustMapTypeRiver;
					sCustMapType="River";
				}
				else{
					tCustMapTypeShow = tCustMapTypeField;
					sCustMapType="Field";
					iCustMapTypeIndex = 1;
				}
				// The special-count button, its digit and iCustMapSpecial are updated only when
				// the map is not a Field.
				if (sCustMapType=="Town" || sCustMapType == "Hill" || sCustMapType == "River"){
					
					if (sCustMapType == "River"){
						if (GUI.Button(new Rect(2*(Screen.width/4)+Screen.width/12,1*(Screen.height/8),Screen.width/12,Screen.height/8),tCustMapBridge)){
							// Bridges cycle 1 to 4. The count stays 0 until the first press, so a
							// fresh River map shows 0.
							iCustMapRiverCount++;
							
							if (iCustMapRiverCount>4){
								iCustMapRiverCount=1;
							}
						}
						tCustMapSpecialDigit = showCount(iCustMapRiverCount.ToString("D2"))[1];
						iCustMapSpecial = iCustMapRiverCount;
					}
					
					if (sCustMapType == "Hill"){
						if (GUI.Button(new Rect(2*(Screen.width/4)+Screen.width/12,1*(Screen.height/8),Screen.width/12,Screen.height/8),tCustMapHill)){
							iCustMapHillCount++;
							if (iCustMapHillCount > 2){
								iCustMapHillCount=1;
							}
						}
						tCustMapSpecialDigit = showCount(iCustMapHillCount.ToString("D2"))[1];
						iCustMapSpecial = iCustMapHillCount;
					}
					if (sCustMapType == "Town"){
						// The garrison count cycles 1 to 4 like the bridges, and it keeps its own
						// counter, so switching type keeps each value.
						if (GUI.Button(new Rect(2*(Screen.width/4)+Screen.width/12,1*(Screen.height/8),Screen.width/12,Screen.height/8),tCustMapGarrison)){
							iCustMapTownCount++;
							if (iCustMapTownCount>4){
								iCustMapTownCount = 1;
							}
						}
						tCustMapSpecialDigit = showCount(iCustMapTownCount.ToString("D2"))[1];
						iCustMapSpecial = iCustMapTownCount;
					}
					GUI.DrawTexture(new Rect(2*(Screen.width/4)+2*(Screen.width/12),1*(Screen.height/8),Screen.width/12,Screen.height/8),tCustMapSpecialDigit);
				}

				// Trees rise in steps of 5 up to 30 and then wrap to 0. For example, 25 + 5 = 30
				// stays, while 30 + 5 = 35 becomes 0. A randomized value can be any number from 0
				// to 30.
				if (GUI.Button (new Rect (2*(Screen.width/4)+3*(Screen.width/12), 1*(Screen.height/8), Screen.width/12, Screen.height / 8), tCustMapTree)) {
					iCustMapTreeCount = iCustMapTreeCount+5;
				}
				if (iCustMapTreeCount > 30){
					iCustMapTreeCount=0;
				}
				// The tree count shows both digits; for example, 25 gives "25", which draws digit2
				// and then digit5. The other counts show only the ones digit.
				tCustMapTreeDigit1 = showCount(iCustMapTreeCount.ToString("D2"))[0];
				tCustMapTreeDigit2 = showCount(iCustMapTreeCount.ToString("D2"))[1];
				GUI.DrawTexture(new Rect(2*(Screen.width/4)+4*(Screen.width/12), 1*(Screen.height/8), Screen.width / 15, Screen.height / 8),tCustMapTreeDigit1);
				GUI.DrawTexture(new Rect(2*(Screen.width/4)+5*(Screen.width/12), 1*(Screen.height/8), Screen.width / 15, Screen.height / 8),tCustMapTreeDigit2);
				if (GUI.Button (new Rect (2*(Screen.width/4)+3*(Screen.width/12), 2*(Screen.height/8), Screen.width/12, Screen.height / 8), tCustMapHouseObstacle)) {
					iCustMapHouseObstacleCount++;
				}
				// House obstacles cycle 0 to 4. A randomized value of 5 to 8 is wrapped to 0 here
				// on the next pass.
				if (iCustMapHouseObstacleCount>4){
					iCustMapHouseObstacleCount=0;
				}

				tCustMapHouseObstacleDigit = showCount(iCustMapHouseObstacleCount.ToString("D2"))[1];
				GUI.DrawTexture(new Rect(2*(Screen.width/4)+4*(Screen.width/12), 2*(Screen.height/8), Screen.width / 15, Screen.height / 8),tCustMapHouseObstacleDigit);
				// Start copies the editor values into oStartGameParameters and loads the Field
				// scene as a "Random" battle. The map size and bLargeMap were already written by
				// the size block above.
				if (GUI.Button (new Rect (3*(Screen.width/4), 3*(Screen.height/8), Screen.width/4, Screen.height / 8), tCustMapStart)) {
					// Keeps the parameters component and its GameObject alive across the scene
					// switch, so the values set next survive it.
					DontDestroyOnLoad (oStartGameParameters);
					{
						oStartGameParameters.iCustMapTreeCount = iCustMapTreeCount;
						oStartGameParameters.iCustMapHouseCount = iCustMapHouseObstacleCount;
						oStartGameParameters.sCustMapType = sCustMapType;
						oStartGameParameters.iCustMapSpecial = iCustMapSpecial;
						oStartGameParameters.playerfaction = sCustMapPlayerFaction;
						oStartGameParameters.tPlayerMovePhase = tPlayerMovePhase;
						oStartGameParameters.tPlayerMeleePhase = tFranceMeleePhase;
						oStartGameParameters.tPlayerFirePhase = tPlayerFirePhase;
						oStartGameParameters.iCustMapPlayerInf = iCustMapPlayerInf;
						oStartGameParameters.iCustMapPlayerArt = iCustMapPlayerArt;
						oStartGameParameters.iCustMapPlayerCav = iCustMapPlayerCav;
						oStartGameParameters.iCustMapPlayerScl = iCustMapPlayerScl;
						oStartGameParameters.iCustMapPlayerMil = iCustMapPlayerMil;
						oStartGameParameters.iCustMapAIInf = iCustMapAIInf;
						oStartGameParameters.iCustMapAIArt = iCustMapAIArt;
						oStartGameParameters.iCustMapAICav = iCustMapAICav;
						oStartGameParameters.iCustMapAIScl = iCustMapAIScl;
						oStartGameParameters.iCustMapAIMil = iCustMapAIMil;
						oStartGameParameters.AIfaction = sCustMapAIFaction;
						oStartGameParameters.tAIMovePhase = tAIMovePhase;
						oStartGameParameters.tAIMeleePhase = tCoalitionMeleePhase;
						oStartGameParameters.tAIFirePhase = tAIFirePhase;
						oStartGameParameters.battleToLoad = "Random";
						oStartGameParameters.AIFlag = tCustMapAIFlag;
						oStartGameParameters.playerFlag = tCustMapPlayerFlag;


						// LoadScene takes effect at the next frame. The flags below are therefore
						// still set, and the loading graphic shows in the meantime.
						SceneManager.LoadScene ("Field");
						showAbout = false;
						showBattles1 = false;
						showBattles2 = false;
						bSandboxMenu = false;
						showLoading = true;
					}
				}
				// Randomize writes raw rolls, and the checks in this pass and the next pull them
				// into range. A size of 5 to 8 becomes 8x8, a faction of 6 becomes Prussia, and
				// infantry above the militia cap becomes 0. Map type, militia and the special
				// count are not rolled. Each roll sleeps 10 ms, so one press holds the frame for
				// at least 130 ms.
				if (GUI.Button (new Rect (3*(Screen.width/4), 5*(Screen.height/8), Screen.width/4, Screen.height / 8), tCustMapRandomize)) {
					iCustMapSizeIndex = rollD8();
					iCustMapTreeCount = rollD30();
					iCustMapHouseObstacleCount = rollD8();
					iCustPlayerFactionIndex = rollD6();
					iCustMapPlayerInf = rollD8();
					iCustMapPlayerCav = rollD4();
					iCustMapPlayerArt = rollD4();
					iCustMapPlayerScl = rollD4();
					iCustAIFactionIndex = rollD6();
					iCustMapAIInf = rollD8();
					iCustMapAICav = rollD4();
					iCustMapAIArt = rollD4();
					iCustMapAIScl = rollD4();
				}
				// Pressing the flag steps the player faction. The index is resolved to a faction
				// further down in the same pass.
				if (GUI.Button (new Rect (0, 2*(Screen.height/8), (Screen.width/12), Screen.height / 8), tCustMapPlayerFlag)) {
					iCustPlayerFactionIndex++;
				}
				GUI.DrawTexture(new Rect(0, 1*(Screen.height / 8)+Screen.height/40,Screen.width / 5, Screen.height/10), tYou);
				if (GUI.Button(new Rect(0,3*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapInf)){
					iCustMapPlayerInf++;
				}
				// Infantry plus militia is held to 8. For example, with 3 militia the limit is 8 -
				// 3 = 5, so pressing at 5 gives 6, which wraps to 0.
				if (iCustMapPlayerInf > (8 - iCustMapPlayerMil)){
					iCustMapPlayerInf = 0;
				}
				tCustMapPlayerInfDigit = showCount(iCustMapPlayerInf.ToString("D2"))[1];

				if (GUI.Button(new Rect(0,4*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapCav)){
					iCustMapPlayerCav++;
				}
				if (iCustMapPlayerCav > 4){
					iCustMapPlayerCav = 0;
				}
				tCustMapPlayerCavDigit = showCount(iCustMapPlayerCav.ToString("D2"))[1];

				if (GUI.Button(new Rect(0,5*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapArt)){
					iCustMapPlayerArt++;
				}
				if (iCustMapPlayerArt > 4){
					iCustMapPlayerArt = 0;
				}
				tCustMapPlayerArtDigit = showCount(iCustMapPlayerArt.ToString("D2"))[1];

				if (GUI.Button(new Rect(0,6*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapSpecialPlayerShow)){
					iCustMapPlayerScl++;
				}
				if (iCustMapPlayerScl > 4){
					iCustMapPlayerScl = 0;
				}
				tCustMapPlayerSclDigit = showCount(iCustMapPlayerScl.ToString("D2"))[1];
				// Only factions whose name contains "Pru" or "Rus" get a militia button. For the
				// others, militia is forced to 0, which restores the infantry cap of 8. The
				// faction string here still holds the value set on the previous pass, because the
				// index is resolved below.
				if ((sCustMapPlayerFaction.Contains("Pru")||sCustMapPlayerFaction.Contains("Rus"))){
					if (GUI.Button(new Rect(0,7*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapMilitiaPlayerShow)){
						iCustMapPlayerMil++;
					}
					if (iCustMapPlayerMil > 4){
						iCustMapPlayerMil = 0;
					}
					tCustMapPlayerMilDigit = showCount(iCustMapPlayerMil.ToString("D2"))[1];
				}
				else{
					iCustMapPlayerMil = 0;
				}
		
				GUI.DrawTexture(new Rect(1*(Screen.width / 12), 3*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapPlayerInfDigit);
				GUI.DrawTexture(new Rect(1*(Screen.width / 12), 4*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapPlayerCavDigit);
				GUI.DrawTexture(new Rect(1*(Screen.width / 12), 5*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapPlayerArtDigit);
				GUI.DrawTexture(new Rect(1*(Screen.width / 12), 6*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapPlayerSclDigit);
				if ((sCustMapPlayerFaction.Contains("Pru")||sCustMapPlayerFaction.Contains("Rus"))){
					GUI.DrawTexture(new Rect(1*(Screen.width / 12), 7*(Screen.height/8),
					                         Screen.width / 12, Screen.height / 8),tCustMapPlayerMilDigit);
				}

				// Britain, Austria and France leave the militia face unchanged, but it is not
				// drawn for them.
				if (iCustPlayerFactionIndex==5){
					tCustMapPlayerFlag = tCustMapFranceFlag;
					sCustMapPlayerFaction="France";
					tCustMapSpecialPlayerShow = tCustMapFranceSpecial;
				}
				else if (iCustPlayerFactionIndex==4){
					tCustMapPlayerFlag = tCustMapBritainFlag;
					sCustMapPlayerFaction="Britain";
					tCustMapSpecialPlayerShow = tCustMapBritainSpecial;
				}
				else if (iCustPlayerFactionIndex==3){
					tCustMapPlayerFlag = tCustMapAustriaFlag;
					sCustMapPlayerFaction="Austria";
					tCustMapSpecialPlayerShow = tCustMapAustriaSpecial;
				}
				else if (iCustPlayerFactionIndex==2){
					tCustMapPlayerFlag = tCustMapRussiaFlag;
					sCustMapPlayerFaction="Russia";
					tCustMapSpecialPlayerShow = tCustMapRussiaSpecial;
					tCustMapMilitiaPlayerShow = tCustMapRussiaMilitia;
				}
				else{
					tCustMapPlayerFlag = tCustMapPrussiaFlag;
					sCustMapPlayerFaction="Prussia";
					tCustMapSpecialPlayerShow = tCustMapPrussiaSpecial;
					tCustMapMilitiaPlayerShow = tCustMapPrussiaMilitia;
					iCustPlayerFactionIndex = 1;
				}

				// If the AI shares the player's faction, the AI index is stepped once, as if its
				// flag were pressed. For example, player France at 5 and AI at 5 gives AI 6, which
				// the chain below turns into Prussia at 1. A clash that remains after the step is
				// caught on the next pass.
				bool sameFactionOverride = false;
				if (iCustAIFactionIndex == iCustPlayerFactionIndex){
					sameFactionOverride = true;
				}
				if (GUI.Button (new Rect (Screen.width/4, 2*(Screen.height/8), (Screen.width/12), Screen.height / 8), tCustMapAIFlag) || sameFactionOverride) {
					iCustAIFactionIndex++;
					sameFactionOverride = false;
				}
				if (iCustAIFactionIndex==5){
					tCustMapAIFlag = tCustMapFranceFlag;
					sCustMapAIFaction="France";
					tCustMapSpecialAIShow = tCustMapFranceSpecial;
				}
				else if (iCustAIFactionIndex==4){
					tCustMapAIFlag = tCustMapBritainFlag;
					sCustMapAIFaction="Britain";
					tCustMapSpecialAIShow = tCustMapBritainSpecial;
				}
				else if (iCustAIFactionIndex==3){
					tCustMapAIFlag = tCustMapAustriaFlag;
					sCustMapAIFaction="Austria";
					tCustMapSpecialAIShow = tCustMapAustriaSpecial;
				}
				else if (iCustAIFactionIndex==2){
					tCustMapAIFlag = tCustMapRussiaFlag;
					sCustMapAIFaction="Russia";
					tCustMapSpecialAIShow = tCustMapRussiaSpecial;
					tCustMapMilitiaAIShow = tCustMapRussiaMilitia;
				}
				else{
					tCustMapAIFlag = tCustMapPrussiaFlag;
					sCustMapAIFaction="Prussia";
					tCustMapSpecialAIShow = tCustMapPrussiaSpecial;
					tCustMapMilitiaAIShow = tCustMapPrussiaMilitia;
					iCustAIFactionIndex = 1;
				}

				GUI.DrawTexture(new Rect(1*(Screen.width / 4), 1*(Screen.height / 8)+Screen.height/40,Screen.width / 5, Screen.height/10), tAI);
				if (GUI.Button(new Rect(1*(Screen.width / 4),3*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapInf)){
					iCustMapAIInf++;
				}
				// The AI column follows the same rules as the player column: infantry is capped at
				// 8 minus militia, and the other counts at 4.
				if (iCustMapAIInf > (8 - iCustMapAIMil)){
					iCustMapAIInf = 0;
				}
				tCustMapAIInfDigit = showCount(iCustMapAIInf.ToString("D2"))[1];

				if (GUI.Button(new Rect(1*(Screen.width / 4),4*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapCav)){
					iCustMapAICav++;
				}	 
				if (iCustMapAICav > 4){
					iCustMapAICav = 0;
				}
				tCustMapAICavDigit = showCount(iCustMapAICav.ToString("D2"))[1];

				if (GUI.Button(new Rect(1*(Screen.width / 4),5*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapArt)){
					iCustMapAIArt++;
				}
				if (iCustMapAIArt > 4){
					iCustMapAIArt = 0;
				}
				tCustMapAIArtDigit = showCount(iCustMapAIArt.ToString("D2"))[1];

				if (GUI.Button(new Rect(1*(Screen.width / 4),6*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapSpecialAIShow)){
					iCustMapAIScl++;
				}
				if (iCustMapAIScl > 4){
					iCustMapAIScl = 0;
				}
				tCustMapAISclDigit = showCount(iCustMapAIScl.ToString("D2"))[1];
				// The militia check reads the AI faction string from the previous pass, as in the
				// player column.
				if ((sCustMapAIFaction.Contains("Pru")||sCustMapAIFaction.Contains("Rus"))){
					if (GUI.Button(new Rect(1*(Screen.width / 4),7*(Screen.height/8), Screen.width / 12, Screen.height / 8),tCustMapMilitiaAIShow)){
						iCustMapAIMil++;
					}
					if (iCustMapAIMil > 4){
						iCustMapAIMil = 0;
					}
					tCustMapAIMilDigit = showCount(iCustMapAIMil.ToString("D2"))[1];
				}
				else{
					iCustMapAIMil = 0;
				}
				GUI.DrawTexture(new Rect((Screen.width / 12)+(Screen.width / 4), 3*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapAIInfDigit);
				GUI.DrawTexture(new Rect((Screen.width / 12)+(Screen.width / 4), 4*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapAICavDigit);
				GUI.DrawTexture(new Rect((Screen.width / 12)+(Screen.width / 4), 5*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapAIArtDigit);
				GUI.DrawTexture(new Rect((Screen.width / 12)+(Screen.width / 4), 6*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapAISclDigit);
				if ((sCustMapAIFaction.Contains("Pru")||sCustMapAIFaction.Contains("Rus"))){
					GUI.DrawTexture(new Rect((Screen.width / 12)+(Screen.width / 4), 7*(Screen.height/8),Screen.width / 12, Screen.height / 8),tCustMapAIMilDigit);
				}
			}
			else{
			// In the faction picker, the left button plays the coalition side against France and
			// the next button plays France against the coalition. Both copy the battle name and
			// the phase textures for each side, then load the Field scene.
			if (GUI.Button (new Rect (0, (2 * Screen.height / 3), (Screen.width / 5), (Screen.height / 3)), loadCoalition)) {
				DontDestroyOnLoad (oStartGameParameters);
				{
					oStartGameParameters.playerfaction = "Coalition";
					oStartGameParameters.tPlayerMovePhase = tCoalitionMovePhase;
					oStartGameParameters.tPlayerMeleePhase = tCoalitionMeleePhase;
					oStartGameParameters.tPlayerFirePhase = tCoalitionFirePhase;
					oStartGameParameters.AIfaction = "France";
					oStartGameParameters.tAIMovePhase = tFranceMovePhase;
					oStartGameParameters.tAIMeleePhase = tFranceMeleePhase;
					oStartGameParameters.tAIFirePhase = tFranceFirePhase;
					oStartGameParameters.battleToLoad = battleToLoad;
					SceneManager.LoadScene ("Field");
					// Swapping to the Clicked face marks the press while the scene loads.
					loadCoalition = loadCoalitionClicked;
					showAbout = false;
					showBattles1 = false;
					showBattles2 = false;
					showLoading = true;
				}
			}
			if (GUI.Button (new Rect ((Screen.width / 5), (2 * Screen.height / 3), (Screen.width / 5), (Screen.height / 3)), loadFrance)) {
				DontDestroyOnLoad (oStartGameParameters);
				{
					oStartGameParameters.playerfaction = "France";
					oStartGameParameters.tPlayerMovePhase = tFranceMovePhase;
					oStartGameParameters.tPlayerMeleePhase = tFranceMeleePhase;
					oStartGameParameters.tPlayerFirePhase = tFranceFirePhase;
					oStartGameParameters.AIfaction = "Coalition";
					oStartGameParameters.tAIMovePhase = tCoalitionMovePhase;
					oStartGameParameters.tAIMeleePhase = tCoalitionMeleePhase;
					oStartGameParameters.tAIFirePhase = tCoalitionFirePhase;
					oStartGameParameters.battleToLoad = battleToLoad;
					SceneManager.LoadScene ("Field");
					loadFrance = loadFranceClicked;
					showAbout = false;
					showBattles1 = false;
					showBattles2 = false;
					showLoading = true;
				}
			}
			}
		} else {
			//SHOWING THE INITIAL TWO OPTIONS
			if (GUI.Button (new Rect (0, (2 * Screen.height / 3), (2 * (Screen.width / 5)), (Screen.height / 3)), tBattlesMenu)) {
				// The battles button toggles the list and clears any choice. It spans two fifths
				// of the bottom row, where the faction buttons later sit.
				showAbout = false;
				showBattles1 = !showBattles1; 
				showBattles2 = false; 
				battleToLoad = string.Empty;
			}
		}
		// The external-link, about and quit buttons share the bottom row and are hidden in the
		// editor, which uses the whole screen.
		if (!bSandboxMenu){
			if (GUI.Button (new Rect ((2 * Screen.width / 5), (2 * Screen.height / 3), (Screen.width / 5), (Screen.height / 3)), PatreonImage)) {
				Application.OpenURL ("https://www.patreon.com/join/examplecreator");
			}
			if (GUI.Button (new Rect ((3 * Screen.width / 5), (2 * Screen.height / 3), (Screen.width / 5), (Screen.height / 3)), btnAbout)) {
				showBattles1 = false;
				showBattles2 = false;
				// About toggles itself and closes the battle list. It also clears battleToLoad, so
				// the faction picker goes away.
				showAbout = !showAbout;
				battleToLoad = string.Empty;
			}
			if (GUI.Button (new Rect ((4 * Screen.width / 5), (2 * Screen.height / 3), (Screen.width / 5), (Screen.height / 3)), btnQuit)) {
				Application.Quit ();
			}
		}
		
		// Only one panel is drawn: the about panel takes priority over the battle lists, which
		// take priority over the loading and title images.
		if (showAbout) {			
			GUI.Box (new Rect (0, 0, Screen.width, Screen.height), aboutDescriptionBackground);
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), aboutDescription);
		} 
		else if (showBattles1  && (!bSandboxMenu)) {
			// Back from the list clears the choice and restores every battle face to unpressed.
			if (GUI.Button (new Rect (0, 0 * (Screen.height / 8), Screen.width / 2, Screen.height / 8), tBack)) {
				showAbout = false;
				showBattles1 = false;
				showBattles2 = false;
				battleToLoad = string.Empty;
				bSandboxMenu = false;
				MapSelectedIndicator(tArcola,tMarengo,
					                tFriedland,tLigny,
					                tHougoumont,tRandom,
					                tTelnitz,tBorodino,
					                tLoad);
			}
			// Each battle button records its name and resets progress through NewBattle. It then
			// sets the coalition-side face for that battle and marks itself pressed. The non-empty
			// battleToLoad brings up the faction picker alongside the list on the next pass.
			if (GUI.Button (new Rect (Screen.width / 2, 0 * (Screen.height / 8), (Screen.width / 2 - (Screen.width / 16)), Screen.height / 8), tShowingArcola)) {
				battleToLoad = "Arcola";
				NewBattle ();
				loadCoalition = loadAustria;
				loadCoalitionClicked = loadAustria;
				bSandboxMenu = false;
				MapSelectedIndicator(tPressedArcola,tMarengo,
					                tFriedland,tLigny,
					                tHougoumont,tRandom,
					                tTelnitz,tBorodino,
					                tLoad);
			}
			if (GUI.Button (new Rect (0, 1 * (Screen.height / 8), Screen.width / 2, Screen.height / 8), tShowingMarengo)) {
				battleToLoad = "Marengo";
				NewBattle ();
				loadCoalition = loadAustria;
				loadCoalitionClicked = loadAustria;
				bSandboxMenu = false;
				MapSelectedIndicator(tArcola,tPressedMarengo,
					                tFriedland,tLigny,
					                tHougoumont,tRandom,
					                tTelnitz,tBorodino,
					                tLoad);
			}
			if (GUI.Button (new Rect (0, 2 * (Screen.height / 8), Screen.width / 2, Screen.height / 8), tShowingFriedland)) {
				battleToLoad = "Friedland";
				NewBattle ();
				loadCoalition = loadRussia;
				loadCoalitionClicked = loadRussia;
				bSandboxMenu = false;
				MapSelectedIndicator(tArcola,tMarengo,
					                tPressedFriedland,tLigny,
					                tHougoumont,tRandom,
					                tTelnitz,tBorodino,
					                tLoad);
			}
			if (GUI.Button (new Rect (0, 3 * (Screen.height / 8), Screen.width / 2, Screen.height / 8), tShowingLigny)) {
				battleToLoad = "Ligny";
				NewBattle ();
				loadCoalition = loadPrussia;
				loadCoalitionClicked = loadPrussia;
				bSandboxMenu = false;
				MapSelectedIndicator(tArcola,tMarengo,
					                tFriedland,tPressedLigny,
					                tHougoumont,tRandom,
					                tTelnitz,tBorodino,
					                tLoad);
			}
			if (GUI.Button (new Rect (Screen.width / 2, 3 * (Screen.height / 8), Screen.width / 2 - (Screen.width / 16), Screen.height / 8), tShowingHougoumont)) {
				battleToLoad = "Hougoumont";
				NewBattle ();
				loadCoalition = loadUK;
				loadCoalitionClicked = loadUK;
				bSandboxMenu = false;
				MapSelectedIndicator(tArcola,tMarengo,
					                tFriedland,tLigny,
					                tPressedHougoumont,tRandom,
					                tTelnitz,tBorodino,
					                tLoad);
			}
			if (!bDemo) {
				if (GUI.Button (new Rect (Screen.width / 2, 2 * (Screen.height / 8), Screen.width / 2 - (Screen.width / 16), Screen.height / 8), tShowingBorodino)) {
					battleToLoad = "Borodino";
					NewBattle ();
					// Borodino sets the large map after NewBattle, because NewBattle clears it.
					oStartGameParameters.bLargeMap = true;
					bSandboxMenu = false;
					MapSelectedIndicator(tArcola,tMarengo,
						                tFriedland,tLigny,
						                tHougoumont,tRandom,
						                tTelnitz,tPressedBorodino,
						                tLoad);
				}
				if (GUI.Button (new Rect (Screen.width / 2, (Screen.height / 8), Screen.width / 2 - (Screen.width / 16), Screen.height / 8), tShowingTelnitz)) {
					battleToLoad = "Telnitz";
					NewBattle ();
					loadCoalition = loadAustria;
					loadCoalitionClicked = loadAustria;
					bSandboxMenu = false;
					MapSelectedIndicator(tArcola,tMarengo,
						                tFriedland,tLigny,
						                tHougoumont,tRandom,
						                tPressedTelnitz,tBorodino,
						                tLoad);
				}
			
				// Random opens the custom-battle editor. From the next pass, the top block draws
				// the editor instead of the faction picker, and the list is no longer drawn.
				if (GUI.Button (new Rect (0, (4 * (Screen.height / 8)), (Screen.width / 2), (Screen.height / 8)), tShowingRandom)) {
					battleToLoad = "Random";
					NewBattle ();
					bSandboxMenu = true;
					MapSelectedIndicator(tArcola,tMarengo,
						                tFriedland,tLigny,
						                tHougoumont,tPressedRandom,
						                tTelnitz,tBorodino,
						                tLoad);
					
				}
			}
			
			
			
			// The load button takes the free slot in the right column: row 2 in the demo and row 4
			// otherwise.
			int loadY = 0;
			if (bDemo) {
				loadY = 2;
			} else {
				loadY = 4;
			}

			// Reads the save file in the persistent data folder. With no save file the button does
			// nothing.
			string path = Application.persistentDataPath + "/savedata.txt";
			// Because && short-circuits, File.Exists is checked only on the pass where the button
			// reports a press.
			if (GUI.Button (new Rect ((Screen.width / 2), ((loadY) * (Screen.height / 8)), (Screen.width / 2 - (Screen.width / 16)), Screen.height / 8), tShowingLoad) && File.Exists (path)) {
				using StreamReader reader = new StreamReader(path);
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine();
					Debug.Log("read"+line);
					// Lines are '|'-separated. Only lines starting with "H" are used: field 1 is
					// the battle, field 2 a faction, fields 3 and 4 are scores and field 5 the
					// turn. If several "H" lines exist, the last one wins.
					if (line.Split('|')[0]=="H"){
						battleToLoad = line.Split('|')[1];
						// Loading sets the turn and bLoadedFromPrevious, and it leaves
						// battleToLoad non-empty, so the faction picker appears next.
						oStartGameParameters.iTurn = Convert.ToInt32(line.Split('|')[5]);
						oStartGameParameters.bLoadedFromPrevious = true;
						// Each known battle name marks its own button and the load button as
						// pressed. An unknown name changes no faces but still selects the battle.
						if (battleToLoad == "Arcola") {
							MapSelectedIndicator(tPressedArcola,tMarengo,
								tFriedland,tLigny,
								tHougoumont,tRandom,
								tTelnitz,tBorodino,
								tPressedLoad);
						}
						
						if (battleToLoad == "Marengo") {
							MapSelectedIndicator(tArcola,tPressedMarengo,
								tFriedland,tLigny,
								tHougoumont,tRandom,
								tTelnitz,tBorodino,
								tPressedLoad);
						}
						
						if (battleToLoad == "Friedland") {
							MapSelectedIndicator(tArcola,tMarengo,
								tPressedFriedland,tLigny,
								tHougoumont,tRandom,
								tTelnitz,tBorodino,
								tPressedLoad);
						}
						if (battleToLoad == "Ligny") {
							MapSelectedIndicator(tArcola,tMarengo,
								tFriedland,tPressedLigny,
								tHougoumont,tRandom,
								tTelnitz,tBorodino,
								tPressedLoad);
						}
						
						if (battleToLoad == "Hougoumont") {
							MapSelectedIndicator(tArcola,tMarengo,
								tFriedland,tLigny,
								tPressedHougoumont,tRandom,
								tTelnitz,tBorodino,
								tPressedLoad);
						}
						
						if (battleToLoad == "Borodino"){
							oStartGameParameters.bLargeMap = true;
							MapSelectedIndicator(tArcola,tMarengo,
								tFriedland,tLigny,
								tHougoumont,tRandom,
								tTelnitz,tPressedBorodino,
								tPressedLoad);
						}
						if (battleToLoad == "Telnitz") {
							MapSelectedIndicator(tArcola,tMarengo,
								tFriedland,tLigny,
								tHougoumont,tRandom,
								tPressedTelnitz,tBorodino,
								tPressedLoad);
						}
						
						if (battleToLoad == "Random") {
							MapSelectedIndicator(tArcola,tMarengo,
								tFriedland,tLigny,
								tHougoumont,tPressedRandom,
								tTelnitz,tBorodino,
								tPressedLoad);
						}
						// Field 3 is the score of the faction named in field 2. For example,
						// "H|Ligny|France|12|7|3" gives France 12, coalition 7 and turn 3. Any
						// other name in field 2 swaps the two scores.
						if (line.Split('|')[2]=="France"){
							oStartGameParameters.franceScore = Convert.ToInt32(line.Split('|')[3].ToString());
							oStartGameParameters.coalitionScore = Convert.ToInt32(line.Split('|')[4].ToString());
						}
						else{
							oStartGameParameters.franceScore = Convert.ToInt32(line.Split('|')[4].ToString());
							oStartGameParameters.coalitionScore = Convert.ToInt32(line.Split('|')[3].ToString());
						}

					}
				}
				// The reader is closed after the loop finishes, or by its using declaration when a
				// line throws.
				reader.Close();
				
            }
			if (bDemo) {
				// In the demo, this button takes row 1 on the right. It clears the choice and
				// resets the faces before opening an external page.
				if (GUI.Button (new Rect ((Screen.width / 2), (Screen.height / 8), (Screen.width / 2 - (Screen.width / 16)), Screen.height / 8), tFullVersion)) {
					showAbout = false;
					showBattles1 = false;
					showBattles2 = false;
					battleToLoad = string.Empty;
					MapSelectedIndicator(tArcola,tMarengo,
						                tFriedland,tLigny,
						                tHougoumont,tRandom,
						                tTelnitz,tBorodino,
						                tLoad);
					Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
				}
			}
		} else if (showBattles2) {
			if (GUI.Button (new Rect (0, 0 * (Screen.height / 8), Screen.width / 2, Screen.height / 8), tBack)) {
				showAbout = false;
				showBattles1 = false;
				showBattles2 = false;
				battleToLoad = string.Empty;
				MapSelectedIndicator(tArcola,tMarengo,
					                tFriedland,tLigny,
					                tHougoumont,tRandom,
					                tTelnitz,tBorodino,
					                tLoad);

			}
			if (GUI.Button (new Rect ((Screen.width / 2), 0 * (Screen.height / 8), (Screen.width / 2 - (Screen.width / 16)), Screen.height / 8), tShowingArcola)) {
				battleToLoad = "Arcola";
				NewBattle ();
				MapSelectedIndicator(tPressedArcola,tMarengo,
					                tFriedland,tLigny,
					                tHougoumont,tRandom,
					                tTelnitz,tBorodino,
					                tLoad);
			}
		} else if (showLoading) {
			// Shown after a Start or faction press while the next scene loads.
			GUI.Label (new Rect (0, 0, (8 * Screen.height / 10), (5 * Screen.height / 10)), loadingGraphic);
		} else {
			if (!bSandboxMenu){
				// The title image is hidden while the editor is open.
				GUI.Label (new Rect (0, 0, (8 * Screen.height / 10), (5 * Screen.height / 10)), title);
			}
		}
		// The music toggle is drawn at the top right on every screen. Its state lives in
		// oStartGameParameters, so the choice travels with the other settings, and pressing it
		// stops or restarts the looping track.
		if (oStartGameParameters.playMusic == true) {
			if (GUI.Button (
				new Rect (((15 * Screen.width) / 16), ((0 * Screen.height) / 3), (Screen.width / 16), (Screen.width / 16)),
				music)) {
				oAudio.Stop ();
				oStartGameParameters.playMusic = false;
			}
		} else {
			if (GUI.Button (
				new Rect (((15 * Screen.width) / 16), ((0 * Screen.height) / 3), (Screen.width / 16), (Screen.width / 16)),
				noMusic)) {
				oAudio.Play ();
				oStartGameParameters.playMusic = true;
			}
		}
				
	}
	/// <summary>
	/// A battle picked from the list starts anew: not from the save, with no carried scores, at
	/// turn 1 and on a normal map unless the pick sets the large map again.
	/// </summary>
	void NewBattle(){
		oStartGameParameters.bLoadedFromPrevious = false;
		oStartGameParameters.franceScore = 0;
		oStartGameParameters.coalitionScore = 0;
		oStartGameParameters.iTurn = 1;
		oStartGameParameters.bLargeMap = false;
	}
	/// <summary>
	/// Callers pass the pressed texture for the selected battle and plain ones for the rest.
	/// Passing all plain textures clears the selection.
	/// </summary>
	void MapSelectedIndicator(Texture pArcola, Texture pMarengo,
	                          Texture pFriedland,Texture pLigny,
	                          Texture pHougoumont, Texture pRandom,
	                          Texture pTelnitz, Texture pBorodino,
	                          Texture pLoadSaved){
		tShowingArcola = pArcola;
		tShowingMarengo = pMarengo;
		tShowingFriedland = pFriedland;
		tShowingLigny = pLigny;
		tShowingHougoumont = pHougoumont;
		tShowingRandom = pRandom;
		tShowingTelnitz = pTelnitz;
		tShowingBorodino = pBorodino;
		tShowingLoad = pLoadSaved;
	}

	/// <summary>
	/// Returns the tens-digit and ones-digit textures for a two-character string. Callers pad with
	/// ToString("D2") because a one-character string gives digit0 at index 1: "5" shows 0, while
	/// "05" shows 5.
	/// </summary>
	public Texture[] showCount(string input){
		Texture[] outputCounts = new Texture[2];
		try{
			outputCounts[0] = getDigit(input,0);
			outputCounts[1] = getDigit(input,1);
			return outputCounts;
		}
		catch (Exception e){
			Debug.Log (e.ToString ());
			return outputCounts;
		}
	}
	/// <summary>
	/// Reads one character at startIndex. A 0, any non-digit character and an index past the end
	/// all give digit0.
	/// </summary>
	public Texture getDigit(string input, int startIndex){
		try{
			switch (input.Substring(startIndex,1)){
			case "1":return digit1;
			case "2":return digit2;
			case "3":return digit3;
			case "4":return digit4;
			case "5":return digit5;
			case "6":return digit6;
			case "7":return digit7;
			case "8":return digit8;
			case "9":return digit9;
			default:return digit0;
			}
		}
		catch (Exception e){
			Debug.Log (e.ToString ());
			return digit0;
		}
	}

	public int rollD10(string caller=""){
		int theroll = Convert.ToInt32(Time.time.ToString().Substring(6, 1));
		Debug.Log (caller+" Roll D10 "+theroll);
		return theroll;
	}
	/// <summary>
	/// Range with int arguments excludes its upper bound, so this returns 1 to 4.
	/// </summary>
	public int rollD4(string caller = ""){
		int theroll = UnityEngine.Random.Range(1,5);
		// Blocks the calling thread for 10 ms after each roll. The other roll methods do the same.
		System.Threading.Thread.Sleep(10);
		Debug.Log (caller+" Roll D6 "+theroll);
		return theroll;
	}
	public int rollD6(string caller = ""){
		// Returns 1 to 6. Randomize uses it for faction indices, where 6 resolves to Prussia.
		int theroll = UnityEngine.Random.Range(1,7);
		System.Threading.Thread.Sleep(10);
		Debug.Log (caller+" Roll D6 "+theroll);
		return theroll;
	}
	/// <summary>
	/// Range(1,9) returns 1 to 8.
	/// </summary>
	public int rollD8(string caller = ""){
		int theroll = UnityEngine.Random.Range(1,9);
		System.Threading.Thread.Sleep(10);
		Debug.Log (caller+" Roll D8 "+theroll);
		return theroll;
	}
	/// <summary>
	/// Returns 0 to 30, the same range the tree button cycles through.
	/// </summary>
	public int rollD30(string caller = ""){
		int theroll = UnityEngine.Random.Range(0,31);
		System.Threading.Thread.Sleep(10);
		Debug.Log (caller+" Roll D100 "+theroll);
		return theroll;
	}
	/// <summary>
	/// Range(0,100) returns 0 to 99.
	/// </summary>
	public int rollD100(string caller = ""){
		int theroll = UnityEngine.Random.Range(0,100);
		System.Threading.Thread.Sleep(10);
		Debug.Log (caller+" Roll D100 "+theroll);
		return theroll;
	}
}
