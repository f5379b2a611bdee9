/*
 * Holds one team's entry for one competition (result, round reached, games, goals, chart position)
 * and writes or reads it as sixteen text lines on a stream that the caller owns.
 */
using UnityEngine;
using System.IO;

public class CLRecord
{
    public bool bQual;
    public bool bTable;
    public bool bKO;
    public bool bAlive;
    public int conf;
    public int country;
    public int league;
    public int teamid;
	public string code = string.Empty;
	public string detail = string.Empty;
	public bool woncup;
	public int round = -1;
	public int rounds;
    public int played;
    public int goals;
    public int chartpos = 999;

	/// <summary>
	/// Starts with round 0 and rounds -1 in place of the field defaults, and with a chart position
	/// of 999, which GetChart shows as "N/A".
	/// </summary>
	public CLRecord()
	{
	    code = string.Empty;
	    detail = string.Empty;
	    woncup = false;
	    round = 0;
	    rounds = -1;
        played = 0;
        goals = 0;
        chartpos = 999;
	}

	/// <summary>
	/// The arguments follow the same order as the fields in SaveData.
	/// </summary>
	public void Update(int fed, int count, int lge, int tid, string cd, string det, bool won, int rd, int rds, bool ql, 
                       bool tab, bool ko, bool al, int pld, int gls, int chart)
    {
        conf = fed;
        country = count;
        league = lge;
        teamid = tid;
		code = cd;
		detail = det;
		woncup = won;
		round = rd;
		rounds = rds;
        bQual = ql;
        bTable = tab;
        bKO = ko;
        bAlive = al;
        played = pld;
        goals = gls;
        chartpos = chart;
	}

	public string GetAbbv()
	{
		return code + " " + detail;
	}

    /// <summary>
    /// Adds an ordinal suffix from the last digit, with 11 to 13 of each hundred always "th": 1
    /// gives "1st", 22 gives "22nd", 112 gives "112th".
    /// </summary>
    public string GetChart()
    {
        string s = string.Empty;
        if (chartpos < 999)
        {
            int lastDigit = chartpos % 10;
            bool teens = (chartpos % 100) >= 11 && (chartpos % 100) <= 13;
            if (!teens && lastDigit == 1)
            {
                s = "st";
            }
            else if (!teens && lastDigit == 2)
            {
                s = "nd";
            }
            else if (!teens && lastDigit == 3)
            {
                s = "rd";
            }
            else s = "th";
            return chartpos.ToString() + s;
        }
        else return "N/A";
    }

    /// <summary>
    /// True only for a cup win with at least 3 goals in competition 1 or 2.
    /// </summary>
    public bool ChampionshipWin()
    {
        if (goals >= 3 && woncup)
        {
            if ((conf == 1 && woncup) || (conf == 2 && woncup))
                return true;
        }
        return false;
    }

    /// <summary>
    /// A runner-up stopped one round short of the last round (e.g. round 6 of 7) without winning
    /// the cup, scored at least 3 goals and played in competition 1 or 2.
    /// </summary>
    public bool Runnerup()
    {
        if (goals >= 3 && (rounds - round) == 1 && !woncup)
        {
            if (conf == 1 || conf == 2)
                return true;
        }
        return false;
    }

	/// <summary>
	/// Bools are written as "True" or "False", which bool.Parse reads back; the writer is not
	/// closed, so several records can follow one another on one stream.
	/// </summary>
	public void SaveData(StreamWriter writer)
	{
		writer.WriteLine(conf);
		writer.WriteLine(country);
	    writer.WriteLine(league);
	    writer.WriteLine(teamid);
	    writer.WriteLine(code);
	    writer.WriteLine(detail);
	    writer.WriteLine(woncup);
	    writer.WriteLine(round);
	    writer.WriteLine(rounds);
        writer.WriteLine(bQual);
        writer.WriteLine(bTable);
        writer.WriteLine(bKO);
        writer.WriteLine(bAlive);
        writer.WriteLine(played);
        writer.WriteLine(goals);
        writer.WriteLine(chartpos);
    }

	/// <summary>
	/// Reads the lines in exactly the order SaveData writes them, with no error handling here, so a
	/// malformed or missing line throws to the caller and leaves the fields read before it already
	/// changed.
	/// </summary>
	public void LoadData(StreamReader reader)
	{
		conf = int.Parse(reader.ReadLine());
    	country = int.Parse(reader.ReadLine());
	    league = int.Parse(reader.ReadLine());
	    teamid = int.Parse(reader.ReadLine());
	    code = reader.ReadLine();
	    detail = reader.ReadLine();
	    woncup = bool.Parse(reader.ReadLine());
	    round = int.Parse(reader.ReadLine());
	    rounds = int.Parse(reader.ReadLine());
        bQual = bool.Parse(reader.ReadLine());
        bTable = bool.Parse(reader.ReadLine());
        bKO = bool.Parse(reader.ReadLine());
        bAlive = bool.Parse(reader.ReadLine());
        played = int.Parse(reader.ReadLine());
        goals = int.Parse(reader.ReadLine());
        chartpos = int.Parse(reader.ReadLine());
    }

}
