using System;
using System.IO;

/// <summary>
/// Experience points and the stars (levels) they earn. A goal in a match is worth GOAL_XP, given
/// by AwardStar, which then says whether a new star has been reached.
/// </summary>
public class XPBrain
{
	public const int GOAL_XP = 20;
	// The XP each star needs.
	static int[] starXP = { 100, 300, 600, 1000, 1500 };

	public int xp;
	int stars;

	public int CountStars
	{
		get { return stars; }
	}

	public void AddXP(int points)
	{
		xp += points;
	}

	public bool AwardStar()
	{
		AddXP(GOAL_XP);
		if (stars < starXP.Length && xp >= starXP[stars])
		{
			stars++;
			return true;
		}
		return false;
	}

	public string GetAwardedSpritename()
	{
		return "star" + stars;
	}

	public void SaveData(StreamWriter writer)
	{
		writer.WriteLine(xp + ";" + stars);
	}

	public void LoadData(StreamReader reader)
	{
		string[] f = reader.ReadLine().Split(';');
		xp = Int32.Parse(f[0]);
		stars = Int32.Parse(f[1]);
	}
}
