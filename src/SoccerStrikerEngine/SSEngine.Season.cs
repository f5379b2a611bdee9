using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using System.Collections.Generic;
using SoccerStrikerEngine;

/// <summary>
/// The season: the calendar of the career club's league rounds and cup rounds, the next fixture,
/// the result of each match and the end of the season. Cup round k is played before league
/// round CupWeek(k). The other competitions join the calendar through NextCompetitionFixture,
/// which is asked first, before each league round, for a fixture of theirs dated before it.
/// </summary>
public partial class SSEngine
{
	// A career lasts this many seasons (Alltime.EndOfSeason).
	public const int MAX_SEASONS = 18;
	// eventID of the other competitions' fixtures start here; below it is a league or cup round.
	public const int COMPETITION_EVENTS = 1000;

	// The trophy of each league level.
	public static string[] leaguePrefabs = { "Trophies/LEAGUE1", "Trophies/LEAGUE2", "Trophies/LEAGUE3", "Trophies/LEAGUE4" };

	// A match's round of results for the Results scene, or the season's for EndOfSeason.
	public static List<string> guiTeam1 = new List<string>();
	public static List<string> guiTeam2 = new List<string>();
	public static List<string> guiResult = new List<string>();
	public static string guiCompetitionName = string.Empty;

	int currentSeason;

	public int CurrentSeason
	{
		get { return currentSeason; }
	}

	// The season's other competitions (competitions helper).
	partial void StartCompetitionSeason();
	partial void EndCompetitionSeason();
	partial void NextCompetitionFixture(int leagueRound, ref bool found);
	partial void ProcessCompetitionResult(int eventID, int scored, int conceded, int pens, int oppPens, int myGoals, int myShots, int myPens, int myPensTaken);

	int MyClub
	{
		get { return myCareer.teamID[0]; }
	}

	/// <summary>
	/// The week of the league that cup round k is played before.
	/// </summary>
	int CupWeek(int k)
	{
		return (k + 1) * worldLeagues.domesticLeague.Rounds / (worldLeagues.domesticCup.numberOfRounds + 1);
	}

	bool CupRoundNext()
	{
		DomesticCup cup = worldLeagues.domesticCup;
		return !cup.Completed() && CupWeek(cup.round) <= worldLeagues.domesticLeague.round;
	}

	partial void InitialiseSeason()
	{
		currentSeason = 0;
		myCareer.ClearSeasons();
		myCareer.myName = internationalTeams[myCareer.MyInternationalID()].strikerName;
		StartDomesticSeason();
		StartCompetitionSeason();
	}

	partial void ClubChanged()
	{
		StartDomesticSeason();
	}

	/// <summary>
	/// This season's league and cup for the career club, as far as its first fixture.
	/// </summary>
	void StartDomesticSeason()
	{
		int c = clubs[MyClub].confID;
		int k = clubs[MyClub].countryID;
		int level = clubs[MyClub].lastLeagueIndex;
		myCareer.league[0] = level;
		worldLeagues.domesticLeague = new DomesticLeague();
		worldLeagues.domesticLeague.Initialise(c, k, level, worldLeagues.leagueNames[c][k][level], worldLeagues.leagueTeams[c][k][level]);
		List<int> entrants = new List<int>();
		for (int l = 0; l < worldLeagues.numberOfLeaguesLength[c][k]; l++)
		{
			entrants.AddRange(worldLeagues.leagueTeams[c][k][l]);
		}
		worldLeagues.domesticCup = new DomesticCup();
		worldLeagues.domesticCup.Initialise(c, k, worldLeagues.cupName[c][k], entrants);
		MoveCalendarOn();
	}

	/// <summary>
	/// Plays every league and cup round in which the career club has no game (the cup's draws
	/// included), up to its next game or the end of the domestic season.
	/// </summary>
	void MoveCalendarOn()
	{
		DomesticLeague league = worldLeagues.domesticLeague;
		DomesticCup cup = worldLeagues.domesticCup;
		while (true)
		{
			if (CupRoundNext())
			{
				if (!cup.DrawMade())
				{
					cup.Draw();
				}
				if (cup.Slot(MyClub) >= 0)
				{
					return;
				}
				cup.PlayRound(-1, 0, 0, 0, 0, clubs);
			}
			else if (league.Completed() || league.Slot(league.round, MyClub) >= 0)
			{
				return;
			}
			else
			{
				league.PlayRound(league.round, -1, 0, 0, clubs);
			}
		}
	}

	/// <summary>
	/// The main menu's play button: opens the career's next match (PlayMatch reads it from
	/// PlayerPrefs "PlayMatchParameters"), or once the season is over ends it and opens EndOfSeason.
	/// </summary>
	public void PlayNextFixture()
	{
		if (!myCareer.HasAClub())
		{
			SceneManager.LoadScene("CountryPicker");
			return;
		}
		if (worldLeagues.domesticLeague == null || worldLeagues.domesticLeague.teams.IndexOf(MyClub) < 0)
		{
			StartDomesticSeason();
		}
		DomesticLeague league = worldLeagues.domesticLeague;
		DomesticCup cup = worldLeagues.domesticCup;

		bool found = false;
		NextCompetitionFixture(league.round, ref found);
		if (found)
		{
			return;
		}

		int venue = 0;
		Club me = clubs[MyClub];
		if (CupRoundNext())
		{
			Club opp = clubs[cup.Opponent(MyClub, ref venue)];
			string round = Localization.Get(cup.RoundName(cup.round));
			string cupName = Localization.Get(cup.name);
			OpenMatch(me.Clubname, me.Strength, opp.Clubname, opp.Strength, cupName, "C", round, "KO", 0, 0, venue,
			          me.kitIndex, opp.kitIndex, string.Empty, string.Empty, false, cupName + " " + round, cup.round,
			          "Trophies/CUP", Attendance(venue, me, opp, cup.round == cup.numberOfRounds - 1), cupName);
		}
		else if (!league.Completed())
		{
			Club opp = clubs[league.Opponent(league.round, MyClub, ref venue)];
			string round = Localization.Get("Round") + " " + (league.round + 1);
			bool promotion = league.level > 0 && league.Position(MyClub) < PromotionPlaces(league.teams.Count);
			OpenMatch(me.Clubname, me.Strength, opp.Clubname, opp.Strength, league.name, "L", round, "L", 0, 0, venue,
			          me.kitIndex, opp.kitIndex, string.Empty, string.Empty, promotion, league.name + " " + round, league.round,
			          leaguePrefabs[Mathf.Min(league.level, leaguePrefabs.Length - 1)], Attendance(venue, me, opp, false), league.name);
		}
		else
		{
			EndOfSeason();
		}
	}

	/// <summary>
	/// The crowd in percent of the ground: the home club's strength times five, full for a final.
	/// </summary>
	static int Attendance(int venue, Team me, Team opp, bool final)
	{
		if (final)
		{
			return 100;
		}
		return Mathf.Min(100, Mathf.Max(10, (venue == 0 ? me.Strength : opp.Strength) * 5));
	}

	/// <summary>
	/// Chooses the player's part in the match from his bans, injuries and form, writes the
	/// match's set-up as PlayMatch.GetMatchDetails reads it (fields 10 and 17-19 unused) and opens
	/// the match. venue: 0 home, 1 away, 2 neutral. Also for the other competitions' fixtures.
	/// </summary>
	public void OpenMatch(string myTeam, int myStrength, string opponent, int oppStrength, string matchName, string matchType,
	                      string matchSubType, string matchVariety, int goalsLeg1, int letinLeg1, int venue, int myKit, int oppKit,
	                      string myISO, string oppISO, bool promotion, string abbv, int eventID, string trophy, int attendance, string social)
	{
		matchStatus.Select();
		string[] p = {
			myTeam, myStrength.ToString(), opponent, oppStrength.ToString(), matchName, matchType, matchSubType, matchVariety,
			goalsLeg1.ToString(), letinLeg1.ToString(), string.Empty, venue.ToString(), myKit.ToString(), oppKit.ToString(),
			myISO, oppISO, promotion.ToString(), string.Empty, string.Empty, string.Empty, abbv, eventID.ToString(), trophy,
			matchStatus.yellowCards.ToString(), attendance.ToString(), social };
		PlayerPrefs.SetString("PlayMatchParameters", string.Join(";", p));
		SceneManager.LoadScene("PlayMatch");
	}

	/// <summary>
	/// The player's form from the match (1-10), which helps him keep his place, and XP for playing.
	/// </summary>
	public void MatchRating(int myGoals, int myShots, int oppStrength, int chancesOffered)
	{
		if (!matchStatus.didPlay)
		{
			return;
		}
		int missed = Mathf.Max(0, Mathf.Max(chancesOffered, myShots) - myGoals);
		int rating = Mathf.Min(10, Mathf.Max(1, 6 + 2 * myGoals - missed / 2 + (oppStrength >= 15 ? 1 : 0)));
		matchStatus.form = rating;
		xpBrain.AddXP(rating);
	}

	/// <summary>
	/// The result of the career's match, as PlayMatch reports it: recorded in its competition,
	/// with the rest of that round played; then the season's statistics, cards, bans and
	/// injuries, and the calendar moved on to the next fixture. rc is the length of a red card's
	/// ban. Fills guiTeam1/guiTeam2/guiResult with the round's results.
	/// </summary>
	public void ProcessResult(int eventID, string matchType, int scored, int conceded, int pens, int oppPens, int myGoals, int myShots,
	                          int myPens, int myPensTaken, int mins, bool injury, int yc, int rc, int oppStrength)
	{
		DomesticLeague league = worldLeagues.domesticLeague;
		DomesticCup cup = worldLeagues.domesticCup;
		SeasonRecord record = myCareer.seasonRecord[0];
		int goals = matchStatus.didPlay ? myGoals : 0;
		int played = matchStatus.didPlay ? 1 : 0;

		if (eventID >= COMPETITION_EVENTS)
		{
			ProcessCompetitionResult(eventID, scored, conceded, pens, oppPens, myGoals, myShots, myPens, myPensTaken);
		}
		else if (matchType == "C")
		{
			if (eventID != cup.round)
			{
				D.error("SSEngine: cup round " + eventID + " reported, round " + cup.round + " is next");
				return;
			}
			cup.PlayRound(MyClub, scored, conceded, pens, oppPens, clubs);
			cup.PrintRoundResults(eventID, clubs);
			CupRecord cr = record.cupRecord;
			bool won = cup.winner == MyClub;
			cr.Update(league.conf, league.country, league.level, MyClub, CupResult(cup, won), cup.RoundReached(MyClub), won,
			          cup.entrants.Count, cr.played + played, cr.goals + goals);
			if (won)
			{
				myHonours.AddHonour(Localization.Get(cup.name), "Trophies/CUP", 0, 20 + league.level, MyClub, false, "CUP");
				BreakingNews.AddMessage(Localization.Get("CompetitionWinMsg") + Localization.Get(cup.name) + " !");
				if (matchStatus.didPlay)
				{
					xpBrain.AddXP(100);
				}
			}
		}
		else
		{
			if (eventID != league.round)
			{
				D.error("SSEngine: league round " + eventID + " reported, round " + league.round + " is next");
				return;
			}
			league.PlayRound(eventID, MyClub, scored, conceded, clubs);
			league.PrintRoundResults(eventID, clubs);
			LeagueRecord lr = record.leagueRecord;
			lr.Update(league.conf, league.country, league.level, MyClub, league.Position(MyClub), league.teams.Count,
			          lr.played + played, lr.goals + goals, 999, 999);
		}

		// International friendlies come as matchType L, with an eventID of the other competitions.
		myCareer.CountMatch(eventID >= COMPETITION_EVENTS && matchType == "L" ? "IFR" : matchType, matchStatus, goals, matchStatus.didPlay ? myShots : 0, matchStatus.didPlay ? myPens : 0);
		matchStatus.AfterMatch(injury, yc, rc);
		allTime.Update(matchStatus, myGoals, myShots);
		MoveCalendarOn();
	}

	static string CupResult(DomesticCup cup, bool won)
	{
		return Localization.Get(cup.name) + " " + Localization.Get(won ? "Champions" : cup.RoundName(cup.round - 1));
	}

	static int PromotionPlaces(int clubsInLeague)
	{
		return clubsInLeague >= 6 ? 2 : 1;
	}

	/// <summary>
	/// After the last fixture: the season's records, honours and EndOfSeason list, the final
	/// positions, promotion and relegation, contracts and new offers, then the next season.
	/// </summary>
	void EndOfSeason()
	{
		DomesticLeague league = worldLeagues.domesticLeague;
		DomesticCup cup = worldLeagues.domesticCup;
		SeasonRecord record = myCareer.seasonRecord[0];
		List<int> final = league.FinalPositions();
		int pos = final.IndexOf(MyClub);

		guiTeam1.Clear();
		guiTeam2.Clear();
		guiResult.Clear();
		guiCompetitionName = Localization.Get("EndOfSeason");
		guiTeam1.Add(league.name);
		guiTeam2.Add(clubs[final[0]].Clubname);
		guiResult.Add(WorldLeagues.Ordinal(pos + 1) + "/" + final.Count);
		guiTeam1.Add(Localization.Get(cup.name));
		guiTeam2.Add(clubs[cup.winner].Clubname);
		guiResult.Add(cup.winner == MyClub ? Localization.Get("Champions") : Localization.Get(cup.RoundName(cup.RoundReached(MyClub))));

		LeagueRecord lr = record.leagueRecord;
		lr.Update(league.conf, league.country, league.level, MyClub, pos, final.Count, lr.played, lr.goals, 999, 999);
		if (pos == 0)
		{
			myHonours.AddHonour(league.name, leaguePrefabs[Mathf.Min(league.level, leaguePrefabs.Length - 1)], 0, 10 + league.level, MyClub, false, "LGE");
			BreakingNews.AddMessage(Localization.Get("CompetitionWinMsg") + league.name + " !");
			xpBrain.AddXP(150);
		}
		EndCompetitionSeason();

		FinalPositions(league, final);
		int seasonGoals = record.leagueRecord.goals + record.cupRecord.goals;
		if (seasonGoals >= 15)
		{
			myCareer.reputation = Mathf.Min(20, myCareer.reputation + 1);
		}
		else if (seasonGoals < 5)
		{
			myCareer.reputation = Mathf.Max(1, myCareer.reputation - 1);
		}
		myCareer.contract = Mathf.Max(0, myCareer.contract - 1);

		allTime.EndOfSeason(currentSeason + 1, MAX_SEASONS);
		allTime.Check(myCareer);
		allTime.SaveData();
		contracts.NewSeason();
		GenerateTransferOffers();

		currentSeason++;
		myCareer.NewSeason();
		matchStatus.NewSeason();
		StartDomesticSeason();
		StartCompetitionSeason();
		SaveGameData(automatic);
		SceneManager.LoadScene("EndOfSeason");
	}

	/// <summary>
	/// The league's final order into its clubs and WorldLeagues.leagueTeams: the top clubs of a
	/// lower league swap places with the bottom clubs of the league above.
	/// </summary>
	void FinalPositions(DomesticLeague league, List<int> final)
	{
		int[][] levels = worldLeagues.leagueTeams[league.conf][league.country];
		for (int i = 0; i < final.Count; i++)
		{
			clubs[final[i]].lastLeague = league.name;
			clubs[final[i]].lastFinish = WorldLeagues.Ordinal(i + 1);
		}
		List<int> mine = new List<int>(final);
		int places = PromotionPlaces(final.Count);
		if (league.level > 0)
		{
			List<int> above = new List<int>(levels[league.level - 1]);
			int n = Mathf.Min(places, above.Count);
			List<int> up = mine.GetRange(0, n);
			List<int> down = above.GetRange(above.Count - n, n);
			mine.RemoveRange(0, n);
			mine.InsertRange(0, down);
			above.RemoveRange(above.Count - n, n);
			above.AddRange(up);
			SetLeague(league.level - 1, above);
		}
		if (league.level + 1 < levels.Length)
		{
			List<int> below = new List<int>(levels[league.level + 1]);
			int n = Mathf.Min(places, below.Count);
			List<int> down = mine.GetRange(mine.Count - n, n);
			List<int> up = below.GetRange(0, n);
			mine.RemoveRange(mine.Count - n, n);
			mine.AddRange(up);
			below.RemoveRange(0, n);
			below.InsertRange(0, down);
			SetLeague(league.level + 1, below);
		}
		SetLeague(league.level, mine);
		myCareer.league[0] = clubs[MyClub].lastLeagueIndex;
	}

	void SetLeague(int level, List<int> ids)
	{
		DomesticLeague league = worldLeagues.domesticLeague;
		worldLeagues.leagueTeams[league.conf][league.country][level] = ids.ToArray();
		worldLeagues.numberOfTeamsInLeagueLength[league.conf][league.country][level] = ids.Count;
		for (int i = 0; i < ids.Count; i++)
		{
			clubs[ids[i]].lastLeagueIndex = level;
			clubs[ids[i]].lastLeaguePos = i;
		}
	}

	partial void SaveSeason(string path)
	{
		if (!myCareer.HasAClub() || worldLeagues.domesticLeague == null)
		{
			return;
		}
		FileStream fileStream = new FileStream(path + "/season.dat", FileMode.Create);
		StreamWriter writer = new StreamWriter(fileStream);
		writer.WriteLine(currentSeason);
		myCareer.SaveSeasons(writer);
		matchStatus.SaveData(writer);
		xpBrain.SaveData(writer);
		worldLeagues.domesticLeague.SaveData(writer);
		worldLeagues.domesticCup.SaveData(writer);
		// The clubs' last finish, which promotion and relegation change.
		for (int i = 1; i < clubs.Count; i++)
		{
			writer.WriteLine(clubs[i].lastLeagueIndex + ";" + clubs[i].lastLeaguePos + ";" + clubs[i].lastFinish + ";" + clubs[i].lastLeague);
		}
		writer.Close();
		fileStream.Close();
	}

	partial void LoadSeason(string path)
	{
		if (!File.Exists(path + "/season.dat"))
		{
			return;
		}
		FileStream fileStream = new FileStream(path + "/season.dat", FileMode.Open);
		StreamReader reader = new StreamReader(fileStream);
		try
		{
			currentSeason = Int32.Parse(reader.ReadLine());
			myCareer.LoadSeasons(reader);
			matchStatus.LoadData(reader);
			xpBrain.LoadData(reader);
			worldLeagues.domesticLeague = new DomesticLeague();
			worldLeagues.domesticLeague.LoadData(reader);
			worldLeagues.domesticCup = new DomesticCup();
			worldLeagues.domesticCup.LoadData(reader);
			for (int i = 1; i < clubs.Count; i++)
			{
				string[] f = reader.ReadLine().Split(new char[] { ';' }, 4);
				clubs[i].lastLeagueIndex = Int32.Parse(f[0]);
				clubs[i].lastLeaguePos = Int32.Parse(f[1]);
				clubs[i].lastFinish = f[2];
				clubs[i].lastLeague = f[3];
			}
			RebuildLeagueTeams();
		}
		catch (Exception e)
		{
			D.error(e + " Season load error");
		}
		reader.Close();
		fileStream.Close();
	}

	/// <summary>
	/// WorldLeagues.leagueTeams from the clubs' levels and positions.
	/// </summary>
	void RebuildLeagueTeams()
	{
		for (int c = 0; c < worldLeagues.confederationLength; c++)
		{
			for (int k = 0; k < worldLeagues.numberOfCountriesLength[c]; k++)
			{
				for (int l = 0; l < worldLeagues.numberOfLeaguesLength[c][k]; l++)
				{
					List<Club> members = clubs.FindAll(delegate(Club club) { return club.clubID > 0 && club.confID == c && club.countryID == k && club.lastLeagueIndex == l; });
					members.Sort(delegate(Club a, Club b) { return a.lastLeaguePos - b.lastLeaguePos; });
					int[] ids = new int[members.Count];
					for (int i = 0; i < ids.Length; i++)
					{
						ids[i] = members[i].clubID;
					}
					worldLeagues.leagueTeams[c][k][l] = ids;
					worldLeagues.numberOfTeamsInLeagueLength[c][k][l] = ids.Length;
				}
			}
		}
	}
}
