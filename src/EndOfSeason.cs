/*
 * Lists the rows stored in SSEngine's static result lists, one prefab row per result, showing both
 * team names and the score. The heading is the stored competition name in the Results scene and
 * the end-of-season title anywhere else. Without the SSEngine object it returns to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndOfSeason : MonoBehaviour
{
    GameObject[] table;
    public UILabel competition;

    GameObject ssEngine;

    void Start()
    {
        ssEngine = GameObject.Find("SSEngine");
        if (!ssEngine)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            BuildTable();
        }
    }


    void HomeBtn()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Row count follows guiResult, so guiTeam1 and guiTeam2 need at least as many entries. Rows
    /// sit 95 units apart going down and are named after their first team.
    /// </summary>
    void BuildTable()
    {
        competition.text = SceneManager.GetActiveScene().name == "Results" ? SSEngine.guiCompetitionName : Localization.Get("EndOfSeason");
        table = new GameObject[SSEngine.guiResult.Count];
        for (int i = 0; i < table.Length; i++)
        {
            table[i] = (GameObject)Instantiate(Resources.Load("Prefabs/NGUI/endofseason_def"));
            table[i].name = SSEngine.guiTeam1[i];
            table[i].transform.parent = transform;
            table[i].transform.localPosition = new Vector3(0, i * -95, 0);
            table[i].transform.localScale = new Vector3(1, 1, 1);
            Transform[] childList = table[i].GetComponentsInChildren<Transform>();
            foreach (Transform child in childList)
            {
                if (child.name == "team1")
                {
                    child.GetComponent<UILabel>().text =  SSEngine.guiTeam1[i];
                }
                if (child.name == "team2")
                {
                    child.GetComponent<UILabel>().text = SSEngine.guiTeam2[i];

                }
                else if (child.name == "result")
                {
                    child.GetComponent<UILabel>().text = SSEngine.guiResult[i];
                }
            }
        }
    }

    public SSEngine GetEngine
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
}
