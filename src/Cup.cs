using SoccerStrikerEngine;

/// <summary>
/// The cup's draws and results, the latest round first (CompetitionMenu.LoadCup, once the draw is made).
/// </summary>
public class Cup : CompetitionView
{
	protected override void BuildView()
	{
		GetEngine.worldLeagues.domesticCup.PrintCupResults(GetEngine.clubs);
		Title(Competition.guiKOTournamentName, string.Empty);
		KO();
	}
}
