/*
 * Shows one transfer offer at a time from the engine's offer list, lets the player page through
 * the offers, sign one, or gamble once per offer on its goal bonus. Awake and Start check that the
 * persistent SSEngine object exists and pick the starting offer from PlayerPrefs, then
 * OfferSelected fills every label from the offer at offerId. Negotiate opens the gamble panel;
 * Update then moves a random highlight until Bid freezes it, and two seconds later stores the
 * chosen index on the offer. Sign opens a confirmation dialog whose OK callback, onClickSign,
 * hands the offer to the engine and loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ContractOffer : MonoBehaviour
{
    GameObject ssEngine;

    GameObject[] teams;

    public GameObject contractPlate, negotiatePlate;

    public UILabel clubLabel, countryLabel, continentLabel, leagueLabel, lastFinishLabel, clLabel, wagesLabel, goalbonusLabel, winbonusLabel, transferfeeLabel, signfeeLabel, contractLabel, CL, weeksOpen;
    public UITexture flag;

    public UISprite kit;

    /// <summary>
    /// True from Bid until Update commits the gambled index; while set, paging is blocked so the
    /// stored index cannot land on a different offer.
    /// </summary>
    bool bidPressed;

    public GameObject signbtn, negbtn;

    public GameObject negotiate;

    GameObject[] offers;

    public UILabel[] wages, goalbonus;
    public UITexture[] highlighter;

    /// <summary>
    /// Index of the goal bonus cell that is lit; Update moves it while gambling and stores it on
    /// the offer after a bid.
    /// </summary>
    int highlight;

    /// <summary>
    /// timer paces the highlight moves (every 0.09 s) and bidTimer counts the two-second pause
    /// after Bid; Negotiate resets both.
    /// </summary>
    float timer, bidTimer;
    /// <summary>
    /// Only true between Negotiate and the end of the bid pause, so Update does no gamble work
    /// outside that window.
    /// </summary>
    bool gambling;

    public UILabel stripLabel;

    /// <summary>
    /// Position in GetEngine.xfers.offers of the offer on screen; kept within 0 to Count-1 by Start
    /// and the paging buttons.
    /// </summary>
    int offerId;

    GameObject signBtn;

    public UILabel signLabel;

    /// <summary>
    /// With no SSEngine object this scene has no data, so it returns to StartMenu; the gamble panel
    /// starts hidden and the negotiate button is looked up by its name.
    /// </summary>
    void Awake()
    {
        ssEngine = GameObject.Find("SSEngine");
        if (!ssEngine)
        {
            SceneManager.LoadScene("StartMenu");
        }
        else
        {
            negotiate.SetActive(false);
            negbtn = GameObject.Find("NegBtn");
        }
    }

    /// <summary>
    /// Awake may already have queued StartMenu, so this returns early rather than reading engine
    /// data that is not there.
    /// </summary>
    void Start()
    {
        if (!ssEngine)
        {
            return;
        }
        if(PlayerPrefs.HasKey("OfferID"))
        {
            offerId = PlayerPrefs.GetInt("OfferID");
            // A stored OfferID from an earlier, longer list falls back to the first offer: with 3
            // offers a saved 5 becomes 0.
            if (offerId >= GetEngine.xfers.offers.Count)
            {
                offerId = 0;
            }

        }
        else
        {
            offerId = 0;
        }
 
        OfferSelected(offerId);

    }
    
    /// <summary>
    /// Pages backwards with wrap-around: with 3 offers, offerId 0 becomes 2. The contract plate is
    /// shown again and the negotiate button stays hidden for an offer whose goal bonus was already
    /// gambled.
    /// </summary>
    public void PrevBtnPressed()
    {
        if(bidPressed)
        {
            return;
        }

        offerId--;
        if(offerId <0)
        {
            offerId = GetEngine.xfers.offers.Count-1;
        }

        contractPlate.SetActive(true);
        negotiate.SetActive(false);
        OfferSelected(offerId);
        negbtn.SetActive(!GetEngine.xfers.offers[offerId].gambledGoalBonus);
    }

    /// <summary>
    /// Pages forwards with wrap-around: with 3 offers, offerId 2 becomes 0. Apart from the
    /// direction it matches PrevBtnPressed, including the block while a bid is pending.
    /// </summary>
    public void NextBtnPressed()
    {
        if (bidPressed)
        {
            return;
        }

        offerId++;
        if (offerId >= GetEngine.xfers.offers.Count)
        {
            offerId = 0;
        }

        contractPlate.SetActive(true);
        negotiate.SetActive(false);
        OfferSelected(offerId);
        negbtn.SetActive(!GetEngine.xfers.offers[offerId].gambledGoalBonus);
    }

    /// <summary>
    /// Fills the view from the offer at the field offerId; callers pass that same value as id.
    /// </summary>
    public void OfferSelected(int id)
    {
        stripLabel.text = GetEngine.xfers.offers[offerId].clubname + " (" + GetEngine.worldLeagues.countries[GetEngine.xfers.offers[offerId].iConf][GetEngine.xfers.offers[offerId].iCountry] + ")";
        signLabel.text = "Sign";

        // The sign button is blue when the offer comes from the player's current club, which makes
        // it a re-sign, and green for any other club. It is left as is when the player has no
        // club.
        if (GetEngine.myCareer.HasAClub())
        {
            if (GetEngine.xfers.offers[offerId].teamID == GetEngine.myCareer.teamID[0])
            {
                signbtn.GetComponent<UITexture>().color = new Color(0.0f, 0.5f, 1.0f, 1.0f);
                signLabel.text = "Sign";
            }
            else
            {
                signbtn.GetComponent<UITexture>().color = new Color(0.0f, 0.7f, 0.0f, 1.0f);
            }
        }


        flag.GetComponent<UITexture>().mainTexture = Resources.Load("Flags/" + GetEngine.worldLeagues.ISO[GetEngine.xfers.offers[offerId].iConf][GetEngine.xfers.offers[offerId].iCountry]) as Texture;
        kit.spriteName = GetEngine.xfers.offers[offerId].kitpath;
        clubLabel.text = GetEngine.xfers.offers[offerId].clubname;
        countryLabel.text = GetEngine.xfers.offers[offerId].country;
        continentLabel.text = GetEngine.xfers.offers[offerId].continent;
        // The league line adds the tier out of the country's league count: iLeague 0 in a country
        // with 4 leagues reads "Level 1/4".
        leagueLabel.text = GetEngine.worldLeagues.leagueNames[GetEngine.xfers.offers[offerId].iConf][GetEngine.xfers.offers[offerId].iCountry][GetEngine.xfers.offers[offerId].iLeague] + "\n" + "Level " + (GetEngine.xfers.offers[offerId].iLeague + 1).ToString() + "/" + GetEngine.worldLeagues.numberOfLeaguesLength[GetEngine.xfers.offers[offerId].iConf][GetEngine.xfers.offers[offerId].iCountry].ToString();
        lastFinishLabel.text = GetEngine.xfers.offers[offerId].lastLeagueFinish;
        wagesLabel.text = GetEngine.xfers.offers[offerId].WageOffer;
        // Before any gamble the bonus shown is entry 2 of the formatted list; after a gamble it is
        // the entry at the won index.
        if (GetEngine.xfers.offers[offerId].gambledGoalBonus)
        {
            goalbonusLabel.text = GetEngine.xfers.offers[offerId].goalbonusFormatted[GetEngine.xfers.offers[offerId].goalbonusOfferIndex] + Localization.Get("coins");
        }
        else
        {
            goalbonusLabel.text = GetEngine.xfers.offers[offerId].goalbonusFormatted[2] + Localization.Get("coins");
        }        
        transferfeeLabel.text = GetEngine.xfers.offers[offerId].TransferFee;
        winbonusLabel.text = GetEngine.xfers.offers[offerId].WinBonus;
        signfeeLabel.text = GetEngine.xfers.offers[offerId].SigningFee;
        contractLabel.text = GetEngine.xfers.offers[offerId].ContractLength;
        bool bCLs = GetEngine.xfers.offers[offerId].inCLS;
        bool bCLq = GetEngine.xfers.offers[offerId].inCLQ;
        bool bEL = GetEngine.xfers.offers[offerId].inEL;
        int clSpot = 0;

        // The qualification labels are filled only when the club is in at least one of the three
        // competitions. IdentifyQualification builds the text from the club's last league position
        // and the league's team count.
        if (!bCLs && !bCLq && !bEL)        
        {
            clLabel.text = string.Empty;
            CL.text = string.Empty;
        }
        else 
        if(bCLs || bEL || bCLq)
        {
            CL.text = "CL";
            clLabel.text = GetEngine.worldLeagues.IdentifyQualification(GetEngine.xfers.offers[offerId].iConf, GetEngine.xfers.offers[offerId].iCountry, GetEngine.xfers.offers[offerId].iLeague, GetEngine.xfers.offers[offerId].lastLeaguePos, GetEngine.worldLeagues.numberOfTeamsInLeagueLength[GetEngine.xfers.offers[offerId].iConf][GetEngine.xfers.offers[offerId].iCountry][GetEngine.xfers.offers[offerId].iLeague], ref clSpot, GetEngine.cl);
        }
        
        // Every bonus cell in the gamble grid takes its value from the formatted list by position,
        // so that list needs at least as many entries as goalbonus has labels.
        for (int i = 0; i < goalbonus.Length; i++)
        {
            goalbonus[i].text = GetEngine.xfers.offers[offerId].goalbonusFormatted[i];
        }

        negbtn.SetActive(!GetEngine.xfers.offers[offerId].gambledGoalBonus);
    }

    /// <summary>
    /// signbtn is pointed at the dialog while it is open. onClickCancel points it back at the
    /// scene's SignBtn, which OfferSelected needs for tinting.
    /// </summary>
    public void Sign()
    {
        signbtn = (GameObject)Instantiate(Resources.Load("Prefabs/Messages/CancelOKButton"));
        signbtn.GetComponent<CancelOKButtonViewController>().DisplayMessage(
            Localization.Get("Transfer"),
            Localization.Get("TransferDesc") + GetEngine.xfers.offers[offerId].clubname + " ?",
            Localization.Get("Cancel"),
            Localization.Get("OK"),
            "Textures/contract",
            this,
            "onClickCancel",
            "onClickSign");
        signbtn.name = "CancelOKButton";
        
    }   
    /// <summary>
    /// Called by name from the dialog's Cancel button. It only restores the signbtn reference and
    /// logs an error when the button is not found.
    /// </summary>
    public void onClickCancel()
    {
        signbtn = GameObject.Find("SignBtn");
        if (!signbtn)
        {
            D.error("Can't find sign button");
        }
    }

    /// <summary>
    /// Called by name from the dialog's OK button, with three cases. Re-signing with the current
    /// club renews the contract using the gambled goal bonus and clears every offer. Joining
    /// another club goes through GetEngine.Sign. With no club yet, a new game starts from this
    /// offer.
    /// </summary>
    public void onClickSign()
    {
        if (GetEngine.myCareer.HasAClub())
        {
            if (GetEngine.myCareer.teamID[0] == GetEngine.xfers.offers[offerId].teamID)
            {
                GetEngine.myCareer.ReSign(GetEngine.xfers.offers[offerId].wageOffer, GetEngine.xfers.offers[offerId].goalbonusGamble[GetEngine.xfers.offers[offerId].goalbonusOfferIndex], GetEngine.xfers.offers[offerId].winbonus, GetEngine.xfers.offers[offerId].contract);
                // remove offers
                GetEngine.xfers.offers.Clear();
                BreakingNews.Clear();
            }
            else
            {
                GetEngine.Sign(GetEngine.xfers.offers[offerId].iConf, GetEngine.xfers.offers[offerId].iCountry, GetEngine.xfers.offers[offerId].internationalID, GetEngine.xfers.offers[offerId].iLeague, offerId, GetEngine.xfers.offers[offerId].goalbonusOfferIndex);
                BreakingNews.Clear();
            }
        }
        else
        {
            GetEngine.InitialiseNewGame(GetEngine.xfers.offers[offerId].iConf, GetEngine.xfers.offers[offerId].iCountry, GetEngine.xfers.offers[offerId].iLeague, offerId, GetEngine.xfers.offers[offerId].goalbonusOfferIndex);
        }

        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Opens the gamble panel and restarts the timers, so Update begins moving the highlight on the
    /// next frame. The negotiate button is hidden so the same offer cannot be gambled twice in a
    /// row.
    /// </summary>
    public void Negotiate()
    {
        negotiate.SetActive(true);
        bidPressed = false;
        bidTimer = 0.0f;
        timer = 0.0f;
        gambling = true;
        negbtn.SetActive(false);
        contractPlate.SetActive(false);
    }

    /// <summary>
    /// Stops the highlight where it is and marks the offer as gambled, which keeps its negotiate
    /// button hidden from then on. The label shows the won bonus at once; Update stores the index
    /// once the pause ends.
    /// </summary>
    public void Bid()
    {
        bidPressed = true;
        GetEngine.xfers.offers[offerId].gambledGoalBonus = true;
        goalbonusLabel.text = GetEngine.xfers.offers[offerId].goalbonusFormatted[highlight] + Localization.Get("coins");
    }

    /// <summary>
    /// Looks the engine up again whenever the cached object is missing, so every access reads the
    /// SSEngine component afresh.
    /// </summary>
    SSEngine GetEngine
    {
        get
        {
            if (!ssEngine)
            {
                ssEngine = GameObject.Find("SSEngine");
            }
            return ssEngine.GetComponent<SSEngine>();
        }
    }

    public void BackBtn()
    {
        SceneManager.LoadScene("TransferOffersSummary");
    }
    // Update is called once per frame
    void Update()
    {
        // While no bid is pending, the highlight jumps to a random cell every 0.09 s. Random.Range
        // with ints excludes its maximum, so with 5 gamble values the index is 0 to 4. The
        // highlighter array needs that many entries; any exception is logged instead of stopping
        // the frame.
        if (gambling)
        {
            if (!bidPressed)
            {
                timer += Time.deltaTime;
                if (timer >= 0.09f)
                {
                    timer = 0.0f;
                    try
                    {
                        highlighter[highlight].gameObject.SetActive(false);
                        highlight = Random.Range(0, GetEngine.xfers.offers[offerId].goalbonusGamble.Length);
                        highlighter[highlight].gameObject.SetActive(true);
                    }
                    catch (System.Exception e)
                    {
                        D.error(e.ToString());
                    }
                }
            }

            else if (bidPressed)
            {
                // Two seconds after Bid, the engine's contract record is updated and the
                // highlighted index is stored on the offer. The plate then returns and gambling
                // ends.
                bidTimer += Time.deltaTime;
                if (bidTimer > 2.0f)
                {
                    GetEngine.contracts.UpdateOffer(GetEngine.xfers.offers[offerId].teamID, GetEngine.xfers.offers[offerId]);
                    try
                    {
                        GetEngine.xfers.offers[offerId].goalbonusOfferIndex = highlight;
                    }
                    catch (System.Exception e)
                    {
                        D.error(e.ToString());
                    }
                    goalbonusLabel.text = GetEngine.xfers.offers[offerId].goalbonusFormatted[GetEngine.xfers.offers[offerId].goalbonusOfferIndex] + Localization.Get("coins");
                    contractPlate.SetActive(true);
                    negotiate.SetActive(false);
                    bidPressed = false;
                    gambling = false;
                }

            }
        }

        // Escape works on every frame, including during a gamble, and leaves for the offers
        // summary.
        bool escape = Input.GetKeyDown(KeyCode.Escape);
        if (escape)
        {
            BackBtn();
        }

    }

}
