/*
 * Holds the national team's four friendlies in parallel arrays indexed by game: opponent id,
 * venue, score, the player's goals and a status value. InitialiseFriendlies resets everything and
 * draws opponents of similar strength. gameWeekF marks the next game:
 * GetNextInternationalFriendlyGameInformation reads that slot, and ProcessInternationalFriendly
 * stores a result there and moves on. PrintInternationalFriendlyResults turns the arrays into
 * static display lists, and SaveData and LoadData share one line order.
 */
using System.Collections.Generic;
using System.IO;
using System;
using SoccerStrikerEngine;

public class IntFriendly
{
	/// <summary>
	/// The arrays are sized from this in the constructor, but Clear sets venues for slots 0 to 3
	/// directly, so a value under 4 would make Clear throw.
	/// </summary>
	public int numberOfIntFriendlies = 4;

	/// <summary>
	/// Index of the next friendly to play; it reaches 4 once all are processed.
	/// </summary>
	public int gameWeekF = 0;
	public int[] intFriendlyOpponent;
	public int[] intFriendlyVenue;
	/// <summary>
	/// -1 means the game is not played yet; the print and style methods test for it.
	/// </summary>
	public int[] intFriendlyScored;
	public int[] intFriendlyConceded;
	public int[] intFriendlyMyGoals;
	public int[] intFriendlyStatus;

	public string code = "Int Friendly";
	public string Code
	{ 
		get {return code;}
	}
	
	public string code2 = "IFR";

	/// <summary>
	/// Venue 0 is home and 1 is away, matching the 0 or 1 that Clear draws.
	/// </summary>
	private string[] Venues = {"(H)", "(A)"};
	
	//C# gui fields
	public static string intFriendlyName = "International Friendly";
	/// <summary>
	/// One entry per friendly, plus one totals row when the player has scored.
	/// </summary>
	public static List<string> guiIntFriendlyOpponent = new List<string>();
	public static List<string> guiIntFriendlyVenue = new List<string>();
	public static List<string> guiIntFriendlyResult = new List<string>();
	public static List<string> guiIntFriendlyMyGoals = new List<string>();
	public static List<string> guiIntISO = new List<string>();
	public static List<int> guiWDL = new List<int>();
	public static List<int> guiStatus = new List<int>();
	public static List<string> guiIntFriendlyTotalgoals = new List<string>();
	
	private string saveFilename = "/intFriendlies.dat";

	public IntFriendly()
	{
		gameWeekF = 0;
		intFriendlyOpponent = new int[numberOfIntFriendlies];
		intFriendlyVenue = new int[numberOfIntFriendlies];
		intFriendlyScored = new int[numberOfIntFriendlies];
		intFriendlyConceded = new int[numberOfIntFriendlies];
		intFriendlyMyGoals = new int[numberOfIntFriendlies];
		intFriendlyStatus = new int[numberOfIntFriendlies];
	}

	public void InitialiseFriendlies(List<International> internationalTeams, int intID)
	{
		Clear();

		for (int i = 0; i < internationalTeams.Count; i++)
		{ 
		}
		
		// intID is used both as a position in the list and as the internationalID to exclude, so
		// the two must match.
		int myStrength = internationalTeams[intID].Strength;	// Base strength for team selection
		List<International> potentialOpponents = new List<International>();

		// The window widens by one on each side per pass: a strength of 5 first accepts 4 to 6,
		// then 3 to 7, until at least four teams are found.
		int minStrength = myStrength - 1;
		int maxStrength = myStrength + 1;
		
		// A team already found is not added again, so no opponent can be drawn twice. If fewer
		// than four other teams exist, this loop never ends.
		while (potentialOpponents.Count < 4)
		{ 
			for (int i = 0; i < internationalTeams.Count; i++)
			{ 
				if (internationalTeams[i].Strength >= minStrength && internationalTeams[i].Strength <= maxStrength && intID != internationalTeams[i].internationalID && !potentialOpponents.Contains(internationalTeams[i]))
				{
					potentialOpponents.Add(internationalTeams[i]);
				}
			}

			minStrength--;
			maxStrength++;
		}
		
		int idx = 0;
		
		for (int i = 0; i < intFriendlyOpponent.Length; i++)
		{ 
			// Random.Range with ints excludes the upper bound, so any pool entry can be picked;
			// removing it stops an opponent appearing twice.
			int rPos = UnityEngine.Random.Range(0, potentialOpponents.Count);
			intFriendlyOpponent[idx] = potentialOpponents[rPos].internationalID;
			potentialOpponents.RemoveAt(rPos);			
			
			idx++;
		}
	}

	// Attempt to find the next int'l friendly opponent
	public bool GetNextIntFriendly(int intfr, ref int tm2, ref string matchAbbv)
	{
		// intfr is a game index; indexes past the last friendly report false.
		if (intfr >= intFriendlyOpponent.Length)
		{ 
			return false;
		}
		
		tm2 = intFriendlyOpponent[intfr];
		
		matchAbbv = "Int Friendly";				
		return true;
	}	

	// Get next international game
	public bool GetNextInternationalFriendlyGameInformation(ref int tm1, ref int tm2, ref int ven, ref string matchName, ref string matchSubType, ref string matchAbbv, ref string matchType, Career myCareer)
	{
		// gameWeekF must be below 4 here or the array reads throw; at gameWeekF 2 the texts are
		// "Game 3" and "IFR #3".
		ven = intFriendlyVenue[gameWeekF];
		tm1 = myCareer.MyInternationalID();
		tm2 = intFriendlyOpponent[gameWeekF];
		matchName = intFriendlyName;
		matchSubType = "Game " + (gameWeekF+1).ToString();
		matchAbbv = "IFR #" + (gameWeekF+1).ToString();
		matchType = "L";
		
		// The match data comes back through the ref parameters; the return value is false.
		return false;
	}	
	
	private void Clear()
	{
		gameWeekF = 0;
		
		for (int i = 0; i < numberOfIntFriendlies; i++)
		{ 
			// -1 marks no opponent and an unplayed game; goals and status start at 0.
			intFriendlyOpponent[i] = -1;
			intFriendlyVenue[i] = -1;
			intFriendlyScored[i] = -1;
			intFriendlyConceded[i] = -1;
			intFriendlyMyGoals[i] = 0;
			intFriendlyStatus[i] = 0;
		}
		
		// Range(0, 2) yields 0 or 1, an index into Venues.
		intFriendlyVenue[0] = UnityEngine.Random.Range(0, 2);
		intFriendlyVenue[1] = UnityEngine.Random.Range(0, 2);
		intFriendlyVenue[2] = UnityEngine.Random.Range(0, 2);
		intFriendlyVenue[3] = UnityEngine.Random.Range(0, 2);
	}
	
	// Prints international friendly results
	public void PrintInternationalFriendlyResults(List<International> internationalTeams)
	{ 
		guiIntFriendlyVenue.Clear();
		guiIntFriendlyResult.Clear();
		guiIntFriendlyOpponent.Clear();
		guiIntFriendlyMyGoals.Clear();
		guiIntISO.Clear();
		guiWDL.Clear();
		guiStatus.Clear();
		guiIntFriendlyTotalgoals.Clear();
		int goalsScored = 0;
		
		for (int i = 0; i < numberOfIntFriendlies; i++)
		{ 
			// Opponent ids must already be set, since a -1 left by Clear would throw here.
			guiIntFriendlyVenue.Add(Venues[intFriendlyVenue[i]]);
			guiIntFriendlyOpponent.Add(internationalTeams[intFriendlyOpponent[i]].Country);
			guiIntISO.Add(internationalTeams[intFriendlyOpponent[i]].ISO);
			
			// WDL codes: 0 win, 1 loss, 2 draw, 3 not played, the same codes GetStyle returns.
			if (intFriendlyScored[i] != -1)
			{
				guiStatus.Add(intFriendlyStatus[i]);
				
				if (intFriendlyScored[i] > intFriendlyConceded[i])
				{ 
					guiWDL.Add(0); // W
				}
				else if (intFriendlyScored[i] < intFriendlyConceded[i])
				{ 
					guiWDL.Add(1); // L
				}
				else
				{ 
					guiWDL.Add(2); // D
				}
			}
			else
			{ 
				guiWDL.Add(3);	// not played yet
			}

			if (intFriendlyScored[i] > -1)
			{
				guiIntFriendlyResult.Add(intFriendlyScored[i].ToString() + "-" + intFriendlyConceded[i].ToString());
				
				if (intFriendlyMyGoals[i] > 0)
				{ 
					guiIntFriendlyMyGoals.Add("(" + intFriendlyMyGoals[i] + ")");
				}
				else
				{ 
					guiIntFriendlyMyGoals.Add(string.Empty);					
				}
			}
			else
			{
				guiIntFriendlyResult.Add(string.Empty);
				guiIntFriendlyMyGoals.Add(string.Empty);
				// Unplayed games get status -1 so each gui list keeps one entry per game.
				guiStatus.Add(-1);
			}
			
			goalsScored += intFriendlyMyGoals[i];			
		}
		
		// Goals of 1, 0, 2 and 0 give a fifth row with blank cells, WDL 3 and "(3)".
		if (goalsScored > 0)
		{ 
			guiIntFriendlyVenue.Add(string.Empty);
			guiIntFriendlyResult.Add(string.Empty);
			guiIntFriendlyOpponent.Add(string.Empty);
			guiIntFriendlyMyGoals.Add("(" + goalsScored + ")");
			guiIntISO.Add(string.Empty);
			guiWDL.Add(3);
			guiStatus.Add(0);
		}
	}

	public int GetStyle(int idx)
	{ 
		if (intFriendlyScored[idx] > -1)
		{ 
			if (intFriendlyScored[idx] > intFriendlyConceded[idx])
			{ 
				return 0; // W
			}
			else if (intFriendlyScored[idx] < intFriendlyConceded[idx])
			{ 
				return 1; // L
			}
			else
			{ 
				return 2; // D
			}
		}
		else
		{ 
			return 3;	// not played yet
		}		
	}
	
	public string GetGoals(int idx)
	{ 
		if (intFriendlyMyGoals[idx] > 0)
		{ 
			return "(" + intFriendlyMyGoals[idx] + ")";
		}
		else
		{ 
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Any value not above zero comes back as 0.
	/// </summary>
	public int GetGoalsINT(int idx)
	{ 
		if (intFriendlyMyGoals[idx] > 0)
		{ 
			return intFriendlyMyGoals[idx];
		}
		else
		{ 
			return 0;
		}		
	}
	
	// Process my selected team's international friendly
	public void ProcessInternationalFriendly(int game_scored, int game_conceded, int mygoals, int myshots, int myPens, int pensTaken, Career myCareer, List<International> internationalTeams, MatchStatus status)
	{ 
		// If gameWeekF is past the last slot the store throws and is ignored, but gameWeekF still
		// increases below.
		try
		{
			intFriendlyStatus[gameWeekF] = status.GetIntStatus;
			intFriendlyScored[gameWeekF] = game_scored;
			intFriendlyConceded[gameWeekF] = game_conceded;
			intFriendlyMyGoals[gameWeekF] = mygoals;
		}
		catch (Exception)
		{ 
		}
		
		gameWeekF++;
	}
	
	//----------------------------------------
	// Save / Load
	//----------------------------------------
	
	public void SaveData(string path)
	{
	    path = path + saveFilename;

		FileStream fileStream = new FileStream (path, FileMode.Create);
		if (fileStream.CanWrite)
		{
			StreamWriter writer = new StreamWriter(fileStream);
			
			// Layout: gameWeekF, then six lines per friendly; conceded comes before scored, and
			// LoadData reads in the same order.
			writer.WriteLine(gameWeekF);
			for (int i = 0; i < numberOfIntFriendlies; i++)
			{ 
				writer.WriteLine(intFriendlyOpponent[i]);
				writer.WriteLine(intFriendlyConceded[i]);
				writer.WriteLine(intFriendlyMyGoals[i]);
				writer.WriteLine(intFriendlyScored[i]);
				writer.WriteLine(intFriendlyVenue[i]);
				writer.WriteLine(intFriendlyStatus[i]);			
			}
			
			writer.Close();
		}
		fileStream.Close(); 
	}
	
	//-------------------------------------------
	// Reads in and sets up the int friendlies with the team ID
	public void LoadData(string path)
	{
	    path = path + saveFilename;

		// Check if the file exists first
		if( !File.Exists(path))
			return;
		
		FileStream fileStream = new FileStream (path, FileMode.Open);
		if (fileStream.CanRead)
		{
			StreamReader reader = new StreamReader(fileStream);
			
			try
			{
				// LoadData does not reset first, so with no file the current state stays; a parse
				// failure leaves earlier fields loaded and later ones unchanged.
				gameWeekF = Convert.ToInt32(reader.ReadLine(), 10);
				for (int i = 0; i < numberOfIntFriendlies; i++)
				{ 
					intFriendlyOpponent[i] = Convert.ToInt32(reader.ReadLine(), 10);
					intFriendlyConceded[i] = Convert.ToInt32(reader.ReadLine(), 10);
					intFriendlyMyGoals[i] = Convert.ToInt32(reader.ReadLine(), 10);
					intFriendlyScored[i] = Convert.ToInt32(reader.ReadLine(), 10);
					intFriendlyVenue[i] = Convert.ToInt32(reader.ReadLine(), 10);
					intFriendlyStatus[i] = int.Parse(reader.ReadLine());			
				}
			}
			catch(Exception e)
			{ 
				D.error(e + "IntFriendly load error");
			}
			
			reader.Close();
		}
		fileStream.Close(); 
	}
}
