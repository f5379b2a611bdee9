/*
 * Drives a career through the season by text commands to a HostFixture host and then checks the
 * engine's state. Career starts a new game from the first transfer offer and moves him to the
 * first club of a chosen level with form 10. NextDomestic and PlaySeason then loop
 * PlayNextFixture, reading each fixture from the semicolon-separated PlayMatchParameters pref and
 * answering it with a ProcessResult command built by Result. The engine is looked up by its
 * GameObject on each call, so after a HostSession reload the new instance is found. The league,
 * cup and card checks also build DomesticLeague, DomesticCup and MatchStatus directly, with no
 * host.
 */
using System.Collections.Generic;
using System.IO;
using SoccerStrikerEngine;
using UnityEngine;
using Xunit;

// The season: the next fixture, results, the domestic league and cup, the end of the season.
public class SeasonTests
{
	static SSEngine Engine()
	{
		// Looked up on each call and not cached: after a new HostSession the scene holds a
		// different SSEngine, which the save test tells apart with NotSame.
		return GameObject.Find("SSEngine").GetComponent<SSEngine>();
	}

	// A career at the club that heads England's league of that level; form 10 always starts him when he is fit.
	static SSEngine Career(HostFixture f, int level)
	{
		SSEngine engine = Engine();
		// The offers must exist first, since InitialiseNewGame takes its conference, country and
		// league arguments from the first one.
		f.Run("call SSEngine.GenerateTransferOffers");
		Offer o = engine.xfers.offers[0];
		f.Run("call SSEngine.InitialiseNewGame " + o.iConf + " " + o.iCountry + " " + o.iLeague + " 0 2");
		// Replaces the club chosen by InitialiseNewGame with the first entry of
		// leagueTeams[1][0][level], so level 1 puts him one division below level 0, which the
		// promotion test relies on.
		engine.myCareer.teamID[0] = engine.worldLeagues.leagueTeams[1][0][level][0];
		engine.matchStatus.form = 10;
		return engine;
	}

	static string[] Fixture()
	{
		// The tests read p[0] as his club's name, p[5] as L for league or C for cup, p[7] as L or
		// KO, p[21] as the eventID and p[3], which Result sends back.
		return PlayerPrefs.GetString("PlayMatchParameters").Split(';');
	}

	// What the match reports when it ends.
	static string Result(string[] p, int scored, int conceded, int myGoals)
	{
		// After the eventID and competition code come the goals scored and conceded, then two
		// zeros that the cup test replaces with a shootout score, then his own goals. For example,
		// Result(p, 3, 1, 2) sends "3 1 0 0 2".
		return "call SSEngine.ProcessResult " + p[21] + " " + p[5] + " " + scored + " " + conceded + " 0 0 " + myGoals + " 3 0 0 90 False 0 0 " + p[3];
	}

	// League and cup games only; the other competitions' games carry eventIDs from SSEngine.COMPETITION_EVENTS.
	static bool Domestic(string[] p)
	{
		// The first league game has eventID 0 and the next has 1, as the first test checks.
		return int.Parse(p[21]) < SSEngine.COMPETITION_EVENTS;
	}

	// Plays every fixture of the season; returns the number of league and cup games.
	static int PlaySeason(HostFixture f, int scored, int conceded)
	{
		int matches = 0;
		// The loop ends the first time the show output lacks the PlayMatch scene.
		while (f.Run("call SSEngine.PlayNextFixture", "show").Contains("scene: PlayMatch")) {
			f.Run(Result(Fixture(), scored, conceded, 1));
			// Fixture is read again after ProcessResult, so the count relies on the pref still
			// holding the game just played.
			if (Domestic(Fixture())) matches++;
		}
		return matches;
	}

	// Plays the other competitions' fixtures up to the next league or cup game, and opens it.
	static string[] NextDomestic(HostFixture f)
	{
		// The first call opens a fixture no matter which competition it belongs to. Each other
		// game is settled 1-1 with no goals from him before the next is opened, so the league or
		// cup game is left open but unplayed.
		f.Run("call SSEngine.PlayNextFixture");
		while (!Domestic(Fixture())) f.Run(Result(Fixture(), 1, 1, 0), "call SSEngine.PlayNextFixture");
		return Fixture();
	}

	[Fact]
	public void NextFixtureIsWrittenForTheMatchAndItsResultRecorded()
	{
		using (HostFixture f = new HostFixture()) {
			SSEngine engine = Career(f, 0);
			int club = engine.myCareer.teamID[0];
			string[] p = NextDomestic(f);
			Assert.Contains("scene: PlayMatch", f.Run("show"));
			// At level 0 the first domestic game is league eventID 0, and its 26 fields start with
			// his club's name.
			Assert.Equal(26, p.Length);
			Assert.Equal(engine.clubs[club].Clubname, p[0]);
			Assert.Equal(new string[] { "L", "L", "0", "False", "Trophies/LEAGUE1" }, new string[] { p[5], p[7], p[21], p[16], p[22] });
			Assert.True(engine.matchStatus.isStarter);

			// These are snapshots taken before the result, so the checks below compare changes and
			// not absolute values.
			int goals = engine.myCareer.TotalCareerGoals();
			int coins = engine.myCoins.GetCoins;
			// At 500 per goal, his two goals should raise the saved balance by 1000.
			engine.myCareer.goalBonus = 500;
			f.Run(Result(p, 3, 1, 2));
			DomesticLeague league = engine.worldLeagues.domesticLeague;
			int me = league.teams.IndexOf(club);
			// A 3-1 win gives one played, one won, 3 for, 1 against and 3 points, read at his
			// club's index in the league's team list.
			Assert.Equal(new int[] { 1, 1, 3, 1, 3 }, new int[] { league.played[me], league.won[me], league.goalsFor[me], league.goalsAgainst[me], league.points[me] });
			// Every other club played its game of the round too.
			Assert.All(league.played, delegate (int played) { Assert.Equal(1, played); });
			Assert.Equal(4, SSEngine.guiResult.Count);
			Assert.Equal(goals + 2, engine.myCareer.TotalCareerGoals());
			// His two goals earn twice his goal bonus, saved at once.
			Assert.Equal(coins + 1000, PlayerPrefs.GetInt("MyCoins"));
			Assert.Equal(1, engine.myCareer.seasonLeaguePlayed[0]);
			// The game is recorded as STARTED, since form 10 made him a starter.
			Assert.Equal(new List<int> { MatchStatus.STARTED }, engine.myCareer.seasonLeagueStatus[0]);
			Assert.Equal(1, engine.myCareer.seasonRecord[0].leagueRecord.played);

			Assert.Equal("1", NextDomestic(f)[21]);
		}
	}

	[Fact]
	public void AFixtureHeMissesIsStillPlayedAndCounted()
	{
		using (HostFixture f = new HostFixture()) {
			SSEngine engine = Career(f, 0);
			// One outstanding suspension makes the next selection mark him ineligible instead of a
			// starter.
			engine.matchStatus.suspendedGames = 1;
			NextDomestic(f);
			Assert.True(engine.matchStatus.isIneligible);
			Assert.False(engine.matchStatus.didPlay);

			// The 0-2 defeat still counts for his club's table. His own record logs a suspended
			// game and no appearance, and the ban is used up.
			f.Run(Result(Fixture(), 0, 2, 0));
			DomesticLeague league = engine.worldLeagues.domesticLeague;
			Assert.Equal(1, league.lost[league.teams.IndexOf(engine.myCareer.teamID[0])]);
			Assert.Equal(1, MatchStatus.HowManySuspended(engine.myCareer.seasonLeagueStatus[0]));
			Assert.Equal(0, engine.myCareer.seasonLeaguePlayed[0]);
			Assert.Equal(0, engine.matchStatus.suspendedGames);

			NextDomestic(f);
			// With the ban served, form 10 makes him a starter again.
			Assert.True(engine.matchStatus.isStarter);
		}
	}

	[Fact]
	public void WinningTheSecondDivisionAndTheCupEndsTheSeasonWithHonoursPromotionAndOffers()
	{
		using (HostFixture f = new HostFixture()) {
			// Level 1 is used so that a title means promotion; winning every game 2-0 takes first
			// place and the cup.
			SSEngine engine = Career(f, 1);
			int club = engine.myCareer.teamID[0];
			int matches = PlaySeason(f, 2, 0);
			DomesticCup cup = engine.worldLeagues.domesticCup;
			// An eight-club division gives 2 × 7 = 14 league games, plus one game per cup round.
			Assert.Equal(14 + cup.numberOfRounds, matches);

			// One frame is run before show so that the end-of-season scene is on screen.
			string shown = f.Run("frames 1", "show");
			Assert.Contains("scene: EndOfSeason", shown);
			Assert.Contains("team1: " + engine.worldLeagues.leagueNames[1][0][1], shown);
			Assert.Contains("team2: " + engine.clubs[club].Clubname, shown);
			Assert.Contains("result: 1st/8", shown);
			Assert.Contains("result: Champions", shown);

			// The counter has moved to 1, so the finished season is at seasonRecord[1] and index 0
			// holds the new season, with no games played yet.
			Assert.Equal(1, engine.CurrentSeason);
			// Two honours: the league title and the cup.
			Assert.Equal(2, engine.myHonours.honours.Count);
			LeagueRecord title = engine.myCareer.seasonRecord[1].leagueRecord;
			Assert.Equal("1st/8", title.GetStatus());
			title.league = 0; // the same title in the top division
			Assert.True(title.ChampionshipTopLeague() && !title.RunnerupTopLeague());
			Assert.True(engine.myCareer.seasonRecord[1].cupRecord.woncup);
			Assert.Equal(0, engine.myCareer.seasonRecord[0].leagueRecord.played);
			Assert.NotEmpty(engine.xfers.offers);
			// Promoted: next season is in the top division, and the league above sent its bottom clubs down.
			Assert.Equal(0, engine.myCareer.league[0]);
			// After the exchange the club is in the level 0 list, the current league is level 0
			// and the division below still has eight clubs.
			Assert.Contains(club, engine.worldLeagues.leagueTeams[1][0][0]);
			Assert.Equal(0, engine.worldLeagues.domesticLeague.level);
			Assert.Equal(8, engine.worldLeagues.leagueTeams[1][0][1].Length);
			Assert.Contains("scene: PlayMatch", f.Run("call SSEngine.PlayNextFixture", "show"));
		}
	}

	static string Saved(ClubCompetition c)
	{
		// Writes the competition through its own SaveData so that two instances can be compared as
		// strings. The writer is flushed and rewound before reading, or the text could come back
		// short.
		StreamWriter w = new StreamWriter(new MemoryStream());
		c.SaveData(w);
		w.Flush();
		w.BaseStream.Position = 0;
		return new StreamReader(w.BaseStream).ReadToEnd();
	}

	// The one test of saving and resuming: the career, the season and the other competitions.
	[Fact]
	public void TheCareerIsSavedAfterEachMatchAndResumesWhereItStopped()
	{
		using (HostFixture f = new HostFixture()) {
			SSEngine engine = Career(f, 0);
			// Three domestic games, each drawn 1-1 with one goal from him and followed by a save.
			for (int i = 0; i < 3; i++) {
				f.Run(Result(NextDomestic(f), 1, 1, 1), "call SSEngine.SaveGameData True");
			}
			// The yellow-card count is changed after the last result and then saved on its own, so
			// the reload must carry the match status as it stood at the save.
			engine.matchStatus.yellowCards = 4;
			f.Run("call SSEngine.SaveGameData True");
			// A fourth fixture is opened but not played; every value below is taken before the
			// reload.
			string[] next = NextDomestic(f);
			int[] points = engine.worldLeagues.domesticLeague.points;
			int goals = engine.myCareer.TotalCareerGoals();
			int games = engine.myCareer.seasonLeagueStatus[0].Count + engine.myCareer.seasonCupStatus[0].Count;
			string cl = Saved(engine.cl[1]);
			// The table is cloned so that the later check compares the values as they are now.
			int[] table = (int[])engine.interContinental[1].leagueTableQ[0][0].Clone();
			int friendliesPlayed = engine.intFriendly.gameWeekF;
			int honours = engine.myHonours.honours.Count;

			// After a new HostSession on the same data path, Engine finds a different SSEngine,
			// whose state must equal each snapshot.
			new HostSession(f.DataPath);
			SSEngine again = Engine();
			Assert.NotSame(engine, again);
			Assert.Equal(points, again.worldLeagues.domesticLeague.points);
			Assert.Equal(goals, again.myCareer.TotalCareerGoals());
			// Three games are recorded, because the fourth was opened but never played.
			Assert.Equal(3, games);
			Assert.Equal(games, again.myCareer.seasonLeagueStatus[0].Count + again.myCareer.seasonCupStatus[0].Count);
			Assert.Equal(4, again.matchStatus.yellowCards);
			Assert.Equal(cl, Saved(again.cl[1]));
			Assert.Equal(table, again.interContinental[1].leagueTableQ[0][0]);
			Assert.Equal(friendliesPlayed, again.intFriendly.gameWeekF);
			Assert.Equal(honours, again.myHonours.honours.Count);
			// Form is set on the new engine as Career set it on the old one, so the selection
			// matches.
			again.matchStatus.form = 10;
			string[] resumed = NextDomestic(f);
			// The fixture opened after the reload matches the one opened before it in fields 2, 5
			// and 21.
			Assert.Equal(new string[] { next[2], next[5], next[21] }, new string[] { resumed[2], resumed[5], resumed[21] });
		}
	}

	[Fact]
	public void EveryClubMeetsEveryOtherAtHomeAndAwayAndAnOddClubRests()
	{
		foreach (int n in new int[] { 8, 7 }) {
			DomesticLeague league = new DomesticLeague();
			int[] ids = new int[n];
			for (int i = 0; i < n; i++) ids[i] = i + 1;
			league.Initialise(0, 0, 0, "L", ids);
			// Eight clubs need 2 × 7 = 14 rounds. Seven clubs also need 2 × 7 = 14, because one
			// club rests in each round.
			Assert.Equal(n % 2 == 0 ? 2 * (n - 1) : 2 * n, league.Rounds);
			HashSet<string> games = new HashSet<string>();
			for (int r = 0; r < league.Rounds; r++) {
				HashSet<int> playing = new HashSet<int>();
				// fixtures[r] holds home and away ids in pairs, and a negative id marks the rest.
				// No club may appear twice in a round, and no home-away pair may repeat.
				for (int i = 0; i < league.fixtures[r].Length; i += 2) {
					int home = league.fixtures[r][i], away = league.fixtures[r][i + 1];
					if (home < 0 || away < 0) continue;
					Assert.True(playing.Add(home) && playing.Add(away));
					Assert.True(games.Add(home + "-" + away));
				}
			}
			// Each ordered pair appears once: 8 × 7 = 56 games or 7 × 6 = 42.
			Assert.Equal(n * (n - 1), games.Count);
		}
	}

	[Fact]
	public void CupIsDrawnWhenItsRoundIsNextAndADrawnTieGoesToPenalties()
	{
		using (HostFixture f = new HostFixture()) {
			SSEngine engine = Career(f, 0);
			int club = engine.myCareer.teamID[0];
			// There is no draw at the start. Winning league games 1-0 until the next domestic
			// fixture is a cup one makes the draw.
			Assert.False(engine.worldLeagues.CupDrawMade());
			while (NextDomestic(f)[5] == "L") {
				f.Run(Result(Fixture(), 1, 0, 0));
			}
			Assert.True(engine.worldLeagues.CupDrawMade());
			Assert.Equal(new string[] { "C", "KO", "0" }, new string[] { Fixture()[5], Fixture()[7], Fixture()[21] });

			// Replace turns the two zeros after the 1-1 score into 3 and 4, a shootout he loses,
			// as TieWinner for his tie in round 0 shows.
			f.Run(Result(Fixture(), 1, 1, 0).Replace(" 1 1 0 0 0 ", " 1 1 3 4 0 "));
			DomesticCup cup = engine.worldLeagues.domesticCup;
			// Settling the tie moves the cup on to round 1, and his record holds one cup game.
			Assert.Equal(1, cup.round);
			Assert.NotEqual(club, cup.TieWinner(0, System.Array.IndexOf(cup.draw[0], club)));
			Assert.Equal(1, engine.myCareer.seasonCupStatus[0].Count);
		}

		// Five clubs: eight places in the first round, three of them byes, whose clubs are in the second round.
		DomesticCup five = new DomesticCup();
		five.Initialise(0, 0, "Cup", new List<int> { 1, 2, 3, 4, 5 });
		five.Draw();
		Assert.Equal(3, five.numberOfRounds);
		// Empty places hold id 0: 8 − 5 = 3 of them.
		Assert.Equal(3, System.Array.FindAll(five.draw[0], delegate (int id) { return id == 0; }).Length);
		List<Club> clubs = new List<Club>();
		// The list is indexed by club id, so index 0 is only a placeholder; all the clubs have
		// equal strength.
		for (int i = 0; i <= 5; i++) {
			Club c = new Club();
			c.Strength = 10;
			clubs.Add(c);
		}
		five.PlayRound(-1, 0, 0, 0, 0, clubs);
		five.Draw();
		// A club drawn against id 0 must be found in draw[1] after the second draw.
		for (int i = 0; i < 8; i += 2) {
			if (five.draw[0][i + 1] == 0) Assert.Contains(five.draw[0][i], five.draw[1]);
		}
		// The cup view lists the rounds drawn, the latest first, and leaves out the byes: one tie in the first round.
		five.PrintCupResults(clubs);
		// After two draws the latest round has two ties and round one has one real tie; the first
		// two entries are its unplayed ties, and the third is a played score.
		Assert.Equal(new int[] { 2, 1 }, Competition.guiKOGames.ToArray());
		Assert.Equal(new string[] { "v", "v" }, Competition.guiKOAggResult.GetRange(0, 2).ToArray());
		Assert.NotEqual("v", Competition.guiKOAggResult[2]);
		five.PlayRound(-1, 0, 0, 0, 0, clubs);
		five.Draw();
		five.PlayRound(-1, 0, 0, 0, 0, clubs);
		// Three rounds go 8 → 4 → 2 places, so the winner comes from draw[2].
		Assert.True(five.Completed());
		Assert.Contains(five.winner, five.draw[2]);
	}

	[Fact]
	public void CardsAndInjuriesBanHimForTheGamesTheyCost()
	{
		MatchStatus status = new MatchStatus();
		status.form = 10;
		// Five games of AfterMatch(false, 1, 0) bring him to the fifth yellow card.
		for (int i = 0; i < 5; i++) {
			status.Select();
			status.AfterMatch(false, 1, 0);
		}
		// The fifth yellow card costs a game.
		Assert.Equal(1, status.suspendedGames);
		status.Select();
		Assert.True(status.isIneligible);
		// Sitting out that one game uses the ban up.
		status.AfterMatch(false, 0, 0);
		Assert.Equal(0, status.suspendedGames);

		status.Select();
		// AfterMatch(true, 0, 3) leaves a three-game ban and an injury of one to three games. He
		// is SUSPENDED for the three selections that follow, then INJURED at the fourth.
		status.AfterMatch(true, 0, 3);
		Assert.Equal(3, status.suspendedGames);
		Assert.InRange(status.injuredGames, 1, 3);
		for (int i = 0; i < 3; i++) {
			status.Select();
			Assert.Equal(MatchStatus.SUSPENDED, status.GetIntStatus);
			status.AfterMatch(false, 0, 0);
		}
		status.Select();
		Assert.Equal(MatchStatus.INJURED, status.GetIntStatus);
	}
}
