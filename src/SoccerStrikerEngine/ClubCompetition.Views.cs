using System.Collections.Generic;

namespace SoccerStrikerEngine
{
	public partial class ClubCompetition
	{
		/// <summary>
		/// The qualifying ties with their aggregate scores into Competition's knockout lists (CLQuals view).
		/// </summary>
		public void PrintQualifying(List<Club> clubs)
		{
			GuiTable.ClearKO(TournamentName);
			Competition.guiKORoundName.Add(Localization.Get("Qualifying"));
			Competition.guiKOGames.Add(PrintTies(qTeams[0], qGoals[0], null, clubs));
		}

		/// <summary>
		/// Group g's table into Competition's gui lists (CLTable view); the first two qualify.
		/// Without the pro licence only a group with club searchId in it is printed.
		/// </summary>
		public bool PrintTable(int g, int searchId, List<Club> clubs, ProLicense proLicense)
		{
			GuiTable.ClearTable(TournamentName, Localization.Get("Group" + (char)('A' + g)));
			if (teamsT[g][0] <= 0 || (!proLicense.hasProLicense && System.Array.IndexOf(teamsT[g], searchId) < 0))
			{
				return false;
			}
			int[] order = Standing(g);
			for (int i = 0; i < order.Length; i++)
			{
				int id = teamsT[g][order[i]];
				if (id > 0)
				{
					GuiTable.AddRow(clubs[id].Clubname, id, tableT[g][order[i]], id == searchId ? 1 : 0, i < 2 ? Localization.Get("Q") : string.Empty);
				}
			}
			return true;
		}

		/// <summary>
		/// The knockout rounds drawn so far, the latest first, with aggregate scores and penalties
		/// into Competition's knockout lists (CLKO view).
		/// </summary>
		public void PrintKO(List<Club> clubs)
		{
			GuiTable.ClearKO(TournamentName);
			for (int r = koTeams.Length - 1; r >= 0; r--)
			{
				if (koTeams[r][0] > 0)
				{
					Competition.guiKORoundName.Add(Localization.Get(RoundName(r)));
					Competition.guiKOGames.Add(PrintTies(koTeams[r], koGoals[r], koPens[r], clubs));
				}
			}
		}

		static int PrintTies(int[] teams, int[][] goals, int[] pensRow, List<Club> clubs)
		{
			int ties = 0;
			for (int i = 0; i + 1 < teams.Length; i += 2)
			{
				if (teams[i] <= 0 || teams[i + 1] <= 0)
				{
					continue;
				}
				int a = -1, b = -1;
				for (int l = 0; l < goals[i].Length; l++)
				{
					if (goals[i][l] >= 0)
					{
						a = System.Math.Max(a, 0) + goals[i][l];
						b = System.Math.Max(b, 0) + goals[i + 1][l];
					}
				}
				bool pens = pensRow != null && (pensRow[i] > 0 || pensRow[i + 1] > 0);
				GuiTable.AddTie(clubs[teams[i]].Clubname, clubs[teams[i + 1]].Clubname, a, b, pens ? pensRow[i] : -1, pens ? pensRow[i + 1] : -1);
				ties++;
			}
			return ties;
		}
	}
}
