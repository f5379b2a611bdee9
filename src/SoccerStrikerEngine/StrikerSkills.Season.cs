using UnityEngine;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// The chances of a card and of an injury in a match. seasons is the number of seasons played
	/// (Career.seasonLeaguePlayed.Count): experience makes a card rarer and an injury likelier.
	/// </summary>
	public partial class StrikerSkills
	{
		public bool TestDiscipline(int seasons)
		{
			return Random.Range(0, 100) < Mathf.Max(4, 12 - seasons);
		}

		public bool TestInjury(int seasons)
		{
			return Random.Range(0, 100) < Mathf.Min(10, 3 + seasons / 2);
		}
	}
}
