namespace SoccerStrikerEngine
{
	public partial class WorldLeagues
	{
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
