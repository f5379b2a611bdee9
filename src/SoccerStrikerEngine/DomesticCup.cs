using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// One season of a country's cup: single-game knockout rounds, each drawn at random once the
	/// round before it is over. Draws hold club ids in pairs (2i at home to 2i+1); club id 0, the
	/// empty club, is a bye, which only the first round has.
	/// </summary>
	public class DomesticCup
	{
		public int conf;
		public int country;
		public string name = string.Empty;
		public List<int> entrants = new List<int>();
		public int numberOfRounds;
		public List<int[]> draw = new List<int[]>();
		public List<int[]> goals = new List<int[]>();
		public List<int[]> pens = new List<int[]>();
		// The next round to play.
		public int round;
		// The winner's club id, 0 until the final is played.
		public int winner;

		public void Initialise(int fed, int count, string cup, List<int> clubIds)
		{
			conf = fed;
			country = count;
			name = cup;
			entrants = new List<int>(clubIds);
			numberOfRounds = 1;
			while ((1 << numberOfRounds) < entrants.Count)
			{
				numberOfRounds++;
			}
			draw.Clear();
			goals.Clear();
			pens.Clear();
			round = 0;
			winner = 0;
		}

		public bool DrawMade()
		{
			return draw.Count > round;
		}

		public bool Completed()
		{
			return round >= numberOfRounds;
		}

		/// <summary>
		/// Draws the next round from the entrants (the first round, padded with byes) or from the
		/// winners of the round before.
		/// </summary>
		public void Draw()
		{
			List<int> pot = new List<int>();
			if (draw.Count == 0)
			{
				pot.AddRange(entrants);
			}
			else
			{
				for (int i = 0; i < draw[draw.Count - 1].Length; i += 2)
				{
					pot.Add(TieWinner(draw.Count - 1, i));
				}
			}
			int slots = 1 << (numberOfRounds - draw.Count);
			int byes = slots - pot.Count;
			int[] ties = new int[slots];
			for (int i = 0; i < slots; i += 2)
			{
				ties[i] = TakeAny(pot);
				ties[i + 1] = byes-- > 0 ? 0 : TakeAny(pot);
			}
			draw.Add(ties);
			goals.Add(Filled(slots, -1));
			pens.Add(Filled(slots, -1));
		}

		static int TakeAny(List<int> pot)
		{
			int pick = UnityEngine.Random.Range(0, pot.Count);
			int id = pot[pick];
			pot.RemoveAt(pick);
			return id;
		}

		static int[] Filled(int n, int value)
		{
			int[] a = new int[n];
			for (int i = 0; i < n; i++)
			{
				a[i] = value;
			}
			return a;
		}

		/// <summary>
		/// The slot of club teamId in this round's draw, or -1 when it has no game (out, a bye, or
		/// the draw not made).
		/// </summary>
		public int Slot(int teamId)
		{
			if (!DrawMade())
			{
				return -1;
			}
			int i = Array.IndexOf(draw[round], teamId);
			if (i < 0 || draw[round][i ^ 1] == 0)
			{
				return -1;
			}
			return i;
		}

		/// <summary>
		/// The opponent's club id this round and the venue: 0 at home, 1 away, 2 neutral (the final).
		/// </summary>
		public int Opponent(int teamId, ref int venue)
		{
			int slot = Slot(teamId);
			venue = round == numberOfRounds - 1 ? 2 : slot % 2;
			return draw[round][slot ^ 1];
		}

		/// <summary>
		/// Plays this round: club myTeamId's tie gets the result given (pens decide a draw), every
		/// other tie is generated from the clubs' strengths, with penalties after a draw.
		/// </summary>
		public void PlayRound(int myTeamId, int scored, int conceded, int myPens, int oppPens, List<Club> clubs)
		{
			if (!DrawMade())
			{
				Draw();
			}
			int mySlot = Slot(myTeamId);
			int[] ties = draw[round];
			for (int i = 0; i < ties.Length; i += 2)
			{
				if (ties[i] == 0 || ties[i + 1] == 0)
				{
					continue;
				}
				int hg = 0;
				int ag = 0;
				int hp = -1;
				int ap = -1;
				if (i == mySlot || i + 1 == mySlot)
				{
					hg = i == mySlot ? scored : conceded;
					ag = i == mySlot ? conceded : scored;
					if (hg == ag && myPens != oppPens)
					{
						hp = i == mySlot ? myPens : oppPens;
						ap = i == mySlot ? oppPens : myPens;
					}
				}
				else
				{
					Helper.GenerateResult(clubs[ties[i]].Strength, clubs[ties[i + 1]].Strength, ref hg, ref ag);
				}
				if (hg == ag && hp == ap)
				{
					hp = UnityEngine.Random.Range(3, 6);
					ap = hp + (UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1);
				}
				goals[round][i] = hg;
				goals[round][i + 1] = ag;
				pens[round][i] = hp;
				pens[round][i + 1] = ap;
			}
			if (round == numberOfRounds - 1)
			{
				winner = TieWinner(round, 0);
			}
			round++;
		}

		public int TieWinner(int r, int slot)
		{
			slot -= slot % 2;
			int[] ties = draw[r];
			if (ties[slot + 1] == 0)
			{
				return ties[slot];
			}
			int[] g = goals[r];
			int[] p = pens[r];
			if (g[slot] > g[slot + 1] || (g[slot] == g[slot + 1] && p[slot] > p[slot + 1]))
			{
				return ties[slot];
			}
			return ties[slot + 1];
		}

		/// <summary>
		/// The round the club went out in, or numberOfRounds when it won the cup; while it is still
		/// in, the round it has reached.
		/// </summary>
		public int RoundReached(int teamId)
		{
			if (winner == teamId && winner != 0)
			{
				return numberOfRounds;
			}
			int reached = 0;
			for (int r = 0; r < draw.Count; r++)
			{
				if (Array.IndexOf(draw[r], teamId) >= 0)
				{
					reached = r;
				}
			}
			return reached;
		}

		/// <summary>
		/// A localisation key: Final, SemiFinal, QuarterFinal, or Round1, Round2...
		/// </summary>
		public string RoundName(int r)
		{
			int fromEnd = numberOfRounds - 1 - r;
			if (fromEnd == 0) return "Final";
			if (fromEnd == 1) return "SemiFinal";
			if (fromEnd == 2) return "QuarterFinal";
			return "Round" + (r + 1);
		}

		/// <summary>
		/// Round r's results into SSEngine.guiTeam1/guiTeam2/guiResult, home side first.
		/// </summary>
		public void PrintRoundResults(int r, List<Club> clubs)
		{
			SSEngine.guiTeam1.Clear();
			SSEngine.guiTeam2.Clear();
			SSEngine.guiResult.Clear();
			SSEngine.guiCompetitionName = Localization.Get(name) + " " + Localization.Get(RoundName(r));
			for (int i = 0; i < draw[r].Length; i += 2)
			{
				if (draw[r][i + 1] != 0 && goals[r][i] >= 0)
				{
					string result = goals[r][i] + "-" + goals[r][i + 1];
					if (pens[r][i] >= 0)
					{
						result = result + " (" + pens[r][i] + "-" + pens[r][i + 1] + ")";
					}
					SSEngine.guiTeam1.Add(clubs[draw[r][i]].Clubname);
					SSEngine.guiTeam2.Add(clubs[draw[r][i + 1]].Clubname);
					SSEngine.guiResult.Add(result);
				}
			}
		}

		public void SaveData(StreamWriter writer)
		{
			writer.WriteLine(conf + ";" + country + ";" + name + ";" + round + ";" + winner);
			writer.WriteLine(string.Join(";", entrants));
			writer.WriteLine(draw.Count);
			for (int r = 0; r < draw.Count; r++)
			{
				writer.WriteLine(string.Join(";", draw[r]));
				writer.WriteLine(string.Join(";", goals[r]));
				writer.WriteLine(string.Join(";", pens[r]));
			}
		}

		public void LoadData(StreamReader reader)
		{
			string[] head = reader.ReadLine().Split(';');
			Initialise(Int32.Parse(head[0]), Int32.Parse(head[1]), head[2], new List<int>(Ints(reader.ReadLine())));
			int drawn = Int32.Parse(reader.ReadLine());
			for (int r = 0; r < drawn; r++)
			{
				draw.Add(Ints(reader.ReadLine()));
				goals.Add(Ints(reader.ReadLine()));
				pens.Add(Ints(reader.ReadLine()));
			}
			round = Int32.Parse(head[3]);
			winner = Int32.Parse(head[4]);
		}

		static int[] Ints(string line)
		{
			string[] f = line.Split(';');
			int[] a = new int[f.Length];
			for (int i = 0; i < f.Length; i++)
			{
				a[i] = Int32.Parse(f[i]);
			}
			return a;
		}

		/// <summary>
		/// The rounds drawn so far, the latest first, into Competition's knockout lists (Cup view);
		/// byes are left out.
		/// </summary>
		public void PrintCupResults(List<Club> clubs)
		{
			GuiTable.ClearKO(Localization.Get(name));
			for (int r = draw.Count - 1; r >= 0; r--)
			{
				int ties = 0;
				for (int i = 0; i < draw[r].Length; i += 2)
				{
					if (draw[r][i + 1] != 0)
					{
						GuiTable.AddTie(clubs[draw[r][i]].Clubname, clubs[draw[r][i + 1]].Clubname, goals[r][i], goals[r][i + 1], pens[r][i], pens[r][i + 1]);
						ties++;
					}
				}
				Competition.guiKORoundName.Add(Localization.Get(RoundName(r)));
				Competition.guiKOGames.Add(ties);
			}
		}
	}
}
