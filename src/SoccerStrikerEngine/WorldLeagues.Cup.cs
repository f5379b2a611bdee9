namespace SoccerStrikerEngine
{
	/// <summary>
	/// This season's league and cup of the career club's country.
	/// </summary>
	public partial class WorldLeagues
	{
		public DomesticLeague domesticLeague;
		public DomesticCup domesticCup;

		public bool CupDrawMade()
		{
			return domesticCup != null && domesticCup.DrawMade();
		}
	}
}
