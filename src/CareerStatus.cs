/*
 * Fills a career status screen with the player's card counts and their injured, fatigued,
 * suspended and dropped game totals, read from a shared engine object found by name. If that
 * engine is missing, the main menu loads instead and nothing is filled. Each game total adds up
 * five competition status collections, using the first entry of each. The honours object stops
 * taking clicks when no honours exist, and the button handlers each load another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CareerStatus : MonoBehaviour
{
    private GameObject ssEngine;
    public GameObject honoursGO;
        
    public UILabel yellowCards;
    public UILabel redCards;
    public UILabel injuredGames;
    public UILabel fatiguedGames;
    public UILabel suspendedGames;
    public UILabel droppedGames;

    // Use this for initialization
    void Start ()
    {
        // Find Engine
        this.ssEngine = GameObject.Find("SSEngine");
        // Unity's bool conversion on GameObject is false when Find returned null; returning stops
        // BuildPersonal and GetEngine from dereferencing a missing engine.
        if (!this.ssEngine)
        {
            // Didn't find, so load the splash scene to setup the engine
            SceneManager.LoadScene("MainMenu");
            return;
        }

        BuildPersonal();

        // Disable collider if not won anything
        if (GetEngine.myHonours.honours.Count == 0)
        {
            // With its BoxCollider off, the honours object no longer gets collider-based clicks,
            // so HonoursButton cannot be reached from it.
            honoursGO.GetComponent<BoxCollider>().enabled = false;
        }
	}

    /// <summary>
    /// Indexing [0] needs each of the five season status collections to hold at least one entry, or
    /// the lookup throws before any label is set.
    /// </summary>
    void BuildPersonal()
    {
        // Yellow Cards
        yellowCards.text = GetEngine.matchStatus.yellowCards.ToString("N0");

        // Red Cards
        redCards.text = GetEngine.matchStatus.redCards.ToString("N0");

        // Injuries
        int numInjuries = MatchStatus.HowManyInjuredGames(GetEngine.myCareer.seasonLeagueStatus[0])
                                        + MatchStatus.HowManyInjuredGames(GetEngine.myCareer.seasonCupStatus[0])
                                        + MatchStatus.HowManyInjuredGames(GetEngine.myCareer.seasonCLStatus[0])
                                        + MatchStatus.HowManyInjuredGames(GetEngine.myCareer.seasonELStatus[0])
                                        + MatchStatus.HowManyInjuredGames(GetEngine.myCareer.seasonInternationalStatus[0]);

        // "N0" gives whole numbers with group separators: injury counts of 2, 0, 1, 0 and 0 give
        // 3, shown as "3", and 1234 shows as "1,234" in cultures that use commas.
        injuredGames.text = numInjuries.ToString("N0");

        // Fatigued
        int numFatigued = MatchStatus.HowManyFatigueGames(GetEngine.myCareer.seasonLeagueStatus[0])
                                        + MatchStatus.HowManyFatigueGames(GetEngine.myCareer.seasonCupStatus[0])
                                        + MatchStatus.HowManyFatigueGames(GetEngine.myCareer.seasonCLStatus[0])
                                        + MatchStatus.HowManyFatigueGames(GetEngine.myCareer.seasonELStatus[0])
                                        + MatchStatus.HowManyFatigueGames(GetEngine.myCareer.seasonInternationalStatus[0]);

        fatiguedGames.text = numFatigued.ToString("N0");

        // Suspensions
        int numSuspensions = MatchStatus.HowManySuspended(GetEngine.myCareer.seasonLeagueStatus[0])
                                     + MatchStatus.HowManySuspended(GetEngine.myCareer.seasonCupStatus[0])
                                     + MatchStatus.HowManySuspended(GetEngine.myCareer.seasonCLStatus[0])
                                     + MatchStatus.HowManySuspended(GetEngine.myCareer.seasonELStatus[0])
                                     + MatchStatus.HowManySuspended(GetEngine.myCareer.seasonInternationalStatus[0]);

        suspendedGames.text = numSuspensions.ToString("N0");

        // Dropped
        int numDropped = MatchStatus.HowManyDropped(GetEngine.myCareer.seasonLeagueStatus[0])
                                        + MatchStatus.HowManyDropped(GetEngine.myCareer.seasonCupStatus[0])
                                        + MatchStatus.HowManyDropped(GetEngine.myCareer.seasonCLStatus[0])
                                        + MatchStatus.HowManyDropped(GetEngine.myCareer.seasonELStatus[0])
                                        + MatchStatus.HowManyDropped(GetEngine.myCareer.seasonInternationalStatus[0]);

        droppedGames.text = numDropped.ToString("N0");
    }

    /// <summary>
    /// GetComponent runs on every access, so BuildPersonal looks the engine up again for each use;
    /// it is only valid after Start has found ssEngine.
    /// </summary>
    public SSEngine GetEngine
    {
        get { return this.ssEngine.GetComponent<SSEngine>(); }
    }

    /// <summary>
    /// Each handler calls LoadScene with the default single mode, which replaces the current scene
    /// and its objects, this one included.
    /// </summary>
    public void BackBtn()
    {
        SceneManager.LoadScene("CareerMenu");
    }

    public void HomeBtn()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void ContractButton()
    {
        SceneManager.LoadScene("CareerContract");
    }

    public void RecordButton()
    {
        SceneManager.LoadScene("CareerStatistics");
    }

    public void HonoursButton()
    {
        SceneManager.LoadScene("CareerHonours");
    }

    public void PersonalButton()
    {
        SceneManager.LoadScene("CareerPersonal");
    }
}
