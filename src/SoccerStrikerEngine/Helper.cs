using UnityEngine;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// Kit tables, indexed by a team's kitIndex, and the results of games nobody watches.
	/// </summary>
	public static class Helper
	{
		// Sprite and texture names of the kits (KitTexture loads "Kits/" + name).
		public static string[] kits = {
			"kit_red", "kit_blue", "kit_white", "kit_yellow", "kit_green", "kit_black", "kit_orange", "kit_skyblue",
			"kit_redwhite", "kit_bluewhite", "kit_blackwhite", "kit_greenwhite", "kit_claretblue", "kit_purple", "kit_navy", "kit_maroon" };

		// The match player's base texture (0 plain, 1 stripes, 2 hoops, 3 halves) and trim texture of each kit.
		public static int[] pM1Base = { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 2, 3, 0, 0, 0 };
		public static int[] pM1Swatch = { 0, 1, 1, 0, 1, 0, 0, 1, 1, 0, 1, 1, 0, 1, 0, 1 };

		public static Color[] swatchColour = {
			new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 1f), new Color(0f, 0f, 0f, 1f), new Color(0f, 0.3f, 0f, 1f),
			new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 1f), new Color(0f, 0f, 0f, 1f), new Color(1f, 1f, 1f, 1f),
			new Color(1f, 0f, 0f, 1f), new Color(0f, 0f, 1f, 1f), new Color(0f, 0f, 0f, 1f), new Color(0f, 0.5f, 0f, 1f),
			new Color(0.5f, 0f, 0.1f, 1f), new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 1f) };

		// Crowd prefabs, one per shirt colour, and the two crowd colours of each kit (indexes into supporterPrefabs).
		public static string[] supporterPrefabs = {
			"Prefabs/Crowd/Supporter0", "Prefabs/Crowd/Supporter1", "Prefabs/Crowd/Supporter2", "Prefabs/Crowd/Supporter3",
			"Prefabs/Crowd/Supporter4", "Prefabs/Crowd/Supporter5", "Prefabs/Crowd/Supporter6", "Prefabs/Crowd/Supporter7" };

		public static int[,] supporters = {
			{ 0, 2 }, { 1, 2 }, { 2, 5 }, { 3, 4 }, { 4, 2 }, { 5, 2 }, { 6, 5 }, { 7, 2 },
			{ 0, 2 }, { 1, 2 }, { 5, 2 }, { 4, 2 }, { 0, 1 }, { 1, 5 }, { 1, 2 }, { 0, 5 } };

		/// <summary>
		/// Goals for each side drawn from a Poisson spread whose mean of 1.3 moves by 0.1 for each
		/// point of strength (1-20) one side has over the other.
		/// </summary>
		public static void GenerateResult(int strength1, int strength2, ref int scored, ref int conceded)
		{
			scored = Goals(1.3f + (strength1 - strength2) * 0.1f);
			conceded = Goals(1.3f + (strength2 - strength1) * 0.1f);
		}

		static int Goals(float mean)
		{
			float limit = (float)System.Math.Exp(-Mathf.Max(0.2f, mean));
			float p = Random.Range(0.0f, 1.0f);
			int goals = 0;
			while (p > limit && goals < 9)
			{
				p *= Random.Range(0.0f, 1.0f);
				goals++;
			}
			return goals;
		}

		public static void SwapInt(ref int a, ref int b)
		{
			int t = a;
			a = b;
			b = t;
		}

		public static void SwapString(ref string a, ref string b)
		{
			string t = a;
			a = b;
			b = t;
		}
	}
}
