using UnityEngine;
using UnityEngine.SceneManagement;
using SoccerStrikerEngine;

/// <summary>
/// A competition view in the style of EndOfSeason: without the engine it returns to the main
/// menu, else BuildView has the engine's Print methods fill their static gui lists and puts
/// them in rows, each a copy of a row prefab in a section of the view, 95 units below the one
/// before, its labels found by name.
/// </summary>
public abstract class CompetitionView : MonoBehaviour
{
	public UILabel competition;
	public UILabel table;

	GameObject ssEngine;

	void Start()
	{
		ssEngine = GameObject.Find("SSEngine");
		if (!ssEngine)
		{
			SceneManager.LoadScene("MainMenu");
			return;
		}
		BuildView();
	}

	protected abstract void BuildView();

	protected void Title(string name, string tableName)
	{
		competition.text = name;
		table.text = tableName;
	}

	public virtual void BackBtn()
	{
		SceneManager.LoadScene("CompetitionMenu");
	}

	public void HomeBtn()
	{
		SceneManager.LoadScene("MainMenu");
	}

	protected SSEngine GetEngine
	{
		get { return ssEngine.GetComponent<SSEngine>(); }
	}

	protected Transform Section(string name)
	{
		GameObject section = new GameObject(name);
		section.transform.parent = transform;
		return section.transform;
	}

	// labels: child name, text, child name, text...
	protected static void Row(Transform section, string prefab, string name, int i, params string[] labels)
	{
		GameObject row = (GameObject)Object.Instantiate(Resources.Load(prefab));
		row.name = name;
		row.transform.parent = section;
		row.transform.localPosition = new Vector3(0, i * -95, 0);
		row.transform.localScale = new Vector3(1, 1, 1);
		foreach (Transform child in row.GetComponentsInChildren<Transform>())
		{
			for (int k = 0; k + 1 < labels.Length; k += 2)
			{
				if (child.name == labels[k])
				{
					child.GetComponent<UILabel>().text = labels[k + 1];
				}
			}
		}
	}

	/// <summary>
	/// A league table or group (Competition.guiTeam...), in section name.
	/// </summary>
	protected void Table(string name)
	{
		Transform section = Section(name);
		for (int i = 0; i < Competition.guiTeam.Count; i++)
		{
			Row(section, "Prefabs/NGUI/leaguetable_def", Competition.guiTeam[i], i, "pos", Competition.guiPos[i], "team", Competition.guiTeam[i],
			    "p", Competition.guiP[i], "w", Competition.guiW[i], "d", Competition.guiD[i], "l", Competition.guiL[i], "f", Competition.guiF[i],
			    "a", Competition.guiA[i], "gd", Competition.guiGD[i], "pts", Competition.guiPts[i], "qual", Competition.guiQualification[i]);
		}
	}

	/// <summary>
	/// The nation's group games (Competition.guiOpponent...), with his goals in brackets.
	/// </summary>
	protected void Fixtures()
	{
		Transform section = Section("fixtures");
		for (int i = 0; i < Competition.guiOpponent.Count; i++)
		{
			Row(section, "Prefabs/NGUI/fixture_def", "fixture" + i, i, "venue", Competition.guiVenue[i], "opponent", Competition.guiOpponent[i],
			    "result", Competition.guiResult[i], "mygoals", Competition.guiMyGoals[i]);
		}
	}

	/// <summary>
	/// Knockout rounds (Competition.guiKORoundName with guiKOGames ties each), as Print*KO* leave them.
	/// </summary>
	protected void KO()
	{
		Transform section = Section("ko");
		int tie = 0;
		for (int r = 0; r < Competition.guiKORoundName.Count; r++)
		{
			for (int j = 0; j < Competition.guiKOGames[r]; j++, tie++)
			{
				Row(section, "Prefabs/NGUI/ko_def", "tie" + tie, tie, "round", Competition.guiKORoundName[r], "team1", Competition.guiKOTeam1[tie],
				    "result", Competition.guiKOAggResult[tie], "team2", Competition.guiKOTeam2[tie], "pens", Competition.guiKOPens[tie],
				    "mygoals", Competition.guiKOMyGoals[tie]);
			}
		}
	}

	/// <summary>
	/// The top scorers (Competition.guiTopScorer...), best first.
	/// </summary>
	protected void TopScorers()
	{
		Transform section = Section("scorers");
		for (int i = 0; i < Competition.guiTopScorerStriker.Count; i++)
		{
			Row(section, "Prefabs/NGUI/topscorer_def", "scorer" + i, i, "pos", (i + 1).ToString(), "striker", Competition.guiTopScorerStriker[i],
			    "team", Competition.guiTopScorerClub[i], "goals", Competition.guiTopScorerGoals[i].ToString());
		}
	}
}
