using UnityEngine;
using SoccerStrikerEngine;

/// <summary>
/// A group of the finals of competition ICView: the table, its games and the top scorers.
/// </summary>
public class ICTournamentTable : CompetitionView
{
	protected override void BuildView()
	{
		int conf = PlayerPrefs.GetInt("ICView");
		int league = PlayerPrefs.GetInt("ICViewLeagueT");
		int intId = PlayerPrefs.GetInt("ICViewIntIDT");
		Competition c = GetEngine.interContinental[conf];
		Title(c.tournamentNameT, string.Empty);
		if (c.PrintLeagueTableTournament(conf, league, intId, GetEngine.internationalTeams, GetEngine.proLicense))
		{
			Title(Competition.guiCompetitionName, Competition.guiTablename);
			Table("table");
			c.PrintFixturesTournament(league, intId, GetEngine.internationalTeams, intId);
			Fixtures();
		}
		c.PrintTournamentTopScorers(GetEngine.internationalTeams, GetEngine.myCareer);
		TopScorers();
	}
}
