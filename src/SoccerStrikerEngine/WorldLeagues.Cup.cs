namespace SoccerStrikerEngine
{
	/// <summary>
	/// This season's league and cup of the career club's country.
	/// </summary>
	public partial class WorldLeagues
	{
		public DomesticLeague domesticLeague;
		public DomesticCup domesticCup;

		/// <summary>
		/// Whether the cup has been drawn yet this season (its first round is drawn a round ahead).
		/// </summary>
		public bool CupDrawMade()
		{
			return domesticCup != null && domesticCup.draw.Count > 0;
		}
	}
}
