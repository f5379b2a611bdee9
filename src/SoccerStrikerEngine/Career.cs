using System;
using System.IO;
using System.Collections.Generic;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// The player: his nationality, his clubs and his contract. The club lists hold one entry per
	/// club he has played for, index 0 being the current club; league is the level (0 = top) and
	/// teamID indexes SSEngine.clubs.
	/// </summary>
	public partial class Career
	{
		public int myConfederation;
		public int myCountry;
		public int internationalID;
		public string myISO = string.Empty;
		public int myKit;
		public string myCountryName = string.Empty;

		public List<int> conf = new List<int>();
		public List<int> country = new List<int>();
		public List<int> league = new List<int>();
		public List<int> teamID = new List<int>();
		public List<int> fee = new List<int>();

		// The contract with the current club: coins a week, a goal and a win, and seasons left.
		public int wage;
		public int goalBonus;
		public int winBonus;
		public int contract;

		// 1-20; the clubs that offer contracts are the ones near it in strength.
		public int reputation = 8;

		public void SetPersonalDetails(int confid, int countryid, int intid, string iso, int kitIndex, string countryName)
		{
			myConfederation = confid;
			myCountry = countryid;
			internationalID = intid;
			myISO = iso;
			myKit = kitIndex;
			myCountryName = countryName;
		}

		public int MyInternationalID()
		{
			return internationalID;
		}

		public bool HasAClub()
		{
			return teamID.Count > 0;
		}

		/// <summary>
		/// Clears the clubs and contract of a previous career; the nationality stays.
		/// </summary>
		public void NewCareer()
		{
			conf.Clear();
			country.Clear();
			league.Clear();
			teamID.Clear();
			fee.Clear();
			reputation = 8;
		}

		public void JoinClub(int iConf, int iCountry, int iLeague, int clubID, int transferFee)
		{
			conf.Insert(0, iConf);
			country.Insert(0, iCountry);
			league.Insert(0, iLeague);
			teamID.Insert(0, clubID);
			fee.Insert(0, transferFee);
		}

		public void ReSign(int wageOffer, int goalbonus, int winbonus, int contractLength)
		{
			wage = wageOffer;
			goalBonus = goalbonus;
			winBonus = winbonus;
			contract = contractLength;
		}

		public void SaveData(StreamWriter writer)
		{
			writer.WriteLine(myConfederation);
			writer.WriteLine(myCountry);
			writer.WriteLine(internationalID);
			writer.WriteLine(myISO);
			writer.WriteLine(myKit);
			writer.WriteLine(myCountryName);
			writer.WriteLine(wage);
			writer.WriteLine(goalBonus);
			writer.WriteLine(winBonus);
			writer.WriteLine(contract);
			writer.WriteLine(reputation);
			writer.WriteLine(teamID.Count);
			for (int i = 0; i < teamID.Count; i++)
			{
				writer.WriteLine(conf[i] + ";" + country[i] + ";" + league[i] + ";" + teamID[i] + ";" + fee[i]);
			}
		}

		public void LoadData(StreamReader reader)
		{
			NewCareer();
			myConfederation = Int32.Parse(reader.ReadLine());
			myCountry = Int32.Parse(reader.ReadLine());
			internationalID = Int32.Parse(reader.ReadLine());
			myISO = reader.ReadLine();
			myKit = Int32.Parse(reader.ReadLine());
			myCountryName = reader.ReadLine();
			wage = Int32.Parse(reader.ReadLine());
			goalBonus = Int32.Parse(reader.ReadLine());
			winBonus = Int32.Parse(reader.ReadLine());
			contract = Int32.Parse(reader.ReadLine());
			reputation = Int32.Parse(reader.ReadLine());
			int clubsPlayedFor = Int32.Parse(reader.ReadLine());
			for (int i = 0; i < clubsPlayedFor; i++)
			{
				string[] club = reader.ReadLine().Split(';');
				conf.Add(Int32.Parse(club[0]));
				country.Add(Int32.Parse(club[1]));
				league.Add(Int32.Parse(club[2]));
				teamID.Add(Int32.Parse(club[3]));
				fee.Add(Int32.Parse(club[4]));
			}
		}
	}
}
