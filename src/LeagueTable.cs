using UnityEngine;
using SoccerStrikerEngine;

/// <summary>
/// The career club's league table (CompetitionMenu.LoadLeague), its row picked by TeamIdPicker.
/// </summary>
public class LeagueTable : CompetitionView
{
	protected override void BuildView()
	{
		GetEngine.worldLeagues.domesticLeague.PrintLeagueTable(PlayerPrefs.GetInt("TeamIdPicker"), GetEngine.clubs, GetEngine.worldLeagues);
		Title(Competition.guiCompetitionName, Competition.myLeaguePosition);
		Table("table");
	}
}
