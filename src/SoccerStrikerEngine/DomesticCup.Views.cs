using System.Collections.Generic;

namespace SoccerStrikerEngine
{
	public partial class DomesticCup
	{
		/// <summary>
		/// The rounds drawn so far, the latest first, into Competition's knockout lists (Cup view);
		/// byes are left out.
		/// </summary>
		public void PrintCupResults(List<Club> clubs)
		{
			GuiTable.ClearKO(Localization.Get(name));
			for (int r = draw.Count - 1; r >= 0; r--)
			{
				int ties = 0;
				for (int i = 0; i < draw[r].Length; i += 2)
				{
					if (draw[r][i + 1] != 0)
					{
						GuiTable.AddTie(clubs[draw[r][i]].Clubname, clubs[draw[r][i + 1]].Clubname, goals[r][i], goals[r][i + 1], pens[r][i], pens[r][i + 1]);
						ties++;
					}
				}
				Competition.guiKORoundName.Add(Localization.Get(RoundName(r)));
				Competition.guiKOGames.Add(ties);
			}
		}
	}
}
