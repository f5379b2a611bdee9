using System;
using System.IO;
using System.Collections.Generic;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// The career's seasons. Each season list has one entry a season, index 0 being the current
	/// season; a season*Status entry holds the MatchStatus code of each of that season's games in
	/// that competition.
	/// </summary>
	public partial class Career
	{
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
	}
}
