/*
 * Club extends Team with identity, last-season results and finance ratings. Both financial setters
 * keep the rating between 1 and 20.
 */
using UnityEngine;

namespace SoccerStrikerEngine
{
	public class Club : Team
	{
		public int					clubID;
		public string 				club_name;
		public string				originalclub;
		private int 				countryFinance;
		private int 				wageFinance;
		private int 				clubFinancial;
		public bool					modified;
		public int 					lastLeaguePos;
		public int					lastLeagueIndex;
		public string				lastLeague;
		public string				lastFinish;

		public Club() {
		}
		
		
		// ------- PROPERTIES
		// Getters / Setters
		public string 		Clubname { get{ return club_name; } set{ club_name = value; }}
		public string		ClubnameShort { get{ return HelperFunctions.TrimText(Clubname, 15); }}
		
		public int ClubFinancial	{ get{ return clubFinancial; } set{ 
				clubFinancial = value;
				// Clamps the value to the range 1 to 20, so setting 25 stores 20 and setting 0
				// stores 1.
				clubFinancial = Mathf.Min(20, clubFinancial );
				clubFinancial = Mathf.Max(1, clubFinancial );
			}}
		
		/// <summary>
		/// Adds the value to the rating, then keeps it between originalstrength minus 3 and
		/// originalstrength plus 1, and finally between 1 and 20. For example, originalstrength 10,
		/// rating 10 and value 3 give 13, which is capped to 11.
		/// </summary>
		public int EvolveClubFinancial { set{ clubFinancial += value; 
				clubFinancial = Mathf.Min(originalstrength + 1, clubFinancial);
				clubFinancial = Mathf.Max(originalstrength - 3, clubFinancial);
				clubFinancial = Mathf.Min(20, clubFinancial );
				clubFinancial = Mathf.Max(1, clubFinancial );
			}}
		public int CountryFinancial	{ get{ return countryFinance; } set{ countryFinance = value; }}
		public int WageFinance	{ get{ return wageFinance; } set{ wageFinance = value; }}
		
	}
	
}
