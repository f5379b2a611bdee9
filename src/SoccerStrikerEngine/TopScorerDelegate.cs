namespace SoccerStrikerEngine
{
	public static class TopScorerDelegate
	{
		/// <summary>
		/// Most goals first; on equal goals the player's row comes first.
		/// </summary>
		public static int Compare(TopScorer t1, TopScorer t2)
		{
			if (t1.goals < t2.goals) return 1;
			if (t1.goals > t2.goals) return -1;
			if (t1.style < t2.style) return 1;
			if (t1.style > t2.style) return -1;
			return 0;
		}
	}
}
