/*
 * Whole seasons are played through the engine without a match being run. NewCareer signs a chosen
 * club by putting a ready-made offer first and selecting it with OfferID 0. Play asks the engine
 * for the next fixture and, while PlayMatch is open, reports a made-up result straight to
 * ProcessResult, taking fields from the PlayMatchParameters string the engine wrote. PlaySeason
 * repeats Play until no match opens and checks that the season ended, and Stages reduces the
 * collected fixtures to comparable text. The last tests build clubs and nations by hand to check
 * the cup draw and the choice of friendlies without a world.
 */
using System;
using System.Collections.Generic;
using SoccerStrikerEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CompetitionTests
{
	/// <summary>
	/// The international id handed to CountryPicker.ISOSelected.
	/// </summary>
	const int ENGLAND = 17;

	static SSEngine Engine { get { return GameObject.Find("SSEngine").GetComponent<SSEngine>(); } }

	static Club TopClub(string iso, int pos)
	{
		// Finds a club in a country's top league by last season's position, counted from 0, so 2
		// is third; clubID > 0 skips entry 0.
		return Engine.clubs.Find(delegate (Club c) { return c.clubID > 0 && c.ISO == iso && c.lastLeagueIndex == 0 && c.lastLeaguePos == pos; });
	}

	// A new career for the nation picked in CountryPicker, signing for the given club's offer.
	static void NewCareer(HostFixture f, int nation, Func<Club> club)
	{
		f.Run("scene CountryPicker", "call CountryPicker.ISOSelected " + nation);
		// The offer is built for the chosen club and inserted at index 0, and OfferID 0 makes
		// onClickSign take it, whatever offers the engine generated.
		Offer offer = new Offer();
		offer.Make(club(), Engine.worldLeagues, Engine.myCareer.reputation, false);
		Engine.xfers.offers.Insert(0, offer);
		PlayerPrefs.SetInt("OfferID", 0);
		f.Run("scene ContractOffer", "call ContractOffer.onClickSign");
	}

	// Opens the next fixture and ends it as PlayMatch does; its match parameters, or null once the season is over.
	static string[] Play(HostFixture f, int scored, int conceded, int pens = 0, int oppPens = 0)
	{
		f.Run("call SSEngine.PlayNextFixture");
		// When there is no fixture left, PlayNextFixture opens another scene, and that ends the
		// season loop.
		if (SceneManager.GetActiveScene().name != "PlayMatch") return null;
		string[] p = PlayerPrefs.GetString("PlayMatchParameters").Split(';');
		// p[5] is the match type (L, CL, IC, WC) and p[21] and p[3] are passed back as they came;
		// the fixed numbers between them are the same for every reported match.
		f.Run("call SSEngine.ProcessResult " + p[21] + " " + p[5] + " " + scored + " " + conceded + " " + pens + " " + oppPens + " 1 3 0 0 90 False 0 0 " + p[3]);
		return p;
	}

	// Plays the rest of the season winning 2-1 (or scored-1); the fixtures of the given match type, in order.
	static List<string[]> PlaySeason(HostFixture f, string type, int scored = 2)
	{
		List<string[]> fixtures = new List<string[]>();
		// The loop stops on the first Play that returns null, once no match opens.
		for (string[] p = Play(f, scored, 1); p != null; p = Play(f, scored, 1)) {
			if (p[5] == type) fixtures.Add(p);
		}
		Assert.Equal("EndOfSeason", SceneManager.GetActiveScene().name);
		return fixtures;
	}

	static string Stages(List<string[]> fixtures)
	{
		// "Group C" with variety "L", for example, becomes "Group L", so every group stage reads
		// alike whatever its letter.
		return string.Join(",", fixtures.ConvertAll(delegate (string[] p) { return (p[6].StartsWith("Group ") ? "Group" : p[6]) + " " + p[7]; }));
	}

	[Fact]
	public void ClubFromQualifyingPlaysItsContinentalCompetitionBetweenItsLeagueRoundsAndWinningTheFinalAddsAnHonourAndXP()
	{
		using (HostFixture f = new HostFixture()) {
			// Finishing third in the top league sends the club to continental qualifying, not
			// straight to the groups.
			NewCareer(f, ENGLAND, delegate { return TopClub("ENG", 2); }); // third: qualifying
			int me = Engine.myCareer.teamID[0];
			List<string> types = new List<string>();
			List<string[]> cl = new List<string[]>();
			int xp = Engine.xpBrain.xp;
			// xp is read again before each match, so when the loop stops on the final it holds the
			// value from before the final.
			for (string[] p = Play(f, 2, 1); p[6] != "Final" || p[5] != "CL"; xp = Engine.xpBrain.xp, p = Play(f, 2, 1)) {
				types.Add(p[5]);
				if (p[5] == "CL") cl.Add(p);
			}
			Assert.Equal("Qualifying L,Qualifying KO,Group L,Group L,Group L,Group L,Group L,Group L,"
				+ "Quarter-final L,Quarter-final KO,Semi-final L,Semi-final KO", Stages(cl));
			// The second leg's p[8] and p[9] carry the first leg's 2-1.
			Assert.Equal(new string[] { "2", "1" }, new string[] { cl[1][8], cl[1][9] }); // second leg carries the first
			Assert.Equal(Engine.clubs[me].Clubname, cl[0][0]);
			// The first CL match comes before the last league match and the first league match
			// before the last CL match, so the two run interleaved.
			Assert.True(types.IndexOf("CL") < types.LastIndexOf("L") && types.IndexOf("L") < types.LastIndexOf("CL"));
			string[] final = PlayerPrefs.GetString("PlayMatchParameters").Split(';');
			// Venue "2" is the neutral ground; 0 is home and 1 is away.
			Assert.Equal("2", final[11]); // the final at a neutral venue
			Assert.Equal(me, Engine.cl[1].winner);
			// The 250 XP for the final counts only if he played.
			Assert.Equal(xp + (Engine.matchStatus.didPlay ? 250 : 0), Engine.xpBrain.xp);
			Assert.True(Engine.myHonours.honours.Exists(delegate (Honour h) { return h.title == "UEFA Champions Cup" && h.teamid == me && !h.international; }));
			// the final reported again is refused: it is not counted twice
			int clGames = Engine.myCareer.seasonCLStatus[0].Count;
			// ProcessResult prints a " reported, " message when the fixture has already been
			// reported, and the game count stays the same.
			Assert.Contains(" reported, ", f.Run("call SSEngine.ProcessResult " + final[21] + " CL 2 1 0 0 1 3 0 0 90 False 0 0 " + final[3]));
			Assert.Equal(clGames, Engine.myCareer.seasonCLStatus[0].Count);
			// the other ties were played: every qualifying tie, every group table, the other competitions' finals
			ClubCompetition uefa = Engine.cl[1];
			// A second-leg goal count of at least 0 is taken as played.
			for (int i = 0; i < uefa.qTeams[0].Length; i++) Assert.True(uefa.qGoals[0][i][1] >= 0);
			for (int g = 0; g < uefa.numberOfGroups; g++)
				for (int s = 0; s < 4; s++) Assert.Equal(6, uefa.tableT[g][s][0]);
			for (int i = 0; i < Engine.cl.Length; i++)
				if (i != 1 && Engine.cl[i].numberOfGroups > 0) Assert.True(Engine.cl[i].winner > 0);
		}
	}

	[Fact]
	public void NationPlaysItsChampionshipAndTheWorldCupFromQualifyingToTheFinal()
	{
		using (HostFixture f = new HostFixture()) {
			// A fifth-placed top-league club brings the call-up; the second-tier club in
			// NationNotCalledUp... does not.
			NewCareer(f, ENGLAND, delegate { return TopClub("ENG", 5); });
			SSEngine e = Engine;
			Assert.True(e.myCareer.ictSelection);
			// The first season holds the six qualifying group games.
			Assert.Equal("Group L,Group L,Group L,Group L,Group L,Group L", Stages(PlaySeason(f, "IC")));
			Competition ec = e.interContinental[1];
			// At 2-1 in each game: 6 played, 6 won, 0 drawn, 0 lost, 12 goals for, 6 against, 18
			// points.
			Assert.Equal(new int[] { 6, 6, 0, 0, 12, 6, 18 }, ec.leagueTableQ[ec.myLeagueQualifying][0]);
			Assert.Equal("ECQ", e.myCareer.seasonRecord[1].wcRecord.code);
			Assert.True(ec.PrintQualifiersTopScorers(e.internationalTeams, e.myCareer) < 999);
			Assert.Contains(e.myCareer.MyName, Competition.guiTopScorerStriker);

			// The second season is won 30-1 each time so that the nation goes through to the
			// final.
			Assert.Equal("Group L,Group L,Group L,Quarter-final KO,Semi-final KO,Final KO", Stages(PlaySeason(f, "IC", 30)));
			Assert.True(ec.topGoalScorersT[ec.myLeagueTournament][0] > 0); // his nation's striker shares his teammates' group goals
			Assert.True(ec.wonCup);
			Assert.Equal("Champions", e.myCareer.seasonRecord[1].wcRecord.detail);
			Assert.Equal(e.myCareer.MyInternationalID(), ec.finals[0].winintid);
			Assert.True(e.myHonours.honours.Exists(delegate (Honour h) { return h.title == "European Championship" && h.international; }));

			Competition wc = e.interContinental[6];
			// the qualifying groups of each confederation hold its own nations (Competition.groupLimits)
			int[] firstGroup = { 0, 4, 12, 13, 17, 21, 22 };
			for (int conf = 0; conf < 6; conf++)
				for (int g = firstGroup[conf]; g < firstGroup[conf + 1]; g++)
					foreach (int id in wc.teamsQ[g]) Assert.Equal(conf, e.internationalTeams[id].confID);
			// The season of six qualifying games comes first, and the finals follow the season
			// after.
			Assert.Equal(6, PlaySeason(f, "WC").Count);
			Assert.Equal("Group L,Group L,Group L,Last 16 KO,Quarter-final KO,Semi-final KO,Final KO", Stages(PlaySeason(f, "WC")));
			Assert.True(wc.wonCup);
			Assert.True(e.myHonours.honours.Exists(delegate (Honour h) { return h.title == "World Cup"; }));
		}
	}

	[Fact]
	public void NationNotCalledUpHasNoFixturesButItsChampionshipIsPlayed()
	{
		using (HostFixture f = new HostFixture()) {
			NewCareer(f, ENGLAND, delegate { return Engine.clubs.Find(delegate (Club c) { return c.ISO == "ENG" && c.lastLeagueIndex == 1; }); });
			Assert.False(Engine.myCareer.ictSelection);
			// Not called up, he has no IC fixtures, yet the championship's qualifying is still
			// played and its finals drawn.
			Assert.Empty(PlaySeason(f, "IC"));
			Assert.True(Engine.interContinental[1].TournamentStarted()); // qualifying finished, finals drawn
			Assert.Equal("ECQ", Engine.myCareer.seasonRecord[1].wcRecord.code);
		}
	}

	[Fact]
	public void FriendliesArePlayedAndRecorded()
	{
		using (HostFixture f = new HostFixture()) {
			NewCareer(f, ENGLAND, delegate { return TopClub("ENG", 5); });
			IntFriendly friendlies = Engine.intFriendly;
			// k grows only on friendlies, since league and other fixtures are skipped by the
			// continue.
			for (int k = 0; k < friendlies.numberOfIntFriendlies; ) {
				string[] p = Play(f, 3, 1);
				if (p[4] != IntFriendly.intFriendlyName) continue;
				// p[20] carries the fixture's label, numbered from 1.
				Assert.Equal("IFR #" + (k + 1), p[20]);
				Assert.Equal(friendlies.intFriendlyOpponent[k], Engine.internationalTeams.FindIndex(delegate (International n) { return n.Country == p[2]; }));
				k++;
				Assert.Equal(k, friendlies.gameWeekF);
			}
			friendlies.PrintInternationalFriendlyResults(Engine.internationalTeams);
			Assert.Equal(new string[] { "3-1", "3-1", "3-1", "3-1" }, IntFriendly.guiIntFriendlyResult.GetRange(0, 4).ToArray());
			Assert.Equal("(4)", IntFriendly.guiIntFriendlyMyGoals[4]);

			// one team near his strength, the rest far off: the window widens, and no opponent comes twice
			List<International> nations = new List<International>();
			// Nations 0 and 1 have strength 10 and 11, and 2-4 have 20.
			for (int i = 0; i < 5; i++) {
				International n = new International();
				n.internationalID = i;
				n.Strength = i < 2 ? 10 + i : 20;
				nations.Add(n);
			}
			friendlies.InitialiseFriendlies(nations, 0);
			// Four opponents, all different, although only two are near his strength.
			Assert.Equal(4, new HashSet<int>(friendlies.intFriendlyOpponent).Count);
		}
	}

	[Fact]
	public void TwoLeggedTieLevelOnAggregateGoesToAwayGoalsThenPenalties()
	{
		// All six clubs are equal in strength, so only the scores decide the ties.
		List<Club> clubs = new List<Club>();
		for (int i = 0; i < 6; i++) {
			Club c = new Club();
			c.clubID = i;
			c.Strength = 10;
			clubs.Add(c);
		}
		ClubCompetition cup = new ClubCompetition();
		cup.Draw(new List<int> { 1, 2, 3 }, new List<int> { 4, 5 }, 2);
		// After the draw the first qualifying tie pairs qTeams[0][0] with qTeams[0][1], and
		// teamsT[0][3] receives its winner.
		int me = cup.qTeams[0][0], opp = cup.qTeams[0][1];
		cup.PlayDate(clubs, me, true, 1, 2, 0, 0); // at home
		// The legs end 1-2 at home and 1-0 away, 2-2 on aggregate. He scored one away goal and
		// they scored two, so the opponent goes through.
		cup.PlayDate(clubs, me, true, 1, 0, 0, 0); // away: 2-2, but they scored two away
		Assert.Equal(opp, cup.teamsT[0][3]);

		cup.Draw(new List<int> { 1, 2, 3 }, new List<int> { 4, 5 }, 2);
		me = cup.qTeams[0][0];
		cup.PlayDate(clubs, me, true, 1, 1, 0, 0);
		// Both legs end 1-1, so aggregate and away goals are level, and penalties of 4-3 send him
		// through.
		cup.PlayDate(clubs, me, true, 1, 1, 4, 3); // 2-2, one away goal each: penalties
		Assert.Equal(me, cup.teamsT[0][3]);
	}

	[Fact]
	public void CompetitionMenuShowsTheCareersTrophiesAndATapOpensTheView()
	{
		using (HostFixture f = new HostFixture()) {
			NewCareer(f, ENGLAND, delegate { return TopClub("ENG", 0); });
			f.Run("scene CompetitionMenu");
			foreach (string trophy in new string[] { "IC", "CL", "LGE", "CUP" }) Assert.NotNull(GameObject.Find(trophy));
			// A swipe that starts and ends at the same point is a tap on a trophy icon.
			Assert.Contains("scene: ICQualifierTable", f.Run("swipe 763 540 763 540 12", "frames 1", "show"));
			Assert.Contains("scene: CLTable", f.Run("scene CompetitionMenu", "swipe 885 540 885 540 12", "frames 1", "show"));
		}
	}
}
