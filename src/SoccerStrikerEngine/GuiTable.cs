namespace SoccerStrikerEngine
{
	/// <summary>
	/// Fills Competition's static table and knockout lists for the league, cup and club
	/// competition views, as Competition's own Print methods fill them.
	/// </summary>
	static class GuiTable
	{
		public static void ClearTable(string competitionName, string tableName)
		{
			Competition.guiCompetitionName = competitionName;
			Competition.guiTablename = tableName;
			Competition.guiPos.Clear();
			Competition.guiTeam.Clear();
			Competition.guiTeamId.Clear();
			Competition.guiP.Clear();
			Competition.guiW.Clear();
			Competition.guiD.Clear();
			Competition.guiL.Clear();
			Competition.guiF.Clear();
			Competition.guiA.Clear();
			Competition.guiGD.Clear();
			Competition.guiPts.Clear();
			Competition.guiLeagueStyle.Clear();
			Competition.guiQualification.Clear();
			Competition.numberInTable = 0;
			Competition.myLeaguePosition = string.Empty;
		}

		/// <summary>
		/// One table row; row holds P W D L F A Pts. Style 1 is the searched team's row.
		/// </summary>
		public static void AddRow(string team, int teamId, int[] row, int style, string qualification)
		{
			Competition.numberInTable++;
			Competition.guiPos.Add(Competition.numberInTable.ToString());
			Competition.guiTeam.Add(team);
			Competition.guiTeamId.Add(teamId);
			Competition.guiP.Add(row[0].ToString());
			Competition.guiW.Add(row[1].ToString());
			Competition.guiD.Add(row[2].ToString());
			Competition.guiL.Add(row[3].ToString());
			Competition.guiF.Add(row[4].ToString());
			Competition.guiA.Add(row[5].ToString());
			int gd = row[4] - row[5];
			Competition.guiGD.Add(gd > 0 ? "+" + gd : gd.ToString());
			Competition.guiPts.Add(row[6].ToString());
			Competition.guiLeagueStyle.Add(style);
			Competition.guiQualification.Add(qualification);
			if (style == 1)
			{
				Competition.myLeaguePosition = Competition.numberInTable.ToString();
			}
		}

		public static void ClearKO(string tournamentName)
		{
			Competition.guiKOTournamentName = tournamentName;
			Competition.guiKORoundName.Clear();
			Competition.guiKOGames.Clear();
			Competition.guiKOTeam1.Clear();
			Competition.guiKOTeam2.Clear();
			Competition.guiKOAggResult.Clear();
			Competition.guiKOPens.Clear();
			Competition.guiKOMyGoals.Clear();
		}

		/// <summary>
		/// One tie; goals are -1 until played ("v"), pens -1 when none were taken.
		/// </summary>
		public static void AddTie(string team1, string team2, int goals1, int goals2, int pens1, int pens2)
		{
			Competition.guiKOTeam1.Add(team1);
			Competition.guiKOTeam2.Add(team2);
			Competition.guiKOAggResult.Add(goals1 < 0 ? "v" : goals1 + "-" + goals2);
			Competition.guiKOPens.Add(pens1 < 0 ? string.Empty : pens1 + "-" + pens2);
			Competition.guiKOMyGoals.Add(string.Empty);
		}
	}
}
