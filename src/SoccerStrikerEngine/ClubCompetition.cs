namespace SoccerStrikerEngine
{
	/// <summary>
	/// A club competition of SSEngine.cl: cl[0..5] each confederation's "CL", cl[6] the "EL".
	/// Only what the transfer offers read; the competitions issue fills the rest.
	/// </summary>
	public partial class ClubCompetition
	{
		public string TournamentType = "CL";
		public string TournamentName = "Champions League";
		public string prefab = "Trophies/CUP";
	}
}
