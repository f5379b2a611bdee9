namespace SoccerStrikerEngine
{
	/// <summary>
	/// One row of a competition's top scorers: the team, its striker and his goals. style 2 is the
	/// player, 1 the striker of the player's team, 0 anyone else.
	/// </summary>
	public class TopScorer
	{
		public int teamId;
		public string clubname = string.Empty;
		public int goals;
		public string strikername = string.Empty;
		public int kitId;
		public string ISO = string.Empty;
		public int style;

		public void International(int tid, string name, int gls, string striker, int kit, string iso, int stl)
		{
			teamId = tid;
			clubname = name;
			goals = gls;
			strikername = striker;
			kitId = kit;
			ISO = iso;
			style = stl;
		}
	}
}
