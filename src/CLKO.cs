using UnityEngine;
using SoccerStrikerEngine;

/// <summary>
/// The knockout rounds of club competition viewCL.
/// </summary>
public class CLKO : CompetitionView
{
	protected override void BuildView()
	{
		GetEngine.cl[PlayerPrefs.GetInt("viewCL")].PrintKO(GetEngine.clubs);
		Title(Competition.guiKOTournamentName, string.Empty);
		KO();
	}
}
