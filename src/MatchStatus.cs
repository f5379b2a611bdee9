using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's part in the next match, chosen from his bans, injuries and form, and the cards
/// of the season. GetIntStatus is the code kept for each match in Career.season*Status:
/// 0 no match, 1 started, 2 came on as a substitute, 3 dropped, 4 injured, 5 suspended, 6 rested.
/// </summary>
public class MatchStatus
{
	public const int NOMATCH = 0;
	public const int STARTED = 1;
	public const int SUBSTITUTE = 2;
	public const int DROPPED = 3;
	public const int INJURED = 4;
	public const int SUSPENDED = 5;
	public const int RESTED = 6;

	// A player who has started this many games in a row is rested for the next.
	const int MAX_STARTS = 10;
	// Every fifth yellow card of a season is a one-game ban.
	const int YELLOWS_FOR_BAN = 5;

	public bool isStarter;
	public bool isSub;
	public bool isDropped;
	public bool isIneligible;
	public bool didPlay;

	// This season's cards.
	public int yellowCards;
	public int redCards;

	// Games still to miss.
	public int suspendedGames;
	public int injuredGames;

	public int consecutiveStarts;
	// The last match rating, 1-10 (MatchRating); poor form costs a place in the team.
	public int form = 6;

	int status;

	public int GetIntStatus
	{
		get { return status; }
	}

	/// <summary>
	/// Picks the player's part in the next match: out while banned or injured, rested after a long
	/// run of starts, otherwise a starter, a substitute or dropped, with his form raising his chance
	/// of starting.
	/// </summary>
	public void Select()
	{
		isStarter = false;
		isSub = false;
		isDropped = false;
		isIneligible = false;
		if (suspendedGames > 0)
		{
			isIneligible = true;
			status = SUSPENDED;
		}
		else if (injuredGames > 0)
		{
			isIneligible = true;
			status = INJURED;
		}
		else if (consecutiveStarts >= MAX_STARTS)
		{
			isDropped = true;
			status = RESTED;
		}
		else
		{
			int r = UnityEngine.Random.Range(0, 100);
			if (r < 60 + form * 4)
			{
				isStarter = true;
				status = STARTED;
			}
			else if (r < 95)
			{
				isSub = true;
				status = SUBSTITUTE;
			}
			else
			{
				isDropped = true;
				status = DROPPED;
			}
		}
		didPlay = isStarter || isSub;
	}

	/// <summary>
	/// After the match: a game of a ban or an injury is served, then the new cards, bans and
	/// injury are counted. rc is the length of a red card's ban.
	/// </summary>
	public void AfterMatch(bool injury, int yc, int rc)
	{
		if (status == SUSPENDED)
		{
			suspendedGames--;
		}
		else if (status == INJURED)
		{
			injuredGames--;
		}
		consecutiveStarts = status == STARTED ? consecutiveStarts + 1 : 0;
		if (yc > 0)
		{
			yellowCards++;
			if (yellowCards % YELLOWS_FOR_BAN == 0)
			{
				suspendedGames++;
			}
		}
		if (rc > 0)
		{
			redCards++;
			suspendedGames += rc;
		}
		if (injury)
		{
			injuredGames += UnityEngine.Random.Range(1, 4);
		}
	}

	public void NewSeason()
	{
		yellowCards = 0;
		redCards = 0;
	}

	public static int HowManyInjuredGames(List<int> statuses)
	{
		return Count(statuses, INJURED);
	}

	public static int HowManyFatigueGames(List<int> statuses)
	{
		return Count(statuses, RESTED);
	}

	public static int HowManySuspended(List<int> statuses)
	{
		return Count(statuses, SUSPENDED);
	}

	public static int HowManyDropped(List<int> statuses)
	{
		return Count(statuses, DROPPED);
	}

	static int Count(List<int> statuses, int code)
	{
		int n = 0;
		foreach (int s in statuses)
		{
			if (s == code)
			{
				n++;
			}
		}
		return n;
	}

	public void SaveData(StreamWriter writer)
	{
		writer.WriteLine(yellowCards + ";" + redCards + ";" + suspendedGames + ";" + injuredGames + ";" + consecutiveStarts + ";" + form);
	}

	public void LoadData(StreamReader reader)
	{
		string[] f = reader.ReadLine().Split(';');
		yellowCards = Int32.Parse(f[0]);
		redCards = Int32.Parse(f[1]);
		suspendedGames = Int32.Parse(f[2]);
		injuredGames = Int32.Parse(f[3]);
		consecutiveStarts = Int32.Parse(f[4]);
		form = Int32.Parse(f[5]);
	}
}
