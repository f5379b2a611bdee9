using UnityEngine;
using SoccerStrikerEngine;

/// <summary>
/// The knockout rounds of the finals of competition ICView, and the top scorers.
/// </summary>
public class ICTournamentKO : CompetitionView
{
	protected override void BuildView()
	{
		Competition c = GetEngine.interContinental[PlayerPrefs.GetInt("ICView")];
		c.PrintKOResults(GetEngine.internationalTeams, PlayerPrefs.GetInt("ICViewIntIDT"), GetEngine.proLicense);
		Title(Competition.guiKOTournamentName, string.Empty);
		KO();
		c.PrintTournamentTopScorers(GetEngine.internationalTeams, GetEngine.myCareer);
		TopScorers();
	}
}
