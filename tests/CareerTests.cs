/*
 * Each test builds a fresh world through HostFixture, whose constructor has already made the
 * engine object. The test then drives scenes with typed host commands: "scene" opens a scene,
 * "frames" runs frames, "call" invokes a method and "show" prints the screen. It checks the
 * results on the engine's own data. The engine is looked up by name on every use, so a check made
 * after a scene change sees whichever object then carries that name. Career state, offers and the
 * world tables all live on that one engine object.
 */
using System.Collections.Generic;
using SoccerStrikerEngine;
using UnityEngine;
using Xunit;

// Starting a career: the engine, the world, the nationality, the transfer offers and signing.
public class CareerTests
{
	static SSEngine Engine()
	{
		// A fresh lookup each time rather than a cached reference, so that
		// StartMakesOneEngineThatASecondInitKeeps can compare the object before and after Init
		// runs again.
		return GameObject.Find("SSEngine").GetComponent<SSEngine>();
	}

	// England: UEFA (conf 1), the first UEFA country, with two levels of clubs.
	static int England()
	{
		// The value is passed as the argument of CountryPicker.ISOSelected, so that method takes
		// an international id.
		return Engine().worldLeagues.intId[1][0];
	}

	[Fact]
	public void StartMakesOneEngineThatASecondInitKeeps()
	{
		using (HostFixture f = new HostFixture()) {
			SSEngine engine = Engine();
			// Opening Init a second time and running two frames reaches StartMenu, and Assert.Same
			// then shows that no second engine took the first one's name.
			Assert.Contains("scene: StartMenu", f.Run("scene Init", "frames 2", "show"));
			Assert.Same(engine, Engine());
			// The six confederation counts checked below are 16+32+4+16+16+4 = 88 countries, plus
			// entry 0, which the id loops there skip, giving 89.
			Assert.Equal(89, engine.internationalTeams.Count);
		}
	}

	[Fact]
	public void PickingANationalitySetsItAndBringsOffers()
	{
		using (HostFixture f = new HostFixture()) {
			// Here the picker is shown after one frame with no choice made yet, and it lands on
			// England.
			string shown = f.Run("scene CountryPicker", "frames 1", "show");
			Assert.Contains("ISO: ENG", shown);
			Assert.Contains("Country: England", shown);
			Assert.Contains("confed: UEFA", shown);

			Assert.Contains("scene: TransferOffersSummary", f.Run("call CountryPicker.ISOSelected " + England(), "show"));
			Career career = Engine().myCareer;
			Assert.Equal("ENG", career.myISO);
			Assert.Equal(England(), career.MyInternationalID());
			Assert.False(career.HasAClub());
			List<Offer> offers = Engine().xfers.offers;
			// There are at least two offers, and never more than the Transfers cap.
			Assert.InRange(offers.Count, 2, Transfers.maxOffers);
			// His own country's club comes first; a player without a club costs no fee.
			Assert.Equal("England", offers[0].country);
			// A player without a club costs no fee, so every offer, not only the first, shows
			// "Free".
			Assert.All(offers, delegate (Offer o) { Assert.Equal("Free", o.TransferFee); });
		}
	}

	[Fact]
	public void SigningStartsTheCareer()
	{
		using (HostFixture f = new HostFixture()) {
			f.Run("scene CountryPicker", "frames 1", "call CountryPicker.ISOSelected " + England());
			string shown = f.Run("scene ContractOffer", "frames 1", "show");
			Offer first = Engine().xfers.offers[0];
			Assert.Contains("clubLabel: " + first.clubname, shown);
			Assert.Contains("contractLabel: " + first.ContractLength, shown);

			// Next wraps round to the first offer; Prev from the first shows the last.
			for (int i = 0; i < Engine().xfers.offers.Count; i++) f.Run("call ContractOffer.NextBtnPressed");
			Assert.Contains("clubLabel: " + first.clubname, f.Run("show"));
			Offer last = Engine().xfers.offers[Engine().xfers.offers.Count - 1];
			Assert.Contains("clubLabel: " + last.clubname, f.Run("call ContractOffer.PrevBtnPressed", "show"));
			// Prev from the first offer showed the last, so one Next returns to offers[0];
			// Negotiate, Bid and Sign below then act on the first offer.
			f.Run("call ContractOffer.NextBtnPressed");

			// The goal bonus is gambled once: the bid lands two seconds later on one of the tiers.
			f.Run("call ContractOffer.Negotiate", "frames 20", "call ContractOffer.Bid", "frames 110");
			Assert.True(first.gambledGoalBonus);
			Assert.Contains("ContractOffer/goalbonusLabel: " + first.goalbonusFormatted[first.goalbonusOfferIndex], f.Run("show"));

			// Sign asks first; OK signs and opens the main menu.
			Assert.Contains("CancelOKButton/message: Do you want to sign for " + first.clubname, f.Run("call ContractOffer.Sign", "show"));
			Assert.Contains("scene: MainMenu", f.Run("call CancelOKButton/ok.OnClick", "show"));
			Career career = Engine().myCareer;
			Assert.True(career.HasAClub());
			// teamID[0] is the current club.
			Assert.Equal(first.teamID, career.teamID[0]);
			Assert.Equal(first.goalbonusGamble[first.goalbonusOfferIndex], career.goalBonus);
			Assert.Equal(first.wageOffer, career.wage);
		}
	}

	[Fact]
	public void WorldKeepsTheIdsTheCompetitionsIndexBy()
	{
		using (HostFixture f = new HostFixture()) {
			SSEngine engine = Engine();
			WorldLeagues world = engine.worldLeagues;
			// This order fixes the confederation indices, with UEFA at 1, which England() relies
			// on.
			Assert.Equal(new string[] { "CONCACAF", "UEFA", "CONMEBOL", "ASIA", "CAF", "OCEANIA" }, world.continent);
			Assert.Equal(new int[] { 16, 32, 4, 16, 16, 4 }, world.numberOfCountriesLength);
			// Index 0 is skipped. Every nation's id equals its place in the list, and intId maps
			// its confederation and country back to that id.
			for (int i = 1; i < engine.internationalTeams.Count; i++) {
				International t = engine.internationalTeams[i];
				Assert.Equal(i, t.internationalID);
				Assert.Equal(i, world.intId[t.confID][t.countryID]);
			}
			for (int i = 1; i < engine.clubs.Count; i++) {
				Club c = engine.clubs[i];
				Assert.Equal(i, c.clubID);
				// lastLeaguePos is the club's index in the team array of its last league.
				Assert.Equal(c.lastLeaguePos, System.Array.IndexOf(world.leagueTeams[c.confID][c.countryID][c.lastLeagueIndex], i));
				// Every league has an even number of teams.
				Assert.Equal(0, world.numberOfTeamsInLeagueLength[c.confID][c.countryID][c.lastLeagueIndex] % 2);
			}
		}
	}

	[Fact]
	public void OnlyTopLeaguesQualifyAndUefaEliteSendsMore()
	{
		using (HostFixture f = new HostFixture()) {
			WorldLeagues world = Engine().worldLeagues;
			// The cases differ in one argument at a time. With 8 as the last argument, position 1
			// at first argument 1 reaches the group stage, but at 2 only qualifying; position 4
			// gives the EL. A nonzero third argument gives NONE even at position 0.
			Assert.Equal(WorldLeagues.CLS, world.Qualification(1, 0, 0, 1, 8));
			Assert.Equal(WorldLeagues.EL, world.Qualification(1, 0, 0, 4, 8));
			Assert.Equal(WorldLeagues.CLQ, world.Qualification(1, WorldLeagues.uefaMilk, 0, 0, 8));
			Assert.Equal(WorldLeagues.CLQ, world.Qualification(2, 0, 0, 1, 8));
			Assert.Equal(WorldLeagues.NONE, world.Qualification(2, 0, 0, 2, 8));
			Assert.Equal(WorldLeagues.NONE, world.Qualification(1, 0, 1, 0, 8));

			// The line ContractOffer shows names the competition: the confederation's CL, or the EL (cl[6]).
			int spot = 0;
			// spot is set through ref to the index in cl of the competition named: 5 for the group
			// stage here, 6 for the EL, and -1 with an empty name when position 7 qualifies for
			// nothing.
			Assert.Equal(Engine().cl[5].TournamentName + " (group stage)", world.IdentifyQualification(5, 0, 0, 0, 8, ref spot, Engine().cl));
			Assert.Equal(5, spot);
			Assert.Equal(Engine().cl[6].TournamentName, world.IdentifyQualification(1, 0, 0, 3, 8, ref spot, Engine().cl));
			Assert.Equal(6, spot);
			Assert.Equal("", world.IdentifyQualification(1, 0, 0, 7, 8, ref spot, Engine().cl));
			Assert.Equal(-1, spot);
		}
	}

	[Fact]
	public void APlayerWithAClubIsOfferedHisOwnClubFirstAndReSignsOrMoves()
	{
		using (HostFixture f = new HostFixture()) {
			SSEngine engine = Engine();
			f.Run("scene CountryPicker", "frames 1", "call CountryPicker.ISOSelected " + England());
			// This gives the career the first offer's club directly, without going through the
			// signing scenes.
			engine.InitialiseNewGame(engine.xfers.offers[0].iConf, engine.xfers.offers[0].iCountry, engine.xfers.offers[0].iLeague, 0, 2);
			int club = engine.myCareer.teamID[0];

			// With a club, the offers start with his own club at no fee, while a move to another
			// club carries a fee.
			engine.GenerateTransferOffers();
			Assert.Equal(club, engine.xfers.offers[0].teamID);
			Assert.Equal("Free", engine.xfers.offers[0].TransferFee);
			Assert.NotEqual("Free", engine.xfers.offers[1].TransferFee);

			// Signing his own club's offer re-signs: same club, the new terms.
			Offer stay = engine.xfers.offers[0];
			// onClickSign in the ContractOffer scene signs the first offer here, his own club, and
			// moves on to MainMenu.
			Assert.Contains("scene: MainMenu", f.Run("scene ContractOffer", "call ContractOffer.onClickSign", "show"));
			Assert.Equal(new List<int> { club }, engine.myCareer.teamID);
			Assert.Equal(stay.contract, engine.myCareer.contract);
			// Signing empties the offer list.
			Assert.Empty(engine.xfers.offers);

			// A move keeps the old club in the history and makes the new one current.
			engine.GenerateTransferOffers();
			Offer move = engine.xfers.offers[1];
			// The new club goes in front of teamID, so the list runs from the newest club to the
			// oldest.
			engine.Sign(move.iConf, move.iCountry, move.internationalID, move.iLeague, 1, move.goalbonusOfferIndex);
			Assert.Equal(new List<int> { move.teamID, club }, engine.myCareer.teamID);
			Assert.Empty(engine.xfers.offers);
		}
	}
}
