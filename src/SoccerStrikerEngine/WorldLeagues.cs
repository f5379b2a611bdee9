using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// Confederations (0 CONCACAF, 1 UEFA, 2 CONMEBOL, 3 ASIA, 4 CAF, 5 OCEANIA), their countries
	/// and each country's leagues by level, read from Data/world and Data/clubs. UEFA countries come
	/// strongest first: up to uefaCream they are the elite leagues, below uefaMilk the strong ones.
	/// </summary>
	public class WorldLeagues
	{
		public static int uefaCream;
		public static int uefaMilk;

		// What a final league position earns in the next season's club competitions.
		public const int NONE = 0;
		public const int CLS = 1;
		public const int CLQ = 2;
		public const int EL = 3;

		public int confederationLength;
		public string[] continent;
		public int[] numberOfCountriesLength;
		public string[][] countries;
		public string[][] ISO;
		public int[][] intId;
		public string[][] cupName;
		public int[][] numberOfLeaguesLength;
		public string[][][] leagueNames;
		public int[][][] numberOfTeamsInLeagueLength;
		// The club ids of each league, in last season's finishing order.
		public int[][][][] leagueTeams;

		public int FindInternationalID(int conf, int country)
		{
			return intId[conf][country];
		}

		/// <summary>
		/// Builds the national teams (index 0 an empty entry, then confederation by confederation)
		/// and the clubs (index 0 an empty entry, then league by league).
		/// </summary>
		public void Load(TextAsset world, TextAsset clubFile, List<International> internationalTeams, List<Club> clubs)
		{
			List<string> confNames = new List<string>();
			List<List<International>> nations = new List<List<International>>();
			List<List<string>> cups = new List<List<string>>();
			Dictionary<string, International> byISO = new Dictionary<string, International>();

			internationalTeams.Clear();
			International none = new International();
			none.country = "None";
			none.ISO = string.Empty;
			none.strikerName = string.Empty;
			internationalTeams.Add(none);

			string tag = string.Empty;
			foreach (string line in Lines(world))
			{
				if (line.StartsWith("["))
				{
					tag = line;
				}
				else if (tag == "[UEFACREAM]")
				{
					uefaCream = Int32.Parse(line);
				}
				else if (tag == "[UEFAMILK]")
				{
					uefaMilk = Int32.Parse(line);
				}
				else if (tag == "[CONFEDERATION]")
				{
					confNames.Add(line);
					nations.Add(new List<International>());
					cups.Add(new List<string>());
					tag = "[NATIONS]";
				}
				else if (tag == "[NATIONS]")
				{
					// Country;ISO;strength;kit;striker;cup
					string[] f = line.Split(';');
					International nation = new International();
					nation.country = f[0];
					nation.ISO = f[1];
					nation.Strength = Int32.Parse(f[2]);
					nation.originalstrength = nation.Strength;
					nation.kitIndex = Int32.Parse(f[3]);
					nation.strikerName = f[4];
					nation.confID = nations.Count - 1;
					nation.countryID = nations[nation.confID].Count;
					nation.internationalID = internationalTeams.Count;
					internationalTeams.Add(nation);
					nations[nation.confID].Add(nation);
					cups[nation.confID].Add(f[5]);
					byISO.Add(nation.ISO, nation);
				}
			}

			confederationLength = confNames.Count;
			continent = confNames.ToArray();
			numberOfCountriesLength = new int[confederationLength];
			countries = new string[confederationLength][];
			ISO = new string[confederationLength][];
			intId = new int[confederationLength][];
			cupName = new string[confederationLength][];
			numberOfLeaguesLength = new int[confederationLength][];
			leagueNames = new string[confederationLength][][];
			numberOfTeamsInLeagueLength = new int[confederationLength][][];
			leagueTeams = new int[confederationLength][][][];
			List<string>[][] names = new List<string>[confederationLength][];
			List<int[]>[][] teams = new List<int[]>[confederationLength][];
			for (int c = 0; c < confederationLength; c++)
			{
				int n = nations[c].Count;
				numberOfCountriesLength[c] = n;
				countries[c] = new string[n];
				ISO[c] = new string[n];
				intId[c] = new int[n];
				cupName[c] = cups[c].ToArray();
				names[c] = new List<string>[n];
				teams[c] = new List<int[]>[n];
				for (int k = 0; k < n; k++)
				{
					countries[c][k] = nations[c][k].country;
					ISO[c][k] = nations[c][k].ISO;
					intId[c][k] = nations[c][k].internationalID;
					names[c][k] = new List<string>();
					teams[c][k] = new List<int[]>();
				}
			}

			clubs.Clear();
			Club empty = new Club();
			empty.Clubname = "None";
			empty.ISO = string.Empty;
			empty.lastLeague = string.Empty;
			empty.lastFinish = string.Empty;
			clubs.Add(empty);

			// [LEAGUE] ISO;level;name, then its clubs: name;strength;finance;kit
			International home = null;
			string leagueName = string.Empty;
			int level = 0;
			List<int> leagueClubs = null;
			foreach (string line in Lines(clubFile))
			{
				if (line == "[LEAGUE]")
				{
					home = null;
				}
				else if (home == null)
				{
					string[] f = line.Split(';');
					home = byISO[f[0]];
					level = Int32.Parse(f[1]);
					leagueName = f[2];
					leagueClubs = new List<int>();
					names[home.confID][home.countryID].Add(leagueName);
					teams[home.confID][home.countryID].Add(null);
				}
				else
				{
					string[] f = line.Split(';');
					Club club = new Club();
					club.clubID = clubs.Count;
					club.Clubname = f[0];
					club.originalclub = f[0];
					club.Strength = Int32.Parse(f[1]);
					club.originalstrength = club.Strength;
					club.ClubFinancial = Int32.Parse(f[2]);
					club.WageFinance = club.ClubFinancial;
					club.CountryFinancial = home.Strength;
					club.kitIndex = Int32.Parse(f[3]);
					club.confID = home.confID;
					club.countryID = home.countryID;
					club.ISO = home.ISO;
					club.internationalID = home.internationalID;
					club.lastLeagueIndex = level;
					club.lastLeague = leagueName;
					club.lastLeaguePos = leagueClubs.Count;
					club.lastFinish = Ordinal(club.lastLeaguePos + 1);
					clubs.Add(club);
					leagueClubs.Add(club.clubID);
					teams[home.confID][home.countryID][level] = leagueClubs.ToArray();
				}
			}

			for (int c = 0; c < confederationLength; c++)
			{
				int n = numberOfCountriesLength[c];
				numberOfLeaguesLength[c] = new int[n];
				leagueNames[c] = new string[n][];
				numberOfTeamsInLeagueLength[c] = new int[n][];
				leagueTeams[c] = new int[n][][];
				for (int k = 0; k < n; k++)
				{
					numberOfLeaguesLength[c][k] = names[c][k].Count;
					leagueNames[c][k] = names[c][k].ToArray();
					leagueTeams[c][k] = teams[c][k].ToArray();
					numberOfTeamsInLeagueLength[c][k] = new int[names[c][k].Count];
					for (int l = 0; l < names[c][k].Count; l++)
					{
						numberOfTeamsInLeagueLength[c][k][l] = leagueTeams[c][k][l].Length;
					}
				}
			}
		}

		static List<string> Lines(TextAsset asset)
		{
			List<string> lines = new List<string>();
			StringReader reader = new StringReader(asset.text);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length > 0 && !line.StartsWith("#"))
				{
					lines.Add(line);
				}
			}
			return lines;
		}

		public static string Ordinal(int n)
		{
			if (n % 100 >= 11 && n % 100 <= 13)
			{
				return n.ToString() + "th";
			}
			switch (n % 10)
			{
			case 1: return n.ToString() + "st";
			case 2: return n.ToString() + "nd";
			case 3: return n.ToString() + "rd";
			}
			return n.ToString() + "th";
		}

		/// <summary>
		/// Only a top league qualifies. In UEFA the elite leagues send their first two to the
		/// group stage, the third to qualifying and the next two to the EL; the strong leagues
		/// their champion, runner-up and third; the rest their champion to qualifying and the
		/// runner-up to the EL. Elsewhere the champion plays the group stage and the runner-up
		/// qualifying. pos is 0-based.
		/// </summary>
		public int Qualification(int conf, int country, int league, int pos, int numberOfTeams)
		{
			if (league != 0 || pos < 0 || pos >= numberOfTeams)
			{
				return NONE;
			}
			if (conf == 1)
			{
				if (country <= uefaCream)
				{
					if (pos <= 1) return CLS;
					if (pos == 2) return CLQ;
					if (pos <= 4) return EL;
				}
				else if (country < uefaMilk)
				{
					if (pos == 0) return CLS;
					if (pos == 1) return CLQ;
					if (pos == 2) return EL;
				}
				else
				{
					if (pos == 0) return CLQ;
					if (pos == 1) return EL;
				}
				return NONE;
			}
			if (pos == 0) return CLS;
			if (pos == 1) return CLQ;
			return NONE;
		}

		// This season's league and cup of the career club's country.
		public DomesticLeague domesticLeague;
		public DomesticCup domesticCup;

		/// <summary>
		/// Whether the cup has been drawn yet this season (its first round is drawn a round ahead).
		/// </summary>
		public bool CupDrawMade()
		{
			return domesticCup != null && domesticCup.draw.Count > 0;
		}

		/// <summary>
		/// The club competition a final position leads to, as a line of text; clSpot is its index
		/// in cl (the confederation's CL, or 6 for the EL), -1 for none.
		/// </summary>
		public string IdentifyQualification(int conf, int country, int league, int pos, int numberOfTeams, ref int clSpot, ClubCompetition[] cl)
		{
			switch (Qualification(conf, country, league, pos, numberOfTeams))
			{
			case CLS:
				clSpot = conf;
				return cl[conf].TournamentName + " (group stage)";
			case CLQ:
				clSpot = conf;
				return cl[conf].TournamentName + " (qualifying)";
			case EL:
				clSpot = 6;
				return cl[6].TournamentName;
			}
			clSpot = -1;
			return string.Empty;
		}
	}
}
