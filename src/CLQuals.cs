using UnityEngine;
using SoccerStrikerEngine;

/// <summary>
/// The qualifying ties of club competition viewCL.
/// </summary>
public class CLQuals : CompetitionView
{
	protected override void BuildView()
	{
		GetEngine.cl[PlayerPrefs.GetInt("viewCL")].PrintQualifying(GetEngine.clubs);
		Title(Competition.guiKOTournamentName, Localization.Get("Qualifying"));
		KO();
	}
}
