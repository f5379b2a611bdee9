using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The nation's friendlies of the season (scene IntFriendly, from CompetitionMenu.IntFriendlyTapped),
/// with his goals; Back returns to the menu that opened it.
/// </summary>
public class IntFriendlyResults : CompetitionView
{
	protected override void BuildView()
	{
		GetEngine.intFriendly.PrintInternationalFriendlyResults(GetEngine.internationalTeams);
		Title(IntFriendly.intFriendlyName, string.Empty);
		Transform section = Section("fixtures");
		for (int i = 0; i < IntFriendly.guiIntFriendlyOpponent.Count; i++)
		{
			Row(section, "Prefabs/NGUI/fixture_def", "fixture" + i, i, "venue", IntFriendly.guiIntFriendlyVenue[i], "opponent", IntFriendly.guiIntFriendlyOpponent[i],
			    "result", IntFriendly.guiIntFriendlyResult[i], "mygoals", IntFriendly.guiIntFriendlyMyGoals[i]);
		}
	}

	public override void BackBtn()
	{
		SceneManager.LoadScene(PlayerPrefs.GetString("PreviousMenu"));
	}
}
