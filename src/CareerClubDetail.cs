/*
 * Shows one club from the player's career. On start it finds the persistent SSEngine object and
 * asks its career data to fill the static Career.gui* fields for the club index stored under the
 * PlayerPrefs key "ClubDetailPicker". Those fields are then copied into labels, kit sprites and
 * one generated stats row per header. RecentClub and DistantClub step that index, save it back and
 * reload this same scene, so each club is drawn by a fresh Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SoccerStrikerEngine;


public class CareerClubDetail : MonoBehaviour {

    public UILabel clubLabel;
    public UILabel countryLabel;
    public UILabel leagueLabel;
    public UILabel feeLabel;
    public UILabel soldLabel;
    public UISprite kit;
    public UISprite kitpld;
    public UITexture flag;

    /// <summary>
    /// Found by name in Start, and GetEngine depends on it being set.
    /// </summary>
    private GameObject ssEngine;

    private GameObject[] careerStat;


    /// <summary>
    /// Club index passed to PrintClubDetail; the navigation methods keep it within 0 to
    /// Career.guiClub.Count - 2.
    /// </summary>
    private int detail;

	// Use this for initialization
	void Start () {


        // Without the engine object there is no career data to read, so the scene falls back to
        // the main menu and BuildTable never runs.
        ssEngine = GameObject.Find("SSEngine");
        if (!ssEngine)
        {
            SceneManager.LoadScene("MainMenu");
            return;
        }
        else
        {
            // If the key is missing, only an error is logged and detail keeps its default of 0.
            if (PlayerPrefs.HasKey("ClubDetailPicker"))
                detail = PlayerPrefs.GetInt("ClubDetailPicker");
            else
                D.error("Could not find 'Picker'");

            GameObject yellow = GameObject.Find("yellow");
            if (yellow)
                yellow.SetActive(false);

            BuildTable();
        }

    }

    void BuildTable()
    {
        // Writes the static Career.gui* fields for this club, so every read below depends on this
        // call running first.
        GetEngine.myCareer.PrintClubDetail(detail, GetEngine.matchStatus, GetEngine.worldLeagues, GetEngine.cl, GetEngine.clubs);

        kit.spriteName = Career.guiClubDetailKit;
        kitpld.spriteName = Career.guiClubDetailKit;

        // The header list sets the row count; the played, goals, ratio and pens lists are read at
        // the same index, so each needs at least as many entries.
        careerStat = new GameObject[Career.guiClubDetailHdr.Count];

        clubLabel.text = Career.guiClubName;
        countryLabel.text = Career.guiCountryName;
        leagueLabel.text = Career.guiLeagueName;

        feeLabel.text = Career.guiTransferFee;
        soldLabel.text = Career.guiSold;

        for (int i = 0; i < Career.guiClubDetailHdr.Count; ++i)
        {
            careerStat[i] = (GameObject)Instantiate(Resources.Load("Prefabs/NGUI/careerStatClub"));
            careerStat[i].name = Career.guiClubDetailHdr[i];
            careerStat[i].transform.parent = transform;
            // Rows stack downward 90 units apart: row 0 at y 0, row 2 at y -180.
            careerStat[i].transform.localPosition = new Vector3(0.0f, (i * -90.0f), 0.0f);
            careerStat[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            Transform[] t = careerStat[i].GetComponentsInChildren<Transform>();

            foreach (Transform child in t)
            {
                // Children are matched by name: comp shows the header in yellow, and played,
                // goals, ratio and pens show values in white. Yellows is blanked, and every other
                // child, including the row root returned by GetComponentsInChildren, keeps its
                // prefab state.
                if (child.name == "trophy")
                    continue;
                else if (child.name == "comp")
                {
                    child.GetComponent<UILabel>().text = Career.guiClubDetailHdr[i];
                    child.GetComponent<UILabel>().color = Color.yellow;
                }
                else if (child.name == "played")
                {
                    child.GetComponent<UILabel>().text = Career.guiClubDetailPlayed[i];
                    child.GetComponent<UILabel>().color = Color.white;
                }
                else if (child.name == "goals")
                {
                    child.GetComponent<UILabel>().text = Career.guiClubDetailGoals[i];
                    child.GetComponent<UILabel>().color = Color.white;
                }
                else if (child.name == "ratio")
                {
                    child.GetComponent<UILabel>().text = Career.guiClubDetailRatio[i];
                    child.GetComponent<UILabel>().color = Color.white;
                }
                else if (child.name == "pens")
                {
                    child.GetComponent<UILabel>().text = Career.guiClubDetailPens[i];
                    child.GetComponent<UILabel>().color = Color.white;
                }
                else if (child.name == "shots")
                    continue;
                else if (child.name == "accuracy")
                    continue;
                else if (child.name == "mins")
                    continue;
                else if (child.name == "injured")
                    continue;
                else if (child.name == "yellows")
                {
                    child.GetComponent<UILabel>().text = "";

                }

            }


        }

    }

    public void RecentClub()
    {
        // The variable before is taken after the step, so it differs from detail only when the
        // clamp fires. From 2, both are 1 and the scene reloads on club 1. From 0, before is -1
        // and detail clamps to 0, so nothing reloads.
        detail = detail - 1;
        int before = detail;

        if (detail < 0)
            detail = 0;

        if (before == detail)
        {

            //otherwise will destroy and rebuild menu
            PlayerPrefs.SetInt("ClubDetailPicker", detail);
            SceneManager.LoadScene("CareerClubDetail");
        }
    }

    public void DistantClub()
    {

        detail = detail + 1;
        int before = detail;

        // With 5 clubs, stepping from 2 reloads on 3, while stepping from 3 gives 4, which clamps
        // back to 3 and does not reload.
        if (detail >= (Career.guiClub.Count - 1))
            detail = Career.guiClub.Count - 2;

        if (before == detail)
        {

            //otherwise will destroy and rebuild menu
            PlayerPrefs.SetInt("ClubDetailPicker", detail);
            SceneManager.LoadScene("CareerClubDetail");
        }


    }

    /// <summary>
    /// Looks the component up on every access.
    /// </summary>
    public SSEngine GetEngine { get { return ssEngine.GetComponent<SSEngine>(); } }



    public void BackBtn()
    {
        SceneManager.LoadScene("ClubHistory");
    }    
    
   public void HomeBtn()
    {
        SceneManager.LoadScene("MainMenu");
    }


    

	// Update is called once per frame
	void Update () {
	
	}
 
   

}
