using UnityEngine;
namespace SoccerStrikerEngine
{
	/// <summary>
	/// The striker's shooting values as Shooting.Shoot reads them. Power is the kick speed before
	/// SoccerBallGhost doubles it (16 gives 32 m/s); the heights are the rise of the shot for each
	/// unit forward (Shoot builds the kick from the normalized swipe), so 0.05 keeps a shot low and
	/// 0.23 lifts it just under the bar from the edge of the box.
	/// </summary>
	public class StrikerSkills
	{
		// Swipes are ignored while the ball is higher than this (metres).
		public float VolleyRange = 1.5f;

		public float fShotPowerMin = 10.0f;
		public float fShotPower = 16.0f;
		// Curled shots are struck with this power whatever the swipe speed.
		public float fShotPowerBottom = 13.0f;

		// A harder shot rises less: fShotPower maps shotPowerBottom..shotPowerTop to maxHeight..minMaxHeight.
		public float shotPowerBottom = 10.0f;
		public float shotPowerTop = 20.0f;
		public float maxHeight = 0.3f;
		public float minMaxHeight = 0.18f;
		public float minHeight = 0.05f;

		// The most curl (revolutions a second) a curled shot gets.
		public float FinesseMatch = 4.0f;

		// The chances of a card and of an injury in a match. seasons is the number of seasons played
		// (Career.seasonLeaguePlayed.Count): experience makes a card rarer and an injury likelier.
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
