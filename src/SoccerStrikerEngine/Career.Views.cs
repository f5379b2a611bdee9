using System.Collections.Generic;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// The club history screens' lists: one row per competition with games, goals and goals a game,
	/// counted from the season records of the club (CareerClubDetail) or of the whole career
	/// (CareerClubTotal).
	/// </summary>
	public partial class Career
	{
		public static List<string> guiClubDetailHdr = new List<string>();
		public static List<string> guiClubDetailPlayed = new List<string>();
		public static List<string> guiClubDetailGoals = new List<string>();
		public static List<string> guiClubDetailRatio = new List<string>();
		public static List<string> guiClubDetailPens = new List<string>();
		// The clubs he has played for, the current one first, then the total.
		public static List<string> guiClub = new List<string>();
		public static string guiClubDetailKit = string.Empty;
		public static string guiClubName = string.Empty;
		public static string guiCountryName = string.Empty;
		public static string guiLeagueName = string.Empty;
		public static string guiTransferFee = string.Empty;
		public static string guiSold = string.Empty;

		/// <summary>
		/// Club detail (0 the current club, 1 the one before...): its name, country, league, the fee
		/// paid for him and the fee he left for, and his record there.
		/// </summary>
		public void PrintClubDetail(int detail, MatchStatus matchStatus, WorldLeagues worldLeagues, ClubCompetition[] cl, List<Club> clubs)
		{
			guiClub.Clear();
			for (int i = 0; i < teamID.Count; i++)
			{
				guiClub.Add(clubs[teamID[i]].Clubname);
			}
			guiClub.Add(Localization.Get("Total"));
			ClearRows();
			if (detail < 0 || detail >= teamID.Count)
			{
				return;
			}
			int club = teamID[detail];
			guiClubName = clubs[club].Clubname;
			guiClubDetailKit = Helper.kits[clubs[club].kitIndex % Helper.kits.Length];
			guiCountryName = worldLeagues.countries[conf[detail]][country[detail]];
			guiLeagueName = worldLeagues.leagueNames[conf[detail]][country[detail]][league[detail]];
			guiTransferFee = Fee(fee[detail]);
			guiSold = detail > 0 ? Fee(fee[detail - 1]) : string.Empty;
			CountRows(club, worldLeagues, cl);
		}

		/// <summary>
		/// His record over every club, and for his nation.
		/// </summary>
		public void PrintClubDetailTotal(MatchStatus matchStatus, WorldLeagues worldLeagues, ClubCompetition[] cl)
		{
			ClearRows();
			CountRows(0, worldLeagues, cl);
		}

		static string Fee(int f)
		{
			return f == 0 ? Localization.Get("Free") : f.ToString("N0");
		}

		static void ClearRows()
		{
			guiClubDetailHdr.Clear();
			guiClubDetailPlayed.Clear();
			guiClubDetailGoals.Clear();
			guiClubDetailRatio.Clear();
			guiClubDetailPens.Clear();
			guiClubName = string.Empty;
			guiCountryName = string.Empty;
			guiLeagueName = string.Empty;
			guiTransferFee = string.Empty;
			guiSold = string.Empty;
		}

		/// <summary>
		/// The rows of club (0 = every club, then his nation's games): league, cup, each club
		/// competition he played in, then the total.
		/// </summary>
		void CountRows(int club, WorldLeagues worldLeagues, ClubCompetition[] cl)
		{
			int[] played = new int[2 + cl.Length];
			int[] goals = new int[played.Length];
			int[] pens = new int[played.Length + 1];
			for (int s = 0; s < seasonRecord.Count; s++)
			{
				SeasonRecord r = seasonRecord[s];
				if (club == 0 || r.leagueRecord.teamid == club)
				{
					played[0] += r.leagueRecord.played;
					goals[0] += r.leagueRecord.goals;
					pens[0] += r.pens[0];
				}
				if (club == 0 || r.cupRecord.teamid == club)
				{
					played[1] += r.cupRecord.played;
					goals[1] += r.cupRecord.goals;
					pens[1] += r.pens[1];
				}
				if (club == 0 || r.clRecord.teamid == club)
				{
					for (int i = 0; i < cl.Length; i++)
					{
						if (cl[i].TournamentCode == r.clRecord.code && (cl[i].conf == r.clRecord.conf || cl[i].conf == 6))
						{
							played[2 + i] += r.clRecord.played;
							goals[2 + i] += r.clRecord.goals;
							pens[2 + i] += r.pens[2];
							break;
						}
					}
				}
				pens[played.Length] += club == 0 ? r.pens[3] : 0;
			}
			// This season's club competition games are held by the competitions until the season's record is written.
			if (seasonRecord.Count > 0 && seasonRecord[0].clRecord.code == string.Empty && (club == 0 || club == teamID[0]))
			{
				for (int i = 0; i < cl.Length; i++)
				{
					played[2 + i] += cl[i].myPlayed;
					goals[2 + i] += cl[i].myGoals;
					pens[2 + i] += cl[i].myPlayed > 0 ? seasonRecord[0].pens[2] : 0;
				}
			}
			AddRow(Localization.Get("League"), played[0], goals[0], pens[0]);
			AddRow(Localization.Get("Cup"), played[1], goals[1], pens[1]);
			for (int i = 0; i < cl.Length; i++)
			{
				if (played[2 + i] > 0)
				{
					AddRow(cl[i].TournamentName, played[2 + i], goals[2 + i], pens[2 + i]);
				}
			}
			int totalPlayed = 0;
			int totalGoals = 0;
			int totalPens = 0;
			for (int i = 0; i < played.Length; i++)
			{
				totalPlayed += played[i];
				totalGoals += goals[i];
				totalPens += pens[i];
			}
			if (club == 0)
			{
				// His nation's games, friendlies too, are the career's games that no club record holds.
				AddRow(Localization.Get("International"), TotalCareerGames() - totalPlayed, TotalCareerGoals() - totalGoals, pens[played.Length]);
				totalPens += pens[played.Length];
				totalPlayed = TotalCareerGames();
				totalGoals = TotalCareerGoals();
			}
			AddRow(Localization.Get("Total"), totalPlayed, totalGoals, totalPens);
		}

		static void AddRow(string hdr, int played, int goals, int pens)
		{
			guiClubDetailHdr.Add(hdr);
			guiClubDetailPlayed.Add(played.ToString());
			guiClubDetailGoals.Add(goals.ToString());
			guiClubDetailRatio.Add(played > 0 ? ((float)goals / played).ToString("0.00") : "0.00");
			guiClubDetailPens.Add(pens.ToString());
		}
	}
}
