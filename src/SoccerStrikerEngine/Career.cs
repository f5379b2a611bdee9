using System;
using System.IO;
using System.Collections.Generic;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// The player: his nationality, his clubs and his contract. The club lists hold one entry per
	/// club he has played for, index 0 being the current club; league is the level (0 = top) and
	/// teamID indexes SSEngine.clubs.
	/// </summary>
	public class Career
	{
		public int myConfederation;
		public int myCountry;
		public int internationalID;
		public string myISO = string.Empty;
		public int myKit;
		public string myCountryName = string.Empty;

		public List<int> conf = new List<int>();
		public List<int> country = new List<int>();
		public List<int> league = new List<int>();
		public List<int> teamID = new List<int>();
		public List<int> fee = new List<int>();

		// The contract with the current club: coins a week, a goal and a win, and seasons left.
		public int wage;
		public int goalBonus;
		public int winBonus;
		public int contract;

		// 1-20; the clubs that offer contracts are the ones near it in strength.
		public int reputation = 8;

		public void SetPersonalDetails(int confid, int countryid, int intid, string iso, int kitIndex, string countryName)
		{
			myConfederation = confid;
			myCountry = countryid;
			internationalID = intid;
			myISO = iso;
			myKit = kitIndex;
			myCountryName = countryName;
		}

		public int MyInternationalID()
		{
			return internationalID;
		}

		public bool HasAClub()
		{
			return teamID.Count > 0;
		}

		/// <summary>
		/// Clears the clubs and contract of a previous career; the nationality stays.
		/// </summary>
		public void NewCareer()
		{
			conf.Clear();
			country.Clear();
			league.Clear();
			teamID.Clear();
			fee.Clear();
			reputation = 8;
		}

		public void JoinClub(int iConf, int iCountry, int iLeague, int clubID, int transferFee)
		{
			conf.Insert(0, iConf);
			country.Insert(0, iCountry);
			league.Insert(0, iLeague);
			teamID.Insert(0, clubID);
			fee.Insert(0, transferFee);
		}

		public void ReSign(int wageOffer, int goalbonus, int winbonus, int contractLength)
		{
			wage = wageOffer;
			goalBonus = goalbonus;
			winBonus = winbonus;
			contract = contractLength;
		}

		public void SaveData(StreamWriter writer)
		{
			writer.WriteLine(myConfederation);
			writer.WriteLine(myCountry);
			writer.WriteLine(internationalID);
			writer.WriteLine(myISO);
			writer.WriteLine(myKit);
			writer.WriteLine(myCountryName);
			writer.WriteLine(wage);
			writer.WriteLine(goalBonus);
			writer.WriteLine(winBonus);
			writer.WriteLine(contract);
			writer.WriteLine(reputation);
			writer.WriteLine(teamID.Count);
			for (int i = 0; i < teamID.Count; i++)
			{
				writer.WriteLine(conf[i] + ";" + country[i] + ";" + league[i] + ";" + teamID[i] + ";" + fee[i]);
			}
		}

		public void LoadData(StreamReader reader)
		{
			NewCareer();
			myConfederation = Int32.Parse(reader.ReadLine());
			myCountry = Int32.Parse(reader.ReadLine());
			internationalID = Int32.Parse(reader.ReadLine());
			myISO = reader.ReadLine();
			myKit = Int32.Parse(reader.ReadLine());
			myCountryName = reader.ReadLine();
			wage = Int32.Parse(reader.ReadLine());
			goalBonus = Int32.Parse(reader.ReadLine());
			winBonus = Int32.Parse(reader.ReadLine());
			contract = Int32.Parse(reader.ReadLine());
			reputation = Int32.Parse(reader.ReadLine());
			int clubsPlayedFor = Int32.Parse(reader.ReadLine());
			for (int i = 0; i < clubsPlayedFor; i++)
			{
				string[] club = reader.ReadLine().Split(';');
				conf.Add(Int32.Parse(club[0]));
				country.Add(Int32.Parse(club[1]));
				league.Add(Int32.Parse(club[2]));
				teamID.Add(Int32.Parse(club[3]));
				fee.Add(Int32.Parse(club[4]));
			}
		}

		// The career's seasons. Each season list has one entry a season, index 0 being the current
		// season; a season*Status entry holds the MatchStatus code of each of that season's games in
		// that competition.
		public List<SeasonRecord> seasonRecord = new List<SeasonRecord> { new SeasonRecord() };
		public List<int> seasonLeaguePlayed = new List<int> { 0 };
		public List<List<int>> seasonLeagueStatus = new List<List<int>> { new List<int>() };
		public List<List<int>> seasonCupStatus = new List<List<int>> { new List<int>() };
		public List<List<int>> seasonCLStatus = new List<List<int>> { new List<int>() };
		public List<List<int>> seasonELStatus = new List<List<int>> { new List<int>() };
		public List<List<int>> seasonInternationalStatus = new List<List<int>> { new List<int>() };

		// Called up by his nation.
		public bool ictSelection;
		public int totalInternationalPlayed;
		public string myName = string.Empty;

		int careerGames;
		int careerGoals;
		int careerShots;

		public string MyName
		{
			get { return myName; }
		}

		public int TotalCareerGames()
		{
			return careerGames;
		}

		public int TotalCareerGoals()
		{
			return careerGoals;
		}

		public int TotalCareerShotsInt()
		{
			return careerShots;
		}

		List<List<int>>[] StatusLists()
		{
			return new List<List<int>>[] { seasonLeagueStatus, seasonCupStatus, seasonCLStatus, seasonELStatus, seasonInternationalStatus };
		}

		/// <summary>
		/// The season lists of a career that has not played yet.
		/// </summary>
		public void ClearSeasons()
		{
			seasonRecord.Clear();
			seasonLeaguePlayed.Clear();
			foreach (List<List<int>> s in StatusLists())
			{
				s.Clear();
			}
			careerGames = 0;
			careerGoals = 0;
			careerShots = 0;
			totalInternationalPlayed = 0;
			ictSelection = false;
			NewSeason();
		}

		public void NewSeason()
		{
			seasonRecord.Insert(0, new SeasonRecord());
			seasonLeaguePlayed.Insert(0, 0);
			foreach (List<List<int>> s in StatusLists())
			{
				s.Insert(0, new List<int>());
			}
		}

		/// <summary>
		/// Counts one game of the player's team: matchType L is the league, C the cup, CL and EL
		/// the club competitions, anything else his nation's games.
		/// </summary>
		public void CountMatch(string matchType, MatchStatus status, int goals, int shots, int pens)
		{
			List<List<int>> statuses = seasonInternationalStatus;
			if (matchType == "L") statuses = seasonLeagueStatus;
			else if (matchType == "C") statuses = seasonCupStatus;
			else if (matchType == "CL") statuses = seasonCLStatus;
			else if (matchType == "EL") statuses = seasonELStatus;
			statuses[0].Add(status.GetIntStatus);
			seasonRecord[0].pens[statuses == seasonLeagueStatus ? 0 : statuses == seasonCupStatus ? 1 : statuses == seasonInternationalStatus ? 3 : 2] += pens;

			if (status.didPlay)
			{
				careerGames++;
				careerGoals += goals;
				careerShots += shots;
				if (statuses == seasonLeagueStatus)
				{
					seasonLeaguePlayed[0]++;
				}
				else if (statuses == seasonInternationalStatus)
				{
					totalInternationalPlayed++;
				}
			}
		}

		public void SaveSeasons(StreamWriter writer)
		{
			writer.WriteLine(myName);
			writer.WriteLine(careerGames + ";" + careerGoals + ";" + careerShots + ";" + totalInternationalPlayed + ";" + ictSelection);
			writer.WriteLine(seasonRecord.Count);
			for (int i = 0; i < seasonRecord.Count; i++)
			{
				writer.WriteLine(seasonLeaguePlayed[i]);
				foreach (List<List<int>> s in StatusLists())
				{
					writer.WriteLine(string.Join(";", s[i]));
				}
				seasonRecord[i].SaveData(writer);
			}
		}

		public void LoadSeasons(StreamReader reader)
		{
			myName = reader.ReadLine();
			string[] f = reader.ReadLine().Split(';');
			careerGames = Int32.Parse(f[0]);
			careerGoals = Int32.Parse(f[1]);
			careerShots = Int32.Parse(f[2]);
			totalInternationalPlayed = Int32.Parse(f[3]);
			ictSelection = bool.Parse(f[4]);
			int seasons = Int32.Parse(reader.ReadLine());
			seasonRecord.Clear();
			seasonLeaguePlayed.Clear();
			foreach (List<List<int>> s in StatusLists())
			{
				s.Clear();
			}
			for (int i = 0; i < seasons; i++)
			{
				seasonLeaguePlayed.Add(Int32.Parse(reader.ReadLine()));
				foreach (List<List<int>> s in StatusLists())
				{
					List<int> codes = new List<int>();
					foreach (string code in reader.ReadLine().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					{
						codes.Add(Int32.Parse(code));
					}
					s.Add(codes);
				}
				SeasonRecord record = new SeasonRecord();
				record.LoadData(reader);
				seasonRecord.Add(record);
			}
		}

		// The club history screens' lists: one row per competition with games, goals and goals a game,
		// counted from the season records of the club (CareerClubDetail) or of the whole career
		// (CareerClubTotal).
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
