/*
 * Stores one competition record in public fields and saves or loads it as text. SaveData writes
 * three lines: fourteen semicolon-separated values, then code, then detail. LoadData reads them
 * back in that order and passes everything through Update, which sets every field.
 */
using System;
using System.IO;

/// <summary>
/// One season's record of the player's nation in an international competition (Competition.ICAbbreviation).
/// A chart value of 999 means not among the top scorers.
/// </summary>
public class WCRecord
{
	public int conf;
	public int intid;
	public string code = string.Empty;
	public string detail = string.Empty;
	public bool woncup;
	public bool bQual;
	public bool bTable;
	public bool bKO;
	public int round;
	public int rounds;
	public int playedQ;
	public int goalsQ;
	public int playedT;
	public int goalsT;
	public int chartQ = 999;
	public int chartT = 999;

	public void Update(int fed, int id, string cd, string det, bool won, bool ql, bool tab, bool ko, int rd, int rds,
	                   int pldQ, int glsQ, int pldT, int glsT, int chrtQ, int chrtT)
	{
		conf = fed;
		intid = id;
		code = cd;
		detail = det;
		woncup = won;
		bQual = ql;
		bTable = tab;
		bKO = ko;
		round = rd;
		rounds = rds;
		playedQ = pldQ;
		goalsQ = glsQ;
		playedT = pldT;
		goalsT = glsT;
		chartQ = chrtQ;
		chartT = chrtT;
	}

	public void SaveData(StreamWriter writer)
	{
		// Booleans print as True or False, which bool.Parse accepts; code and detail get their own
		// lines, so they are not part of the split.
		writer.WriteLine(conf + ";" + intid + ";" + woncup + ";" + bQual + ";" + bTable + ";" + bKO + ";" + round + ";" + rounds + ";"
		                 + playedQ + ";" + goalsQ + ";" + playedT + ";" + goalsT + ";" + chartQ + ";" + chartT);
		writer.WriteLine(code);
		writer.WriteLine(detail);
	}

	public void LoadData(StreamReader reader)
	{
		string[] f = reader.ReadLine().Split(';');
		// Arguments are evaluated left to right, so the two ReadLine calls take code then detail;
		// f[2] to f[5] are the four flags.
		Update(Int32.Parse(f[0]), Int32.Parse(f[1]), reader.ReadLine(), reader.ReadLine(), bool.Parse(f[2]), bool.Parse(f[3]),
		       bool.Parse(f[4]), bool.Parse(f[5]), Int32.Parse(f[6]), Int32.Parse(f[7]), Int32.Parse(f[8]), Int32.Parse(f[9]),
		       Int32.Parse(f[10]), Int32.Parse(f[11]), Int32.Parse(f[12]), Int32.Parse(f[13]));
	}
}
