/*
 * Drives a hosted game through its scenes with text commands and checks what the competition,
 * results and career views print. The helpers build a career at an English top-flight club, sign
 * contracts through the contract screen and play fixtures by feeding a fixed result back into the
 * engine. The last two facts skip the scenes and call the competition classes directly, reading
 * the static gui lists they fill.
 */
using System;
using System.Collections.Generic;
using SoccerStrikerEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The competition views the trophy menu opens, the results lists, and the career screens.
public class ViewsTests
{
	const int ENGLAND = 17;

	/// <summary>
	/// The engine object is looked up again on each use, so it is always the live one after any
	/// scene change.
	/// </summary>
	static SSEngine Engine { get { return GameObject.Find("SSEngine").GetComponent<SSEngine>(); } }

	static Club TopClub(int pos)
	{
		// pos counts from 0 within the top division, so 2 is the third-placed club; Find gives
		// null when no club matches.
		return Engine.clubs.Find(delegate (Club c) { return c.clubID > 0 && c.ISO == "ENG" && c.lastLeagueIndex == 0 && c.lastLeaguePos == pos; });
	}

	// Signs for the club through the contract screen, as a first club or as a move.
	static void SignFor(HostFixture f, Club club)
	{
		Offer offer = new Offer();
		offer.Make(club, Engine.worldLeagues, Engine.myCareer.reputation, Engine.myCareer.HasAClub());
		// The offer goes to the front and OfferID is set to 0 before the scene loads, so the
		// contract screen reads this offer.
		Engine.xfers.offers.Insert(0, offer);
		PlayerPrefs.SetInt("OfferID", 0);
		f.Run("scene ContractOffer", "call ContractOffer.onClickSign");
	}

	static void NewCareer(HostFixture f, int pos)
	{
		// ENGLAND is handed unchanged to the country picker as its selection argument.
		f.Run("scene CountryPicker", "call CountryPicker.ISOSelected " + ENGLAND);
		SignFor(f, TopClub(pos));
		Engine.matchStatus.form = 10; // always picked when fit
	}

	// Opens the next fixture and ends it 2-1 with his goal, as PlayMatch does; its parameters, or null after the season.
	static string[] Play(HostFixture f, int pens = 0)
	{
		f.Run("call SSEngine.PlayNextFixture");
		// Any scene other than PlayMatch means no fixture was opened, which is how the end of the
		// season shows.
		if (SceneManager.GetActiveScene().name != "PlayMatch") return null;
		string[] p = PlayerPrefs.GetString("PlayMatchParameters").Split(';');
		// The match's own parameters fill the team, competition and date slots, so the result is
		// filed against the fixture just opened; pens is given twice.
		f.Run("call SSEngine.ProcessResult " + p[21] + " " + p[5] + " 2 1 0 0 1 3 " + pens + " " + pens + " 90 False 0 0 " + p[3]);
		return p;
	}

	// Plays on until a fixture of that type and stage has been played.
	static void PlayUntil(HostFixture f, string type, string stage)
	{
		// The loop body is empty: each pass plays a fixture and the condition tests the one just
		// played, so it stops right after the first match of that type whose stage starts with the
		// prefix; an empty prefix matches any stage.
		for (string[] p = Play(f); p[5] != type || !p[6].StartsWith(stage); p = Play(f)) {}
	}

	static string Open(HostFixture f, string load)
	{
		// Each view is opened from a fresh CompetitionMenu scene, and the returned text is what
		// the asserts search.
		return f.Run("scene CompetitionMenu", "call CompetitionMenu." + load, "show");
	}

	[Fact]
	public void EachCompetitionOfTheCareerOpensItsViewWithItsRows()
	{
		using (HostFixture f = new HostFixture()) {
			NewCareer(f, 2); // third: CL qualifying; called up by England
			string me = Engine.clubs[Engine.myCareer.teamID[0]].Clubname;
			// Before any cup draw, opening the cup gives a message instead of a view.
			Assert.Contains("message: " + Localization.Get("DrawNotMade"), Open(f, "LoadCup"));

			PlayUntil(f, "CL", "Qualifying");
			string shown = Open(f, "LoadCL");
			Assert.Contains("scene: CLQuals", shown);
			Assert.Matches("CLQuals/ko/tie\\d+/team[12]: " + me, shown);
			PlayUntil(f, "IC", "Group");
			shown = Open(f, "LoadIC");
			Assert.Contains("ICQualifierTable/table/England/p: 1", shown);
			Assert.Matches("ICQualifierTable/fixtures/fixture0/result: (2-1|1-2)", shown);
			Assert.Contains("striker: " + Engine.myCareer.MyName, shown);
			PlayUntil(f, "C", "");
			Assert.Matches("Cup/ko/tie\\d+/result: (2-1|1-2)", Open(f, "LoadCup"));
			Assert.Contains("LeagueTable/table/" + me + "/team: " + me, Open(f, "LoadLeague"));
			Assert.Contains("IntFriendly/fixtures/fixture0/opponent: ", f.Run("scene CompetitionMenu", "call CompetitionMenu.IntFriendlyTapped", "show"));
			// not in the second club competition, and no pro licence
			Assert.Contains("message: " + Localization.Get("CLNotAllowed"), Open(f, "LoadEL"));

			PlayUntil(f, "CL", "Group");
			Assert.Matches("CLTable/Group [A-H]/" + me + "/team: " + me, Open(f, "LoadCL"));
			PlayUntil(f, "CL", "Quarter-final");
			Assert.Contains("CLKO/ko/tie0/round: Quarter-final", Open(f, "LoadCL"));

			// Plays out the rest of the season; the next IC match belongs to the following
			// tournament.
			while (Play(f) != null) {}
			PlayUntil(f, "IC", "Group");
			shown = Open(f, "LoadIC");
			Assert.Contains("ICTournamentTable/table/England/p: 1", shown);
			Assert.Contains("ICTournamentTable/fixtures/fixture0/venue: (N)", shown);
			PlayUntil(f, "IC", "Quarter-final");
			shown = Open(f, "LoadIC");
			Assert.Matches("ICTournamentKO/ko/tie\\d+/team[12]: England", shown);
			Assert.Contains("ICTournamentKO/scorers/scorer0/", shown);
		}
	}

	[Fact]
	public void ResultsAfterAMatchAndEndOfSeasonListTheRoundsResults()
	{
		using (HostFixture f = new HostFixture()) {
			NewCareer(f, 5);
			string me = Engine.clubs[Engine.myCareer.teamID[0]].Clubname;
			PlayUntil(f, "L", "Round");
			string shown = f.Run("scene Results", "show");
			Assert.Contains("Results/competition: " + PlayerPrefs.GetString("PlayMatchParameters").Split(';')[20], shown); // the league's round
			Assert.Matches("Results/[^/]+/team[12]: " + me, shown);
			// Splitting on the marker gives one more piece than it has matches, so this counts the
			// printed results.
			Assert.Equal(SSEngine.guiResult.Count, shown.Split("/result: ").Length - 1);
			while (Play(f) != null) {}
			shown = f.Run("show");
			Assert.Contains("scene: EndOfSeason", shown);
			// leagueNames[1][0][0] names the English top league; the end-of-season view lists it
			// as both heading and row.
			string league = Engine.worldLeagues.leagueNames[1][0][0];
			Assert.Contains("EndOfSeason/" + league + "/team1: " + league, shown);
		}
	}

	[Fact]
	public void CareerScreensShowHisClubsHonoursAndFlag()
	{
		using (HostFixture f = new HostFixture()) {
			NewCareer(f, 0);
			// nothing won yet: the honours button is off; no game for England yet: no flag
			Assert.DoesNotContain("CareerStatus/flag", f.Run("scene CareerStatus", "show"));
			// With no honours the button's collider is switched off, so it cannot be pressed.
			Assert.False(GameObject.Find("honoursGO").GetComponent<BoxCollider>().enabled);
			// an empty cabinet: the next button, pressed after its half second, has nothing to step to
			f.Run("scene CareerHonours");
			// 600 ms outlasts the half-second delay before the next button acts.
			System.Threading.Thread.Sleep(600);
			Assert.DoesNotContain("error", f.Run("call TrophyCabinet.NextHonour"));
			Club first = Engine.clubs[Engine.myCareer.teamID[0]];
			while (Play(f) != null) {}
			SignFor(f, TopClub(4));
			Club second = Engine.clubs[Engine.myCareer.teamID[0]];
			// One penalty scored at the new club, which the club detail and totals later show as
			// pens: 1.
			Play(f, 1);

			string shown = f.Run("scene CareerStatus", "show");
			Assert.Contains("CareerStatus/flag: [texture ENG]", shown);
			Assert.Contains("scene: CareerHonours", f.Run("call CareerStatus.HonoursButton", "show"));
			// The first honour's title is followed directly by the club it was won with, in
			// brackets.
			Assert.Contains("TrophyCabinet/honourName: " + Engine.myHonours.honours[0].title + "(" + first.Clubname + ")", f.Run("show"));

			// Picker 0 is the current club, here the second one.
			PlayerPrefs.SetInt("ClubDetailPicker", 0);
			shown = f.Run("scene CareerClubDetail", "show");
			Assert.Contains("clubLabel: " + second.Clubname, shown);
			Assert.Contains("CareerClubDetail/League/played: 1", shown);
			Assert.Contains("CareerClubDetail/League/pens: 1", shown);
			shown = f.Run("call CareerClubDetail.DistantClub", "show");
			Assert.Contains("clubLabel: " + first.Clubname, shown);
			// A zero fee prints as Free; any other fee uses N0 thousands grouping.
			Assert.Contains("soldLabel: " + (Engine.myCareer.fee[0] == 0 ? "Free" : Engine.myCareer.fee[0].ToString("N0")), shown);
			int firstLeague = Engine.myCareer.seasonRecord[1].leagueRecord.played;
			Assert.Contains("CareerClubDetail/League/played: " + firstLeague, shown);
			// the oldest club is the last: no further step
			Assert.Contains("clubLabel: " + first.Clubname, f.Run("call CareerClubDetail.DistantClub", "show"));

			shown = f.Run("scene CareerClubTotal", "show");
			// The league total is the first club's season plus the single league game at the
			// second club.
			Assert.Contains("CareerClubTotal/League/played: " + (firstLeague + 1), shown);
			Assert.Contains("CareerClubTotal/Total/goals: " + Engine.myCareer.TotalCareerGoals(), shown);
			Assert.Contains("CareerClubTotal/Total/pens: 1", shown);
		}
	}

	/// <summary>
	/// Every club gets the same strength, and its ID equals its list index.
	/// </summary>
	static List<Club> Clubs(int n)
	{
		List<Club> clubs = new List<Club>();
		for (int i = 0; i < n; i++) {
			Club c = new Club();
			c.clubID = i;
			c.Clubname = "C" + i;
			c.Strength = 10;
			clubs.Add(c);
		}
		return clubs;
	}

	[Fact]
	public void ClubCompetitionViewsAddTheLegsShowPenaltiesAndKeepOtherGroupsBehindTheLicence()
	{
		List<Club> clubs = Clubs(10);
		ClubCompetition cup = new ClubCompetition();
		cup.Draw(new List<int> { 1, 2, 3, 4, 5, 6, 7 }, new List<int> { 8, 9 }, 2); // two groups, one qualifying tie
		int me = cup.qTeams[0][0];
		cup.PlayDate(clubs, me, true, 1, 2, 0, 0);
		cup.PrintQualifying(clubs);
		// The aggregate after the first leg is just that leg: 1-2.
		Assert.Equal(new string[] { "1-2" }, Competition.guiKOAggResult.ToArray());
		cup.PlayDate(clubs, me, true, 2, 1, 0, 0);
		cup.PrintQualifying(clubs);
		// The second leg 2-1 adds to 1-2, giving 3-3.
		Assert.Equal(new string[] { "3-3" }, Competition.guiKOAggResult.ToArray());

		// club 1 heads group A; group B is shown only with the licence
		ProLicense licence = new ProLicense();
		licence.hasProLicense = false;
		// PrintTable reports whether a table was shown; group A needs no licence.
		Assert.True(cup.PrintTable(0, 1, clubs, licence));
		Assert.Equal(1, Competition.guiLeagueStyle[Competition.guiTeamId.IndexOf(1)]);
		// Without the licence group B is refused and leaves the team list empty.
		Assert.False(cup.PrintTable(1, 1, clubs, licence));
		Assert.Empty(Competition.guiTeam);
		licence.hasProLicense = true;
		Assert.True(cup.PrintTable(1, 1, clubs, licence));
		// Seven group clubs plus one qualifier make eight, four to each group.
		Assert.Equal(4, Competition.guiTeam.Count);

		// Six dates cover every group match; passing 0 with false leaves them all simulated.
		for (int d = 0; d < 6; d++) cup.PlayDate(clubs, 0, false, 0, 0, 0, 0); // the groups
		int semi = cup.koTeams[0][0];
		cup.PlayDate(clubs, semi, true, 1, 1, 0, 0);
		cup.PlayDate(clubs, semi, true, 1, 1, 4, 3); // level, one away goal each: penalties
		cup.PrintKO(clubs);
		Assert.Equal(new string[] { Localization.Get("Final"), Localization.Get("SemiFinal") }, Competition.guiKORoundName.ToArray());
		Assert.Equal(new int[] { 1, 2 }, Competition.guiKOGames.ToArray());
		// The final is not yet played, so it shows v; the semi's two 1-1 legs add to 2-2.
		Assert.Equal(new string[] { "v", "2-2" }, Competition.guiKOAggResult.GetRange(0, 2).ToArray());
		// Pens are blank for the final and 4-3 for the semi, in the same order as the rounds.
		Assert.Equal(string.Empty, Competition.guiKOPens[0]);
		Assert.Equal("4-3", Competition.guiKOPens[1]);
		// The semi's penalty winner moves into the final's first slot.
		Assert.Equal(semi, cup.koTeams[1][0]);
	}

	[Fact]
	public void LeagueTableRanksByPointsThenGoalDifference()
	{
		List<Club> clubs = Clubs(6);
		DomesticLeague league = new DomesticLeague();
		league.Initialise(1, 0, 1, "Second", new int[] { 1, 2, 3, 4 });
		int venue = 0;
		int opp = league.Opponent(0, 1, ref venue);
		// Team 1 wins 9-0, a margin the equally strong simulated game cannot match, so it tops the
		// table at +9.
		league.PlayRound(0, 1, 9, 0, clubs); // a margin the other, simulated, game can't beat
		league.PrintLeagueTable(opp, clubs, new WorldLeagues());
		Assert.Equal("C1", Competition.guiTeam[0]);
		Assert.Equal("+9", Competition.guiGD[0]);
		Assert.Equal("C" + opp, Competition.guiTeam[3]);
		// The single 1 marks the row of the team the table is printed for, the beaten opponent in
		// fourth.
		Assert.Equal(new int[] { 0, 0, 0, 1 }, Competition.guiLeagueStyle.ToArray());
		// Position is that of the team passed to PrintLeagueTable, so the 0-9 loser reads 4.
		Assert.Equal("4", Competition.myLeaguePosition);
		Assert.All(Competition.guiQualification, delegate (string q) { Assert.Equal(string.Empty, q); }); // not a top league
	}
}
