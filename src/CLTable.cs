using UnityEngine;
using SoccerStrikerEngine;

/// <summary>
/// The groups of club competition viewCL; without the pro licence only the career club's.
/// </summary>
public class CLTable : CompetitionView
{
	protected override void BuildView()
	{
		ClubCompetition c = GetEngine.cl[PlayerPrefs.GetInt("viewCL")];
		Title(c.TournamentName, string.Empty);
		for (int g = 0; g < c.numberOfGroups; g++)
		{
			if (c.PrintTable(g, GetEngine.myCareer.teamID[0], GetEngine.clubs, GetEngine.proLicense))
			{
				Table(Competition.guiTablename);
			}
		}
	}
}
