using UnityEngine;
using SoccerStrikerEngine;

/// <summary>
/// A nation's qualifying group of competition ICView: the table, its games and the top scorers.
/// Without the pro licence a group he is not in is not shown.
/// </summary>
public class ICQualifierTable : CompetitionView
{
	protected override void BuildView()
	{
		int conf = PlayerPrefs.GetInt("ICView");
		int league = PlayerPrefs.GetInt("ICViewLeagueQ");
		int intId = PlayerPrefs.GetInt("ICViewIntIDQ");
		Competition c = GetEngine.interContinental[conf];
		Title(c.tournamentNameQ, string.Empty);
		if (c.PrintLeagueTableQualifying(conf, league, intId, GetEngine.internationalTeams, GetEngine.proLicense))
		{
			Title(Competition.guiCompetitionName, Competition.guiTablename);
			Table("table");
			c.PrintFixturesQualifying(league, intId, GetEngine.internationalTeams, GetEngine.myCareer.MyInternationalID());
			Fixtures();
		}
		c.PrintQualifiersTopScorers(GetEngine.internationalTeams, GetEngine.myCareer);
		TopScorers();
	}
}
