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
	// Penalties he scored: league, cup, club competition, his nation.
	public int[] pens = new int[4];

	public void SaveData(StreamWriter writer)
	{
		leagueRecord.SaveData(writer);
		cupRecord.SaveData(writer);
		clRecord.SaveData(writer);
		wcRecord.SaveData(writer);
		for (int i = 0; i < pens.Length; i++)
			writer.WriteLine(pens[i]);
	}

	public void LoadData(StreamReader reader)
	{
		leagueRecord.LoadData(reader);
		cupRecord.LoadData(reader);
		clRecord.LoadData(reader);
		wcRecord.LoadData(reader);
		for (int i = 0; i < pens.Length; i++)
			pens[i] = int.Parse(reader.ReadLine());
	}
}
