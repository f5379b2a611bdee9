namespace SoccerStrikerEngine
{
	/// <summary>
	/// What clubs and national teams share: strength 1-20, the kit, and the country they belong to.
	/// internationalID is the index of the team's nation in SSEngine.internationalTeams.
	/// </summary>
	public class Team
	{
		public int 					Strength;
		public int					originalstrength;
		public int					internationalID;
		public string				ISO;
		public int					kitIndex;
		public int					confID;
		public int					countryID;
	}
}
