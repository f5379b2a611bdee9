using System;
using System.Collections.Generic;
using SoccerStrikerEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

public class CompetitionTests
{
	readonly ITestOutputHelper log;
	public CompetitionTests(ITestOutputHelper o) { log = o; }

	static SSEngine Engine { get { return GameObject.Find("SSEngine").GetComponent<SSEngine>(); } }

	// A new career for the nation with that id, at the first offered club that the test accepts.
	static void NewCareer(HostFixture f, int nation, Predicate<Club> club)
	{
		f.Run("scene CountryPicker", "call CountryPicker.ISOSelected " + nation);
		Engine.myCareer.reputation = 16;
		Engine.GenerateTransferOffers();
		int offer = Engine.xfers.offers.FindIndex(delegate (Offer o) { return club(Engine.clubs[o.teamID]); });
		PlayerPrefs.SetInt("OfferID", offer);
		f.Run("scene ContractOffer", "call ContractOffer.onClickSign");
	}

	// Opens the next fixture and ends it with that score; its match parameters, or null once the season is over.
	static string[] Play(HostFixture f, int scored, int conceded, int pens = 0, int oppPens = 0)
	{
		f.Run("call SSEngine.PlayNextFixture");
		if (SceneManager.GetActiveScene().name != "PlayMatch") return null;
		string[] p = PlayerPrefs.GetString("PlayMatchParameters").Split(';');
		f.Run("call SSEngine.ProcessResult " + p[21] + " " + p[5] + " " + scored + " " + conceded + " " + pens + " " + oppPens + " 1 3 0 0 90 False 0 0 " + p[3]);
		return p;
	}

	[Fact]
	public void Explore()
	{
		using (HostFixture f = new HostFixture()) {
			NewCareer(f, 17, delegate (Club c) { return c.lastLeagueIndex == 0 && c.lastLeaguePos == 0; });
			log.WriteLine("club " + Engine.clubs[Engine.myCareer.teamID[0]].Clubname + " nation " + Engine.myCareer.MyInternationalID() + " sel " + Engine.myCareer.ictSelection);
			for (int season = 0; season < 4; season++) {
			for (int i = 0; i < 80; i++) {
				string[] p = Play(f, 2, 1);
				if (p == null) { log.WriteLine("end: " + SceneManager.GetActiveScene().name); break; }
				if (int.Parse(p[21]) >= 1000) log.WriteLine(string.Join("|", p));
			}
			SSEngine e = Engine;
			log.WriteLine("season " + e.CurrentSeason + " sel " + e.myCareer.ictSelection + " xp? honours " + e.myHonours.honours.Count);
			foreach (Honour h in e.myHonours.honours) log.WriteLine("  honour " + h.title + " " + h.teamid + " " + h.international);
			for (int i = 0; i < 7; i++) log.WriteLine("  cl" + i + " G" + e.cl[i].numberOfGroups + " ties " + e.cl[i].numberOfTies + " date " + e.cl[i].date + "/" + e.cl[i].Dates + " winner " + e.cl[i].winner);
			for (int i = 0; i < 7; i++) { Competition c = e.interContinental[i]; log.WriteLine("  ic" + i + " Q" + c.gameWeekQ + " T" + c.gameWeekT + " KO" + c.gameWeekKO + " won " + c.wonCup + " finals " + c.finals.Count + " inQ " + c.InCompetitionQualifying(17)); }
			log.WriteLine("  friendlies " + string.Join(",", e.intFriendly.intFriendlyScored) + " wc " + e.myCareer.seasonRecord[1].wcRecord.code + " cl " + e.myCareer.seasonRecord[1].clRecord.GetAbbv());
			log.WriteLine("  " + string.Join(" / ", SSEngine.guiTeam1) + " | " + string.Join(" / ", SSEngine.guiResult));
			}
		}
	}
}
