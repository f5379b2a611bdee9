/*
 * Records one season's league entry for a player: confederation, country, league, team, finishing
 * position, league size, games, goals, chart position and teammate. GetLeaguePos and GetChart turn
 * positions into ordinal text. Two methods test top-league finishes, and the ten fields are
 * written and read as lines on a stream the caller owns.
 */
using System.IO;
using SoccerStrikerEngine;

public class LeagueRecord
{
	public int conf;
	public int country;
	public int league;
	public int teamid;
	public int pos;
	public int nbrteams;
	public int played;
	public int goals;
	/// <summary>
	/// 999 means no chart position, and GetChart shows it as "N/A".
	/// </summary>
	public int chartPos = 999;
	public int teammate = 999;
	
	public LeagueRecord()
	{ 
		conf = 0;
		country = 0;
		league = 0;
		teamid = 0;
		pos = 0;
		nbrteams = 0;
		played = 0;
		goals = 0;
		chartPos = 999;
		teammate = 999;
	}
	
	public void Update(int fed, int count, int lge, int tid, int p, int nbr, int pld, int gls, int chart, int m8)
	{ 
		conf = fed;
		country = count;
		league = lge;
		teamid = tid;
		pos = p;
		nbrteams = nbr;
		played = pld;
		goals = gls;
		chartPos = chart;
		teammate = m8;
	}
	
	public string GetStatus()
	{ 
		// Position 2 in a 20-team league gives "2nd/20".
		return GetLeaguePos() + "/" + nbrteams.ToString();
	}

	public string GetLeaguePos()
	{ 
		string s = string.Empty;
		
		// Only 1 to 3 and 21 to 23 get special suffixes, so 11, 12 and 13 correctly end in "th".
		if (pos == 1 || pos == 21)
		{ 
			s = "st";
		}
		else if (pos == 2 || pos == 22)
		{ 
			s = "nd";
		}
		else if (pos == 3 || pos == 23)
		{ 
			s = "rd";
		}
		else
		{ 
			s = "th";
		}
		
		return pos.ToString() + s;
	}

	public string GetChart()
	{ 
		string s = string.Empty;
		
		if (chartPos < 999)
		{ 
			// The pattern runs to the forties, so 31 gives "31st" and 44 gives "44th".
			if (chartPos == 1 || chartPos == 21 || chartPos == 31 || chartPos == 41)
			{ 
				s = "st";
			}
			else if (chartPos == 2 || chartPos == 22 || chartPos == 32 || chartPos == 42)
			{ 
				s = "nd";
			}
			else if (chartPos == 3 || chartPos == 23 || chartPos == 33 || chartPos == 43)
			{ 
				s = "rd";
			}
			else
			{ 
				s = "th";
			}
			
			return chartPos.ToString() + s;
		}
		
		return "N/A";
	}
	
	public bool ChampionshipTopLeague()
	{ 
		// Pos is one-based, as in the ordinal text of GetLeaguePos: pos 1 is the title.
		if ((goals > 10 && conf == 1 && country <= WorldLeagues.uefaCream && league == 0 && pos == 1) || (goals > 10 && conf == 2 && country <= 1 && league == 0 && pos == 1))
		{ 
			return true;
		}
		else
		{ 
			return false;
		}
	}
	
	public bool RunnerupTopLeague()
	{ 
		// Same rules as ChampionshipTopLeague (more than 10 goals, league 0, conf 1 with country
		// up to WorldLeagues.uefaCream or conf 2 with country 0 or 1), but for positions 2 to 6.
		if ((goals > 10 && conf == 1 && country <= WorldLeagues.uefaCream && league == 0 && pos >= 2 && pos <= 6) || (goals > 10 && conf == 2 && country <= 1 && league == 0 && pos >= 2 && pos <= 6))
		{ 
			return true;
		}
		else
		{ 
			return false;
		}
	}
	
	/// <summary>
	/// The caller opens and closes the stream; the order must match LoadData.
	/// </summary>
	public void SaveData(StreamWriter writer)
	{
		writer.WriteLine(conf);
		writer.WriteLine(country);
		writer.WriteLine(league);
		writer.WriteLine(teamid);
		writer.WriteLine(pos);
		writer.WriteLine(nbrteams);
		writer.WriteLine(played);
		writer.WriteLine(goals);
		writer.WriteLine(chartPos);
		writer.WriteLine(teammate);
	}
	
	public void LoadData(StreamReader reader)
	{
		// int.Parse errors are not caught here and reach the caller.
		conf = int.Parse(reader.ReadLine());
		country = int.Parse(reader.ReadLine());
		league = int.Parse(reader.ReadLine());
		teamid = int.Parse(reader.ReadLine());
		pos = int.Parse(reader.ReadLine());
		nbrteams = int.Parse(reader.ReadLine());
		played = int.Parse(reader.ReadLine());
		goals = int.Parse(reader.ReadLine());
		chartPos = int.Parse(reader.ReadLine());
		teammate = int.Parse(reader.ReadLine());
	}
}
