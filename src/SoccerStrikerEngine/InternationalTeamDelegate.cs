/*
 * Orders Internationals by Strength, strongest first, because a stronger first argument returns -1
 * and sorts ahead.
 */
using UnityEngine;

namespace SoccerStrikerEngine
{
	public static class InternationalTeamDelegate {
	
		public static int Compare(International i1, International i2)
		{
			if(i1.Strength < i2.Strength) {
				return 1;
			}
			if(i1.Strength > i2.Strength) {
				return -1;
			}
			return 0;
		}
	}
}
