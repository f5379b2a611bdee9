using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using SoccerStrikerEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The career engine: one object named "SSEngine", made from Data/SSEngine and kept across scenes.
/// Awake builds the world from the data files, then loads the saved career if there is one.
/// </summary>
public class SSEngine : MonoBehaviour
{
	public static bool automatic = true;

	public Career myCareer = new Career();
	public WorldLeagues worldLeagues = new WorldLeagues();
	public List<International> internationalTeams = new List<International>();
	public List<Club> clubs = new List<Club>();
	public Transfers xfers = new Transfers();
	public Contract contracts = new Contract();
	public StrikerSkills mySkills = new StrikerSkills();
	public MatchStatus matchStatus = new MatchStatus();
	public XPBrain xpBrain = new XPBrain();
	public Honours myHonours = new Honours();
	public Alltime allTime = new Alltime();
	public Coins myCoins;
	public ProLicense proLicense;

	const string careerFilename = "/career.dat";

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		myCoins = new Coins();
		proLicense = new ProLicense();
		worldLeagues.Load(Resources.Load("Data/world") as TextAsset, Resources.Load("Data/clubs") as TextAsset, internationalTeams, clubs);
		CreateCompetitions();
		LoadGameData();
	}

	/// <summary>
	/// Offers from clubs near the player's reputation, and from his own club when he has one.
	/// </summary>
	public void GenerateTransferOffers()
	{
		xfers.offers.Clear();
		contracts.ClearAll();

		if (myCareer.HasAClub())
		{
			AddOffer(clubs[myCareer.teamID[0]]);
		}

		List<Club> candidates = new List<Club>();
		for (int i = 1; i < clubs.Count; i++)
		{
			if (Mathf.Abs(clubs[i].Strength - myCareer.reputation) <= 3 && (!myCareer.HasAClub() || i != myCareer.teamID[0]))
			{
				candidates.Add(clubs[i]);
			}
		}

		// One offer from a club of his own country comes first when there is one.
		for (int i = 0; i < candidates.Count; i++)
		{
			if (candidates[i].confID == myCareer.myConfederation && candidates[i].countryID == myCareer.myCountry)
			{
				AddOffer(candidates[i]);
				candidates.RemoveAt(i);
				break;
			}
		}

		while (xfers.offers.Count < Transfers.maxOffers && candidates.Count > 0)
		{
			int pick = UnityEngine.Random.Range(0, candidates.Count);
			AddOffer(candidates[pick]);
			candidates.RemoveAt(pick);
		}
		PlayerPrefs.SetInt("OfferID", 0);
	}

	void AddOffer(Club club)
	{
		Offer offer = new Offer();
		offer.Make(club, worldLeagues, myCareer.reputation, myCareer.HasAClub() && club.clubID != myCareer.teamID[0]);
		int entry = worldLeagues.Qualification(club.confID, club.countryID, club.lastLeagueIndex, club.lastLeaguePos, worldLeagues.numberOfTeamsInLeagueLength[club.confID][club.countryID][club.lastLeagueIndex]);
		offer.inCLS = entry == WorldLeagues.CLS;
		offer.inCLQ = entry == WorldLeagues.CLQ;
		offer.inEL = entry == WorldLeagues.EL;
		xfers.offers.Add(offer);
		contracts.AddDictionaryEntry(club.clubID, offer);
	}

	/// <summary>
	/// A new career at the club of the chosen offer.
	/// </summary>
	public void InitialiseNewGame(int iConf, int iCountry, int iLeague, int offerId, int goalbonusOfferIndex)
	{
		Offer offer = xfers.offers[offerId];
		myCareer.NewCareer();
		myHonours.Clear();
		matchStatus = new MatchStatus();
		xpBrain = new XPBrain();
		mySkills = new StrikerSkills();
		JoinClub(iConf, iCountry, iLeague, offer, 0, goalbonusOfferIndex);
		InitialiseSeason();
		SaveGameData(automatic);
	}

	/// <summary>
	/// A move to the club of the chosen offer; the old club stays in the history.
	/// </summary>
	public void Sign(int iConf, int iCountry, int internationalID, int iLeague, int offerId, int goalbonusOfferIndex)
	{
		Offer offer = xfers.offers[offerId];
		JoinClub(iConf, iCountry, iLeague, offer, offer.transferFee, goalbonusOfferIndex);
		ClubChanged();
		SaveGameData(automatic);
	}

	void JoinClub(int iConf, int iCountry, int iLeague, Offer offer, int fee, int goalbonusOfferIndex)
	{
		myCareer.JoinClub(iConf, iCountry, iLeague, offer.teamID, fee);
		myCareer.ReSign(offer.wageOffer, offer.goalbonusGamble[goalbonusOfferIndex], offer.winbonus, offer.contract);
		myCoins.CollectSignFee(offer.signingFee);
		xfers.offers.Clear();
		contracts.ClearAll();
	}

	public void SaveGameData(bool automatic)
	{
		string path = Application.persistentDataPath;
		FileStream fileStream = new FileStream(path + careerFilename, FileMode.Create);
		StreamWriter writer = new StreamWriter(fileStream);
		myCareer.SaveData(writer);
		xfers.SaveData(writer);
		writer.Close();
		fileStream.Close();

		myHonours.SaveData(path);
		allTime.SaveData();
		myCoins.SaveData();
		SaveSeason(path);
		SaveCompetitions(path);
	}

	/// <summary>
	/// Loads the saved career, if any; with none the engine waits for a new career.
	/// </summary>
	void LoadGameData()
	{
		string path = Application.persistentDataPath;
		if (File.Exists(path + careerFilename))
		{
			FileStream fileStream = new FileStream(path + careerFilename, FileMode.Open);
			StreamReader reader = new StreamReader(fileStream);
			try
			{
				myCareer.LoadData(reader);
				LoadSeason(path);
				xfers.LoadData(reader, clubs, worldLeagues, myCareer);
				for (int i = 0; i < xfers.offers.Count; i++)
				{
					contracts.AddDictionaryEntry(xfers.offers[i].teamID, xfers.offers[i]);
				}
			}
			catch (Exception e)
			{
				D.error(e + " Career load error");
			}
			reader.Close();
			fileStream.Close();

			myHonours.LoadData(path);
			LoadCompetitions(path);
		}
		allTime.LoadData(myCareer);
	}

	// The competitions beyond the domestic league and cup: the continental club competitions (cl),
	// the confederation championships and the World Cup (interContinental) and the international
	// friendlies. Their dates are spread over the season between the league rounds
	// (NextCompetitionFixture); the career's fixtures among them carry eventID COMPETITION_EVENTS + date.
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

	void CreateCompetitions()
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
	void StartCompetitionSeason()
	{
		// called up while playing in a top league
		myCareer.ictSelection = myCareer.HasAClub() && myCareer.league[0] == 0;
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
	void NextCompetitionFixture(int leagueRound, ref bool found)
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
	void ProcessCompetitionResult(int eventID, int scored, int conceded, int pens, int oppPens, int myGoals, int myShots, int myPens, int myPensTaken)
	{
		int idx = eventID - COMPETITION_EVENTS;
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
	void EndCompetitionSeason()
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

	void SaveCompetitions(string path)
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

	void LoadCompetitions(string path)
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

	// The season: the calendar of the career club's league rounds and cup rounds, the next fixture,
	// the result of each match and the end of the season. Cup round k is played before league
	// round CupWeek(k). The other competitions join the calendar through NextCompetitionFixture,
	// which is asked first, before each league round, for a fixture of theirs dated before it.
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

	void InitialiseSeason()
	{
		currentSeason = 0;
		myCareer.ClearSeasons();
		myCareer.myName = internationalTeams[myCareer.MyInternationalID()].strikerName;
		StartDomesticSeason();
		StartCompetitionSeason();
	}

	void ClubChanged()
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
	/// ban. Fills guiTeam1/guiTeam2/guiResult with the round's results. Each goal he scored
	/// earns his goal bonus in coins.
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
			int date = eventID - COMPETITION_EVENTS;
			if (date < compDateIdx || date >= compDateKind.Count)
			{
				D.error("SSEngine: competition date " + date + " reported, date " + compDateIdx + " is next");
				return;
			}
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
			lr.Update(league.conf, league.country, league.level, MyClub, league.Position(MyClub) + 1, league.teams.Count,
			          lr.played + played, lr.goals + goals, 999, 999);
		}

		// International friendlies come as matchType L, with an eventID of the other competitions.
		myCareer.CountMatch(eventID >= COMPETITION_EVENTS && matchType == "L" ? "IFR" : matchType, matchStatus, goals, matchStatus.didPlay ? myShots : 0, matchStatus.didPlay ? myPens : 0);
		myCoins.CollectCoins(goals * myCareer.goalBonus);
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
		lr.Update(league.conf, league.country, league.level, MyClub, pos + 1, final.Count, lr.played, lr.goals, 999, 999);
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

	void SaveSeason(string path)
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

	void LoadSeason(string path)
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
