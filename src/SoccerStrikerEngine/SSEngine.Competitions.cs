using UnityEngine;
using System.Collections.Generic;
using System.IO;
using SoccerStrikerEngine;

/// <summary>
/// The competitions beyond the domestic league and cup: the continental club competitions (cl),
/// the confederation championships and the World Cup (interContinental) and the international
/// friendlies. Their dates are spread over the season between the league rounds
/// (NextCompetitionFixture); the career's fixtures among them carry eventID COMPETITION_EVENTS + date.
/// </summary>
public partial class SSEngine
{
	public ClubCompetition[] cl;
	public Competition[] interContinental;
	public IntFriendly intFriendly;

	const int DATE_CLUB = 0;
	const int DATE_INTERNATIONAL = 1;
	const int DATE_FRIENDLY = 2;
	// this season's competition dates in calendar order: kind and place in the season (per mille)
	List<int> compDateKind = new List<int>();
	List<int> compDatePlace = new List<int>();
	int compDateIdx;
	static string[] competitionFiles = { "Data/IC0", "Data/IC1", "Data/IC2", "Data/IC3", "Data/IC4", "Data/IC5", "Data/WC" };
	static string[] confederationNames = { "CONCACAF", "UEFA", "CONMEBOL", "ASIA", "CAF", "OCEANIA" };
	const string competitionsFile = "/competitions.dat";

	partial void CreateCompetitions()
	{
		cl = new ClubCompetition[7];
		for (int i = 0; i < cl.Length; i++)
		{
			cl[i] = new ClubCompetition();
			cl[i].conf = i;
			cl[i].TournamentType = i < 6 ? "CL" : "EL";
			cl[i].TournamentCode = cl[i].TournamentType;
			cl[i].TournamentName = i < 6 ? confederationNames[i] + " Champions Cup" : "Continental Cup";
			cl[i].prefab = "Trophies/" + cl[i].TournamentType;
			cl[i].rank = i < 6 ? 3 : 4;
		}
		interContinental = new Competition[7];
		for (int i = 0; i < interContinental.Length; i++)
		{
			interContinental[i] = new Competition();
			interContinental[i].SetArrayIndex(i);
			interContinental[i].Initialise(competitionFiles[i]);
		}
		intFriendly = new IntFriendly();
	}

	/// <summary>
	/// Seasons 0-1 of every four hold the confederation championships (qualifying, then finals),
	/// seasons 2-3 the World Cup.
	/// </summary>
	bool WorldCupSeason
	{
		get { return CurrentSeason % 4 >= 2; }
	}

	/// <summary>
	/// The championship the career's nation plays this season.
	/// </summary>
	int MyInternationalCompetition
	{
		get { return WorldCupSeason ? 6 : myCareer.myConfederation; }
	}

	List<int> NationsOf(int conf)
	{
		List<int> ids = new List<int>();
		for (int i = 1; i < internationalTeams.Count; i++)
		{
			if (internationalTeams[i].confID == conf)
			{
				ids.Add(i);
			}
		}
		return ids;
	}

	/// <summary>
	/// Draws what starts this season: the club competitions from last season's league positions,
	/// every second season a new qualifying draw, otherwise the finals once qualifying is complete,
	/// and the friendlies. Then the season's competition dates are laid out.
	/// </summary>
	partial void StartCompetitionSeason()
	{
		DrawClubCompetitions();
		int first = WorldCupSeason ? 6 : 0;
		int end = WorldCupSeason ? 7 : 6;
		for (int i = first; i < end; i++)
		{
			Competition c = interContinental[i];
			if (CurrentSeason % 2 == 0)
			{
				c.ClearResults();
				c.ClearLeagueTableData();
				int groupBegin = 0;
				for (int conf = 0; conf < 6; conf++)
				{
					if (i == 6 || i == conf)
					{
						List<int> ids = NationsOf(conf);
						int groups = i == 6 ? ids.Count / c.numberOfTeamsInLeagueLengthQ[groupBegin] : c.numberOfLeaguesLengthQ;
						c.LoadTeamsQualifyingSeeded(ids.ToArray(), ids.Count, groupBegin, groups, internationalTeams);
						groupBegin += groups;
					}
				}
				c.FindIntIDQualifying(myCareer, internationalTeams);
			}
			else if (c.QualifyingRoundCompleted() && !c.TournamentStarted())
			{
				c.TournamentDraw(internationalTeams, myCareer);
			}
		}
		intFriendly.InitialiseFriendlies(internationalTeams, myCareer.MyInternationalID());
		// called up while playing in a top league
		myCareer.ictSelection = myCareer.HasAClub() && myCareer.league[0] == 0;
		compDateKind.Clear();
		compDatePlace.Clear();
		compDateIdx = 0;
		int clubDates = 0;
		for (int i = 0; i < cl.Length; i++)
		{
			clubDates = Mathf.Max(clubDates, cl[i].Dates);
		}
		int intDates = 0;
		for (int i = first; i < end; i++)
		{
			Competition c = interContinental[i];
			intDates = Mathf.Max(intDates, CurrentSeason % 2 == 0 ? c.numberOfWeeksLengthQ[0] : Competition.MAX_GROUP_GAMES_TOURNAMENT + c.numberOfKnockoutRounds);
		}
		AddCompetitionDates(DATE_CLUB, clubDates, 0);
		AddCompetitionDates(DATE_INTERNATIONAL, intDates, 1);
		AddCompetitionDates(DATE_FRIENDLY, intFriendly.numberOfIntFriendlies, 2);
	}

	/// <summary>
	/// Spreads n dates evenly over the season, keeping the list in calendar order.
	/// </summary>
	void AddCompetitionDates(int kind, int n, int offset)
	{
		for (int d = 0; d < n; d++)
		{
			int place = (d + 1) * 1000 / (n + 1) + offset;
			int at = compDatePlace.Count;
			while (at > 0 && compDatePlace[at - 1] > place)
			{
				at--;
			}
			compDateKind.Insert(at, kind);
			compDatePlace.Insert(at, place);
		}
	}

	/// <summary>
	/// Entry from the final positions of the top leagues (WorldLeagues.Qualification): the group
	/// stage entrants of a confederation's champions' competition go straight into its groups,
	/// the qualifying entrants play the qualifying ties, filled up with the next clubs of its top
	/// leagues; the second competition takes the EL entrants of all confederations, filled up
	/// with the best placed clubs left.
	/// </summary>
	void DrawClubCompetitions()
	{
		List<int> elDirect = new List<int>();
		List<int> rest = new List<int>();
		for (int conf = 0; conf < 6; conf++)
		{
			List<int> direct = new List<int>();
			List<int> others = new List<int>();
			List<int> fill = new List<int>();
			foreach (int id in RankedClubs(conf))
			{
				Club c = clubs[id];
				int entry = worldLeagues.Qualification(conf, c.countryID, 0, c.lastLeaguePos, worldLeagues.numberOfTeamsInLeagueLength[conf][c.countryID][0]);
				if (entry == WorldLeagues.CLS) direct.Add(id);
				else if (entry == WorldLeagues.CLQ) others.Add(id);
				else if (entry == WorldLeagues.EL) elDirect.Add(id);
				else fill.Add(id);
			}
			int designated = others.Count;
			others.AddRange(fill);
			cl[conf].Draw(direct, others, designated);
			foreach (int id in fill)
			{
				if (!cl[conf].InQualifying(id) && !cl[conf].InTable(id))
				{
					rest.Add(id);
				}
			}
		}
		elDirect.Sort(CompareFinish);
		rest.Sort(CompareFinish);
		cl[6].Draw(elDirect, rest, 0);
	}

	/// <summary>
	/// Better final position first, then confederation and country order.
	/// </summary>
	int CompareFinish(int a, int b)
	{
		if (clubs[a].lastLeaguePos != clubs[b].lastLeaguePos) return clubs[a].lastLeaguePos - clubs[b].lastLeaguePos;
		if (clubs[a].confID != clubs[b].confID) return clubs[a].confID - clubs[b].confID;
		if (clubs[a].countryID != clubs[b].countryID) return clubs[a].countryID - clubs[b].countryID;
		return a - b;
	}

	/// <summary>
	/// The confederation's top-league clubs in order of finish.
	/// </summary>
	List<int> RankedClubs(int conf)
	{
		List<int> ids = new List<int>();
		for (int i = 1; i < clubs.Count; i++)
		{
			if (clubs[i].confID == conf && clubs[i].lastLeagueIndex == 0)
			{
				ids.Add(i);
			}
		}
		ids.Sort(CompareFinish);
		return ids;
	}

	/// <summary>
	/// Plays the competition dates due before league round leagueRound, up to the first one in
	/// which the career plays; that match is opened and found set. Once the league is over
	/// (leagueRound == its rounds) every date left is due.
	/// </summary>
	partial void NextCompetitionFixture(int leagueRound, ref bool found)
	{
		int rounds = worldLeagues.domesticLeague.Rounds;
		while (compDateIdx < compDateKind.Count && compDatePlace[compDateIdx] * rounds / 1000 <= leagueRound)
		{
			if (MyCompetitionFixture(compDateIdx))
			{
				found = true;
				return;
			}
			PlayCompetitionDate(compDateIdx, false, 0, 0, 0, 0, 0, 0, 0, 0);
			compDateIdx++;
		}
	}

	/// <summary>
	/// Stage of an international competition: 0 qualifying, 1 finals groups, 2 knockout, -1 none.
	/// </summary>
	static int InternationalStage(Competition c)
	{
		if (!c.QualifyingRoundCompleted())
		{
			return 0;
		}
		if (c.TournamentStarted() && c.gameWeekT < Competition.MAX_GROUP_GAMES_TOURNAMENT)
		{
			return 1;
		}
		if (c.TournamentStarted() && c.gameWeekT > Competition.MAX_GROUP_GAMES_TOURNAMENT && c.gameWeekKO < c.numberOfKnockoutRounds)
		{
			return 2;
		}
		return -1;
	}

	/// <summary>
	/// Whether the career's nation plays in its championship at this date and he is called up.
	/// </summary>
	bool MyNationPlays(Competition c)
	{
		int me = myCareer.MyInternationalID();
		if (!myCareer.ictSelection)
		{
			return false;
		}
		switch (InternationalStage(c))
		{
			case 0: return !c.SkipQualifyingGame(me);
			case 1: return !c.SkipGroupGame(me);
			case 2: return !c.SkipKOGame(me);
		}
		return false;
	}

	bool MyCompetitionFixture(int idx)
	{
		int fix1 = 0, fix2 = 0, tm1 = 0, tm2 = 0, lge = 0, ven = 0, leg1For = 0, leg1Against = 0;
		string matchName = string.Empty, subType = string.Empty, abbv = string.Empty, type = string.Empty, variety = string.Empty;
		int kind = compDateKind[idx];
		if (kind == DATE_CLUB)
		{
			int me = myCareer.teamID[0];
			for (int i = 0; i < cl.Length; i++)
			{
				if (cl[i].NextFixture(me, ref tm2, ref ven, ref subType, ref variety, ref leg1For, ref leg1Against))
				{
					Club my = clubs[me];
					Club opp = clubs[tm2];
					abbv = cl[i].TournamentCode + " " + Localization.Get(subType);
					OpenMatch(my.Clubname, my.Strength, opp.Clubname, opp.Strength, cl[i].TournamentName, cl[i].TournamentType, Localization.Get(subType), variety,
					          leg1For, leg1Against, ven, my.kitIndex, opp.kitIndex, my.ISO, opp.ISO, false, abbv, COMPETITION_EVENTS + idx, cl[i].prefab,
					          Attendance(ven, my, opp, ven == 2), abbv);
					return true;
				}
			}
			return false;
		}
		if (kind == DATE_FRIENDLY)
		{
			if (!myCareer.ictSelection || intFriendly.gameWeekF >= intFriendly.numberOfIntFriendlies)
			{
				return false;
			}
			intFriendly.GetNextInternationalFriendlyGameInformation(ref tm1, ref tm2, ref ven, ref matchName, ref subType, ref abbv, ref type, myCareer);
			WriteNationMatch(tm1, tm2, matchName, type, subType, "L", ven, abbv, idx, "Trophies/InvisibleTrophy");
			return true;
		}
		Competition c = interContinental[MyInternationalCompetition];
		if (!MyNationPlays(c))
		{
			return false;
		}
		switch (InternationalStage(c))
		{
			case 0:
				c.GetNextQualifyingGameInformation(ref fix1, ref fix2, ref tm1, ref tm2, ref lge, ref ven, ref matchName, ref subType, ref abbv, ref type, ref variety, myCareer);
				subType = Localization.Get(subType);
				break;
			case 1:
				c.GetNextGroupGameInformation(ref fix1, ref fix2, ref tm1, ref tm2, ref ven, ref matchName, ref subType, ref abbv, ref type, ref variety, myCareer);
				break;
			default:
				c.GetNextKOGameInformation(ref fix1, ref fix2, ref tm1, ref tm2, ref ven, ref matchName, ref subType, ref abbv, ref type, ref variety, myCareer);
				break;
		}
		WriteNationMatch(tm1, tm2, matchName, type, subType, variety, ven, abbv, idx, c.prefab);
		return true;
	}

	void WriteNationMatch(int tm1, int tm2, string matchName, string type, string subType, string variety, int ven, string abbv, int idx, string trophy)
	{
		International me = internationalTeams[tm1];
		International opp = internationalTeams[tm2];
		OpenMatch(me.Country, me.Strength, opp.Country, opp.Strength, matchName, type, subType, variety, 0, 0, ven, me.kitIndex, opp.kitIndex,
		          me.ISO, opp.ISO, false, abbv, COMPETITION_EVENTS + idx, trophy, 100, abbv);
	}

	/// <summary>
	/// Records the career's result of a competition date (eventID = COMPETITION_EVENTS + date) and plays
	/// the rest of that date; called by ProcessResult.
	/// </summary>
	partial void ProcessCompetitionResult(int eventID, int scored, int conceded, int pens, int oppPens, int myGoals, int myShots, int myPens, int myPensTaken)
	{
		int idx = eventID - COMPETITION_EVENTS;
		if (idx < compDateIdx || idx >= compDateKind.Count)
		{
			return;
		}
		PlayCompetitionDate(idx, true, scored, conceded, pens, oppPens, myGoals, myShots, myPens, myPensTaken);
		compDateIdx = idx + 1;
	}

	/// <summary>
	/// Plays every competition of a date. With mine set, the career's own match takes the result
	/// given; every other match, and his nation's when he is not called up, is generated.
	/// </summary>
	void PlayCompetitionDate(int idx, bool mine, int scored, int conceded, int pens, int oppPens, int myGoals, int myShots, int myPens, int myPensTaken)
	{
		int kind = compDateKind[idx];
		MatchStatus status = mine ? matchStatus : new MatchStatus();
		if (kind == DATE_CLUB)
		{
			int me = myCareer.teamID[0];
			for (int i = 0; i < cl.Length; i++)
			{
				int opp = 0, ven = 0, leg1For = 0, leg1Against = 0;
				string subType = string.Empty, variety = string.Empty;
				bool my = mine && cl[i].NextFixture(me, ref opp, ref ven, ref subType, ref variety, ref leg1For, ref leg1Against);
				cl[i].PlayDate(clubs, me, my, scored, conceded, pens, oppPens);
				if (my)
				{
					guiCompetitionName = cl[i].TournamentName;
					cl[i].PrintResults(cl[i].date - 1, me, clubs, guiTeam1, guiTeam2, guiResult);
					if (status.didPlay)
					{
						cl[i].myPlayed++;
						cl[i].myGoals += myGoals;
					}
					if (subType == "Final" && cl[i].winner == me)
					{
						myHonours.AddHonour(cl[i].TournamentName, cl[i].prefab, cl[i].png, cl[i].rank, me, false, cl[i].TournamentCode);
						BreakingNews.AddMessage(Localization.Get("CompetitionWinMsg") + cl[i].TournamentName + " !");
						if (status.didPlay)
						{
							xpBrain.AddXP(250);
						}
					}
				}
			}
			return;
		}
		if (kind == DATE_FRIENDLY)
		{
			if (intFriendly.gameWeekF >= intFriendly.numberOfIntFriendlies)
			{
				return;
			}
			if (!mine)
			{
				int opp = intFriendly.intFriendlyOpponent[intFriendly.gameWeekF];
				Helper.GenerateResult(internationalTeams[myCareer.MyInternationalID()].Strength, internationalTeams[opp].Strength, ref scored, ref conceded);
			}
			int k = intFriendly.gameWeekF;
			intFriendly.ProcessInternationalFriendly(scored, conceded, myGoals, myShots, myPens, myPensTaken, myCareer, internationalTeams, status);
			if (mine)
			{
				guiCompetitionName = IntFriendly.intFriendlyName;
				guiTeam1.Add(internationalTeams[myCareer.MyInternationalID()].Country);
				guiTeam2.Add(internationalTeams[intFriendly.intFriendlyOpponent[k]].Country);
				guiResult.Add(intFriendly.intFriendlyScored[k] + "-" + intFriendly.intFriendlyConceded[k]);
			}
			return;
		}
		int first = WorldCupSeason ? 6 : 0;
		int end = WorldCupSeason ? 7 : 6;
		for (int i = first; i < end; i++)
		{
			Competition c = interContinental[i];
			bool my = mine && i == MyInternationalCompetition && MyNationPlays(c);
			switch (InternationalStage(c))
			{
				case 0:
					c.ProcessLeagueQualifying(!my, scored, conceded, myGoals, myShots, myPens, myPensTaken, myCareer, internationalTeams, status);
					if (my)
					{
						xpBrain.AddXP(c.GetQualXP());
						if (c.tournamentType == "WC")
						{
							c.PrintMyQualWCResults(internationalTeams, myCareer.MyInternationalID(), proLicense, myCareer.myConfederation);
						}
						else
						{
							c.PrintMyQualICResults(internationalTeams, myCareer.MyInternationalID(), proLicense);
						}
					}
					break;
				case 1:
					c.ProcessLeagueTournament(!my, scored, conceded, myGoals, myShots, myPens, myPensTaken, myCareer, internationalTeams, status, proLicense);
					if (my)
					{
						xpBrain.AddXP(c.GetTableXP());
						c.PrintMyTournResults(internationalTeams, myCareer.MyInternationalID(), proLicense);
					}
					break;
				case 2:
					if (my)
					{
						xpBrain.AddXP(c.GetKOXP());
					}
					c.ProcessKO(!my, scored, conceded, pens, oppPens, myGoals, myShots, myPens, myPensTaken, myCareer, internationalTeams, myHonours, status, proLicense, ref xpBrain);
					if (my)
					{
						c.PrintMyKOResults(internationalTeams, myCareer.MyInternationalID(), proLicense);
					}
					break;
			}
		}
	}

	/// <summary>
	/// At the end of the season: the dates left are played, the career's nation's championship
	/// goes into the season record (ICAbbreviation) and his club's continental run into the CL
	/// record, each with a row of the EndOfSeason list (competition, winner, his stage).
	/// </summary>
	partial void EndCompetitionSeason()
	{
		while (compDateIdx < compDateKind.Count)
		{
			PlayCompetitionDate(compDateIdx, false, 0, 0, 0, 0, 0, 0, 0, 0);
			compDateIdx++;
		}
		int me = myCareer.MyInternationalID();
		int ic = MyInternationalCompetition;
		Competition c = interContinental[ic];
		if (c.InCompetitionQualifying(me))
		{
			c.ICAbbreviation(ic, me, internationalTeams, myCareer.myConfederation, myCareer, proLicense);
			bool over = c.TournamentStarted() && c.gameWeekKO >= c.numberOfKnockoutRounds && c.finals.Count > 0;
			guiTeam1.Add(over ? c.knockoutTournamentName : c.tournamentNameQ);
			guiTeam2.Add(over ? internationalTeams[c.finals[c.finals.Count - 1].winintid].Country : string.Empty);
			guiResult.Add(myCareer.seasonRecord[0].wcRecord.detail);
		}
		int club = myCareer.teamID[0];
		for (int i = 0; i < cl.Length; i++)
		{
			if (cl[i].InQualifying(club) || cl[i].InTable(club))
			{
				string detail = string.Empty;
				int round = -1;
				bool inQ = false, inT = false, inKO = false, alive = false;
				cl[i].Record(club, ref detail, ref round, ref inQ, ref inT, ref inKO, ref alive);
				myCareer.seasonRecord[0].clRecord.Update(myCareer.conf[0], myCareer.country[0], myCareer.league[0], club, cl[i].TournamentCode, detail,
					cl[i].winner == club, round, cl[i].KORounds, inQ, inT, inKO, alive, cl[i].myPlayed, cl[i].myGoals, 999);
				guiTeam1.Add(cl[i].TournamentName);
				guiTeam2.Add(cl[i].winner > 0 ? clubs[cl[i].winner].Clubname : string.Empty);
				guiResult.Add(detail);
			}
		}
	}

	partial void SaveCompetitions(string path)
	{
		for (int i = 0; i < interContinental.Length; i++)
		{
			interContinental[i].SaveData(path);
		}
		intFriendly.SaveData(path);
		StreamWriter w = new StreamWriter(path + competitionsFile);
		w.WriteLine(compDateIdx);
		w.WriteLine(string.Join(";", compDateKind));
		w.WriteLine(string.Join(";", compDatePlace));
		for (int i = 0; i < cl.Length; i++)
		{
			cl[i].SaveData(w);
		}
		w.Close();
	}

	partial void LoadCompetitions(string path)
	{
		for (int i = 0; i < interContinental.Length; i++)
		{
			interContinental[i].LoadData(path);
		}
		intFriendly.LoadData(path);
		if (!File.Exists(path + competitionsFile))
		{
			return;
		}
		StreamReader r = new StreamReader(path + competitionsFile);
		compDateIdx = int.Parse(r.ReadLine());
		compDateKind = Ints(r.ReadLine());
		compDatePlace = Ints(r.ReadLine());
		for (int i = 0; i < cl.Length; i++)
		{
			cl[i].LoadData(r);
		}
		r.Close();
	}

	static List<int> Ints(string line)
	{
		List<int> v = new List<int>();
		foreach (string s in line.Split(';'))
		{
			if (s != string.Empty)
			{
				v.Add(int.Parse(s));
			}
		}
		return v;
	}
}
