using UnityEngine;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// One club's contract offer. The goal bonus has five tiers; the middle one (2) stands until the
	/// player gambles it once in ContractOffer.
	/// </summary>
	public class Offer
	{
		public string clubname;
		public string country;
		public string continent;
		public string kitpath;
		public int iConf;
		public int iCountry;
		public int iLeague;
		public int teamID;
		public int internationalID;
		public string lastLeagueFinish;
		public int lastLeaguePos;
		public int wageOffer;
		public int winbonus;
		public int contract;
		public int transferFee;
		public int signingFee;
		public int[] goalbonusGamble = new int[5];
		public string[] goalbonusFormatted = new string[5];
		public int goalbonusOfferIndex = 2;
		public bool gambledGoalBonus;
		public bool inCLS;
		public bool inCLQ;
		public bool inEL;

		static readonly int[] gamblePercent = { 50, 75, 100, 150, 200 };

		/// <summary>
		/// Terms grow with the club's finances and the player's reputation; a fee is paid only
		/// for a player who already has a club.
		/// </summary>
		public void Make(Club club, WorldLeagues worldLeagues, int reputation, bool hasAClub)
		{
			clubname = club.Clubname;
			iConf = club.confID;
			iCountry = club.countryID;
			iLeague = club.lastLeagueIndex;
			teamID = club.clubID;
			internationalID = club.internationalID;
			country = worldLeagues.countries[iConf][iCountry];
			continent = worldLeagues.continent[iConf];
			kitpath = Helper.kits[club.kitIndex];
			lastLeaguePos = club.lastLeaguePos;
			lastLeagueFinish = club.lastFinish;

			wageOffer = (club.ClubFinancial * 100 + reputation * 50) * Random.Range(90, 111) / 100;
			winbonus = club.ClubFinancial * 20;
			contract = Random.Range(1, 5);
			transferFee = hasAClub ? reputation * reputation * 25000 : 0;
			signingFee = wageOffer * 5;
			int goalbonus = club.ClubFinancial * 25 + reputation * 10;
			for (int i = 0; i < goalbonusGamble.Length; i++)
			{
				goalbonusGamble[i] = goalbonus * gamblePercent[i] / 100;
				goalbonusFormatted[i] = goalbonusGamble[i].ToString("N0");
			}
		}

		public string WageOffer { get { return wageOffer.ToString("N0"); } }
		public string WinBonus { get { return winbonus.ToString("N0"); } }
		public string TransferFee { get { return transferFee == 0 ? "Free" : transferFee.ToString("N0"); } }
		public string SigningFee { get { return signingFee.ToString("N0"); } }
		public string ContractLength { get { return contract.ToString() + (contract == 1 ? " season" : " seasons"); } }
	}
}
