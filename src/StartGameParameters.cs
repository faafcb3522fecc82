/*
 * Holds, as public fields, the settings for starting a battle. These cover factions, the battle to
 * load, custom map type, size, house, tree and per-side unit counts, special number, score and
 * turn values for a resumed game, and victory, flag and phase-banner media. It has no behaviour of
 * its own, since Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGameParameters: MonoBehaviour
{
    public string playerfaction;
    public string AIfaction;
    public string battleToLoad;
    public string sCustMapType;

    public bool bLargeMap;

    public bool bLoadedFromPrevious;
    public int franceScore;
    public int coalitionScore;
    public int iTurn;
    public int iCustMaphDim;
    public int iCustMapiDim;
    public int iCustMapHouseCount;
    public int iCustMapTreeCount;
    public int iCustMapPlayerInf;
    public int iCustMapPlayerArt;
    public int iCustMapPlayerCav;
    public int iCustMapPlayerScl;
    public int iCustMapPlayerMil;
    public int iCustMapAIInf;
    public int iCustMapAIArt;
    public int iCustMapAICav;
    public int iCustMapAIScl;
    public int iCustMapAIMil;
    public int iCustMapSpecial;
    public AudioClip playerFactionVictoryTrack;
    public AudioClip playerAIFactionVictoryTrack;
    /// <summary>
    /// Music defaults to on unless a scene or other code turns it off.
    /// </summary>
    public bool playMusic = true;
    public Texture playerFactionVictoryImage;
    public Texture AIFactionVictoryImage;
    public Texture playerFlag;
    public Texture AIFlag;
    public Texture tPlayerMovePhase;
    public Texture tPlayerMeleePhase;
    public Texture tPlayerFirePhase;
    public Texture tAIMovePhase;
    public Texture tAIMeleePhase;
    public Texture tAIFirePhase;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
