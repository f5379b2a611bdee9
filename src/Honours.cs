/*
 * Keeps a career's honours (title, prefab, image number, rank, team id, international flag,
 * abbreviation), saves them to a text file and turns them into static lists for display. AddHonour
 * puts new entries at the front. PrintHonours sorts the stored list and refills the parallel gui
 * lists from it, so index i in each list describes the same honour. It then builds a summary of
 * distinct titles with their counts. SaveData and LoadData use the same line order, and LoadData
 * clears the list first.
 */
using System.Collections.Generic;
using System.IO;
using System;
using SoccerStrikerEngine;

public class Honours 
{
	public List<Honour> honours = new List<Honour>();

	/// <summary>
	/// Static, so these are shared by every Honours instance and hold whatever the last
	/// PrintHonours call produced.
	/// </summary>
	public static List<string> guiHonourTitle = new List<string>();
	public static List<string> guiHonourTeam = new List<string>();
	public static List<string> guiPrefab = new List<string>();
	public static List<int> guiPNG = new List<int>();
	public static List<string> guiAbbv = new List<string>();
	
	/// <summary>
	/// guiCount[j] is the number of honours whose title equals guiSummary[j].
	/// </summary>
	public static List<int> guiCount = new List<int>();
	public static List<string> guiSummary = new List<string>();

	private string saveFilename = "/honours.dat";

	public void Clear()
	{
		honours.Clear();
	}
	
	public void AddHonour(string name, string pfab, int png, int r, int tid, bool isint, string abbreviation)
	{ 
		Honour hon = new Honour();
		hon.AddHonour(name, pfab, png, r, tid, isint, abbreviation);
		// Inserting at index 0 keeps the newest honour first until PrintHonours sorts the list.
		honours.Insert(0, hon);
	}
	
	public void PrintHonours(List<Club> clubs, List<International> intTeams)
	{ 
		// Sorting works in place, so a SaveData after this call writes the sorted order.
		honours.Sort(HonoursDelegate.Compare);	
		guiHonourTitle.Clear();
		guiHonourTeam.Clear();
		guiPrefab.Clear();
		guiPNG.Clear();
		guiAbbv.Clear();
		guiCount.Clear();
		guiSummary.Clear();
		
		for (int i = 0; i < honours.Count; i++)
		{ 
			guiHonourTitle.Add(honours[i].title);
			// teamid is a position in intTeams for international honours and in clubs otherwise;
			// an id outside that list throws.
			if (honours[i].international)
			{ 
				guiHonourTeam.Add(intTeams[honours[i].teamid].Country);
			}
			else
			{ 
				guiHonourTeam.Add(clubs[honours[i].teamid].Clubname);
			}
			guiPrefab.Add(honours[i].prefab);
			guiPNG.Add(honours[i].png);
			guiAbbv.Add(honours[i].abbv);
			
		}
		
		// Titles A, B, A give summary [A, B] with counts [2, 1]; String.Compare is case-sensitive,
		// so "Cup" and "cup" are counted apart.
		for (int i = 0; i < guiHonourTitle.Count; i++)
		{ 
			bool added = false;
			for (int j = 0; j < guiSummary.Count; j++)
			{
				if (String.Compare(guiSummary[j], guiHonourTitle[i]) == 0)
				{ 
					added = true;
					guiCount[j]++;
				}
			}
			
			if (added == false)
			{ 
				guiSummary.Add(guiHonourTitle[i]);
				guiCount.Add(1);
			}
		}
	}
	
	public void SaveData(string path)
	{
	    // saveFilename starts with a slash, so path is expected to be a folder without a trailing
	    // separator.
	    path = path + saveFilename;

		FileStream fileStream = new FileStream (path, FileMode.Create);
		if (fileStream.CanWrite)
		{
			StreamWriter writer = new StreamWriter(fileStream);
			 
			// Layout: a count line, then seven lines per honour in the order LoadData reads them;
			// the bool is written as True or False, which Boolean.Parse accepts.
			writer.WriteLine(honours.Count);
			for (int i = 0; i < honours.Count; i++)
			{ 
				writer.WriteLine(honours[i].title);
				writer.WriteLine(honours[i].prefab);
				writer.WriteLine(honours[i].png);
				writer.WriteLine(honours[i].rank);
				writer.WriteLine(honours[i].teamid);
				writer.WriteLine(honours[i].international);
				writer.WriteLine(honours[i].abbv);			
			}
			writer.Close();
		}
		fileStream.Close(); 
	}
	
	// Reads in and sets up the Honours
	public void LoadData(string path)
	{
		Clear();
		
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
				// A bad or missing line ends the read; honours parsed before it stay in the list
				// and the error is logged.
				int noHonours = Int32.Parse(reader.ReadLine());
				for (int i = 0; i < noHonours; i++)
				{ 
					string t = reader.ReadLine();
					string f = reader.ReadLine();
					int png = Int32.Parse(reader.ReadLine());
					int r = Int32.Parse(reader.ReadLine());
					int tid = Int32.Parse(reader.ReadLine());
					bool isint = Boolean.Parse(reader.ReadLine());
					string abbv = reader.ReadLine();
					
					Honour hon = new Honour();
					hon.AddHonour(t, f, png, r, tid, isint, abbv);
					// Add rather than Insert keeps the file's order.
					honours.Add(hon);
				}
			}
			catch(Exception e)
			{ 
				D.error(e + "Honours load error");
			}
			
			reader.Close();
		}
		fileStream.Close(); 
	}
}
