/*
 * Holds one team's cup run and persists it as one field per line. LoadData reads the fields back
 * in exactly the order SaveData writes them, so the two methods must change together. The two bool
 * checks filter on played, goals, conf, country, league, round and woncup.
 */
using UnityEngine;
using SoccerStrikerEngine;
using System.IO;


public class CupRecord
{
	public int conf;
	public int country;
	public int league;
	public int teamid;
	public string abbv = string.Empty;
	public int round;
	public bool woncup;
	public int nbrteams;
	public int played;
	public int goals;
	 	
	public CupRecord ()
	{
		abbv = string.Empty;
		round = 0;
		woncup = false;
		played = 0;	
		goals = 0;
	}
	
	public void Update(int fed, int count, int lge, int tid, string ab, int rd, bool won, int nbr, int pld, int gls)
	{
		conf = fed;
		country = count;
		league = lge;
		teamid = tid;
		abbv = ab;
		round = rd;
		woncup = won;
		nbrteams = nbr;
		played = pld;	
		goals = gls;
	}
	
	public string GetCupRecord()
	{
		return abbv;
	}
	
	public bool CupWinTopLeague()
	{
		// For example, played 3, goals 1, conf 1, country 2, league 0 and woncup true returns
		// true, while played 2 returns false.
		if (played >= 3 && goals > 0 && conf == 1 && country <= 5 && league == 0 && woncup == true)
			 return true;
		return false;
	}
	
	public bool RunnerupTopLeague()
	{
		// Uses the same filter as CupWinTopLeague, but for a lost cup in round 5 or later, so
		// round 4 returns false.
		if (played >= 3 && goals > 0 && conf == 1 && country <= 5 && league == 0 && woncup == false && round >= 5)
			 return true;
		return false;
	}
	
	public void SaveData(StreamWriter writer)
	{
		writer.WriteLine(conf);
		writer.WriteLine(country);
		writer.WriteLine(league);
		writer.WriteLine(teamid);
		// abbv is written as it is, so a line break inside it would shift every later field on
		// load.
		writer.WriteLine(abbv);
		writer.WriteLine(round);
		writer.WriteLine(woncup);
		writer.WriteLine(nbrteams);
		writer.WriteLine(played);
		writer.WriteLine(goals);	  
	}
	
	public void LoadData(StreamReader reader)
	{
		// A line that fails to parse throws here and leaves the earlier fields already
		// overwritten.
		conf = int.Parse(reader.ReadLine());
		country = int.Parse(reader.ReadLine());
		league = int.Parse(reader.ReadLine());
		teamid = int.Parse( reader.ReadLine());
		abbv = reader.ReadLine();
		round = int.Parse( reader.ReadLine());
		// bool.Parse accepts the True or False text that WriteLine(bool) produced.
		woncup = bool.Parse( reader.ReadLine());
		nbrteams = int.Parse( reader.ReadLine());
		played = int.Parse( reader.ReadLine());
		goals = int.Parse( reader.ReadLine());
	}
}
