/*
 * A comparison for sorting clubs by Strength, strongest first, with ties returning 0.
 */
using UnityEngine;

namespace SoccerStrikerEngine
{
    public static class ClubDelegate
    {
		public static int Compare(Club c1, Club c2)
		{
			if (c1.Strength < c2.Strength) return 1;
			if (c1.Strength > c2.Strength) return -1; 
			return 0;
		}
		
    }

}
