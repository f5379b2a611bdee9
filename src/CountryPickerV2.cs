/*
 * Builds a scrollable list with one row per country from the engine's international team data.
 * Tapping a row records that country as the player's nationality, generates transfer offers and
 * opens the offers summary. Without the SSEngine object it sends the player back to the start
 * menu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CountryPickerV2 : MonoBehaviour
{
    GameObject[] iso;

    GameObject ssEngine;

    public GameObject subpanel;

    
    public UIScrollView scrollView;
    public UIScrollBar scrollBar;
    

    void Start()
    {
        ssEngine = GameObject.Find("SSEngine");
        if (!ssEngine)
        {
            // just fire them back to the other screen.
            SceneManager.LoadScene("StartMenu");
        }
        else
        {
            BuildList();
        }

        // The scroll view is reset to the top, and the clip panel is moved by the negative of its
        // clip offset so the first row lines up at the top of the view.
        scrollView.SetDragAmount(0.0f, 0.0f, true);

        subpanel.transform.localPosition = new Vector3(0.0f, subpanel.GetComponent<UIPanel>().clipOffset.y * -1, 0.0f);
    }

    /// <summary>
    /// Counts countries over every confederation to get the number of rows, then creates one prefab
    /// row per country, 122 units apart going down.
    /// </summary>
    void BuildList()
    {
        iso = new GameObject[GetEngine.internationalTeams.Count];

        int total = 0;
        for (int confid = 0; confid < GetEngine.worldLeagues.confederationLength; confid++)
        {
            for (int countryid = 0; countryid < GetEngine.worldLeagues.numberOfCountriesLength[confid]; countryid++)
            {
                total++;
            }
        }

        // Row i reads international team i + 1, so with 3 countries the rows show teams 1, 2 and 3
        // and pass those same numbers to ISOSelected.
        int index = 1;
        for (int i = 0; i < total; i++)
        {
            iso[i] = (GameObject)Instantiate(Resources.Load("Prefabs/NGUI/CountryPicker"));
            iso[i].transform.parent = transform;
            iso[i].transform.localPosition = new Vector3(0, i * -122, 0);
            iso[i].transform.localScale = new Vector3(1, 1, 1);
            Transform[] childList = iso[i].GetComponentsInChildren<Transform>();
            foreach (Transform child in childList)
            {
                if (child.name == "colour")
                {
                    // Each row's colour button calls ISOSelected by name with that row's team
                    // number bound as its one parameter.
                    EventDelegate e = new EventDelegate(this, "ISOSelected");
                    e.parameters[0] = new EventDelegate.Parameter(i + index);
                    child.GetComponent<UIButton>().onClick.Add(e);
                }
                else if (child.name == "kit")
                {
                    continue;
                }
                else if (child.name == "ISO")
                {
                    child.GetComponent<UILabel>().text = GetEngine.internationalTeams[(i + index)].ISO;
                }
                else if (child.name == "Country")
                {
                    child.GetComponent<UILabel>().text = GetEngine.internationalTeams[(i + index)].Country;
                    
                }
                else if (child.name == "flag")
                {
                    continue;
                }
                else if (child.name == "confed")
                {
                    child.GetComponent<UILabel>().text = GetEngine.worldLeagues.continent[GetEngine.internationalTeams[(i + index)].confID];
                }
            }
        }

    }

    /// <summary>
    /// id indexes the engine's international team list. The team's confederation and country give
    /// the ISO code, the kit and the country name stored with the career. The offers must be
    /// generated before the summary scene loads, because that scene reads them. The scroll bar
    /// position is saved to PlayerPrefs.
    /// </summary>
    public void ISOSelected(int id)
    {

        int confid = GetEngine.internationalTeams[id].confID;
        int countryid = GetEngine.internationalTeams[id].countryID;

        GetEngine.myCareer.SetPersonalDetails(confid, countryid, GetEngine.worldLeagues.FindInternationalID(confid,countryid), GetEngine.worldLeagues.ISO[confid][countryid], GetEngine.internationalTeams[GetEngine.worldLeagues.intId[confid][countryid]].kitIndex, GetEngine.internationalTeams[GetEngine.worldLeagues.intId[confid][countryid]].country);

        GetEngine.GenerateTransferOffers();
        PlayerPrefs.SetFloat("CountryPickerScrollvalue", scrollBar.value);

        var parameters = new Dictionary<string, string>();
        parameters.Add("ISO", GetEngine.internationalTeams[GetEngine.worldLeagues.intId[confid][countryid]].country);

        SceneManager.LoadScene("TransferOffersSummary");
    }

    /// <summary>
    /// Unlike the other screens, this getter does not retry the lookup, so it relies on Start
    /// having found SSEngine.
    /// </summary>
    public SSEngine GetEngine
    {
        get
        {
            return ssEngine.GetComponent<SSEngine>();
        }
    }
    public void BackBtn()
    {
        SceneManager.LoadScene("StartMenu");
    }

    public void HomeBtn()
    {
        SceneManager.LoadScene("StartMenu");
    }
}
