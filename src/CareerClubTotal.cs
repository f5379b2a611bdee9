/*
 * Shows career totals by filling the static Career.gui* fields through PrintClubDetailTotal. It
 * then builds one stats row per header using the same prefab, layout and label rules as the
 * single-club view. It takes no club index, sets no header labels or kit sprites, and leaves only
 * by loading other scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SoccerStrikerEngine;

public class CareerClubTotal : MonoBehaviour {

    private GameObject ssEngine;
    private GameObject[] careerStat;

	// Use this for initialization
	void Start () {


        // If the engine object is missing, the scene returns to MainMenu before BuildTable, which
        // reads career data through it.
        ssEngine = GameObject.Find("SSEngine");
        if (!ssEngine)
        {
            SceneManager.LoadScene("MainMenu");
            return;
        }
        else
        {
            BuildTable();
        }

    }

    void BuildTable()
    {
        // Must run before the reads below, since it writes the lists they use; unlike
        // PrintClubDetail, no club index or club list is passed.
        GetEngine.myCareer.PrintClubDetailTotal(GetEngine.matchStatus, GetEngine.worldLeagues, GetEngine.cl);

        // The header list sets the row count, and the played, goals, ratio and pens lists are read
        // at the same index.
        careerStat = new GameObject[Career.guiClubDetailHdr.Count];

        for (int i = 0; i < Career.guiClubDetailHdr.Count; ++i)
        {
            careerStat[i] = (GameObject)Instantiate(Resources.Load("Prefabs/NGUI/careerStatClub"));
            careerStat[i].name = Career.guiClubDetailHdr[i];
            careerStat[i].transform.parent = transform;
            // Each row sits 90 units below the last, so row 3 is at y -270.
            careerStat[i].transform.localPosition = new Vector3(0.0f, (i * -90.0f), 0.0f);
            careerStat[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            Transform[] t = careerStat[i].GetComponentsInChildren<Transform>();

            foreach (Transform child in t)
            {
                // Only comp, played, goals, ratio and pens get text, and yellows is blanked. Other
                // children, including the row root, stay as in the prefab.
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

    /// <summary>
    /// Calls GetComponent on each access, so it relies on Start having set ssEngine.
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


}
