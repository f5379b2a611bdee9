using System.IO;

/// <summary>
/// What the career did in one season: the league, the cup, the club competition and the
/// nation's competition.
/// </summary>
public class SeasonRecord
{
	public LeagueRecord leagueRecord = new LeagueRecord();
	public CupRecord cupRecord = new CupRecord();
	public CLRecord clRecord = new CLRecord();
	public WCRecord wcRecord = new WCRecord();

	public void SaveData(StreamWriter writer)
	{
		leagueRecord.SaveData(writer);
		cupRecord.SaveData(writer);
		clRecord.SaveData(writer);
		wcRecord.SaveData(writer);
	}

	public void LoadData(StreamReader reader)
	{
		leagueRecord.LoadData(reader);
		cupRecord.LoadData(reader);
		clRecord.LoadData(reader);
		wcRecord.LoadData(reader);
	}
}
