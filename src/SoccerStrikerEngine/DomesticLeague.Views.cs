using System.Collections.Generic;

namespace SoccerStrikerEngine
{
	public partial class DomesticLeague
	{
		/// <summary>
		/// The table into Competition's gui lists (LeagueTable view): style 1 is club teamId's row,
		/// the qualification column the continental place it would earn.
		/// </summary>
		public void PrintLeagueTable(int teamId, List<Club> clubs, WorldLeagues worldLeagues)
		{
			GuiTable.ClearTable(name, name);
			List<int> order = Table();
			for (int i = 0; i < order.Count; i++)
			{
				int t = order[i];
				string qual = string.Empty;
				switch (worldLeagues.Qualification(conf, country, level, i, teams.Count))
				{
				case WorldLeagues.CLS: qual = "CL"; break;
				case WorldLeagues.CLQ: qual = "CLQ"; break;
				case WorldLeagues.EL: qual = "EL"; break;
				}
				int[] row = { played[t], won[t], drawn[t], lost[t], goalsFor[t], goalsAgainst[t], points[t] };
				GuiTable.AddRow(clubs[teams[t]].Clubname, teams[t], row, teams[t] == teamId ? 1 : 0, qual);
			}
		}
	}
}
