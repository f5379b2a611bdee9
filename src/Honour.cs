using SoccerStrikerEngine;

/// <summary>
/// A trophy won. teamid indexes SSEngine.internationalTeams when international, else SSEngine.clubs.
/// </summary>
public class Honour
{
	public string title = string.Empty;
	public string prefab = string.Empty;
	public int png;
	public int rank;
	public int teamid;
	public bool international;
	public string abbv = string.Empty;

	public void AddHonour(string name, string pfab, int p, int r, int tid, bool isint, string abbreviation)
	{
		title = name;
		prefab = pfab;
		png = p;
		rank = r;
		teamid = tid;
		international = isint;
		abbv = abbreviation;
	}
}
