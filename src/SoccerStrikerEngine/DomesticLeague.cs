using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// One season of the career club's league: every club plays every other at home and away
	/// (rounds built by the circle method), and the table is counted from the results. Team
	/// indexes below index teams; teams holds club ids.
	/// </summary>
	public class DomesticLeague
	{
		public int conf;
		public int country;
		public int level;
		public string name = string.Empty;
		public List<int> teams = new List<int>();

		// fixtures[round][2 * i] plays at home to fixtures[round][2 * i + 1]; -1 is a bye.
		public int[][] fixtures;
		// goals[round][slot] scored by the team in that slot, -1 until played.
		public int[][] goals;
		// The next round to play.
		public int round;

		public int[] played;
		public int[] won;
		public int[] drawn;
		public int[] lost;
		public int[] goalsFor;
		public int[] goalsAgainst;
		public int[] points;

		public void Initialise(int fed, int count, int lge, string leagueName, int[] clubIds)
		{
			conf = fed;
			country = count;
			level = lge;
			name = leagueName;
			teams = new List<int>(clubIds);
			round = 0;

			// An odd number of clubs gets a bye slot, so each round one club rests.
			int n = teams.Count + teams.Count % 2;
			int half = n - 1;
			fixtures = new int[half * 2][];
			goals = new int[half * 2][];
			int[] circle = new int[n];
			for (int i = 0; i < n; i++)
			{
				circle[i] = i < teams.Count ? i : -1;
			}
			for (int r = 0; r < half; r++)
			{
				fixtures[r] = new int[n];
				fixtures[r + half] = new int[n];
				for (int i = 0; i < n / 2; i++)
				{
					int home = circle[i];
					int away = circle[n - 1 - i];
					// The fixed club alternates home and away, the others by their place in the circle.
					if ((i == 0 && r % 2 == 1) || (i > 0 && i % 2 == 1))
					{
						Helper.SwapInt(ref home, ref away);
					}
					fixtures[r][2 * i] = home;
					fixtures[r][2 * i + 1] = away;
					fixtures[r + half][2 * i] = away;
					fixtures[r + half][2 * i + 1] = home;
				}
				// Slot 0 stays, the others turn one place.
				int last = circle[n - 1];
				for (int i = n - 1; i > 1; i--)
				{
					circle[i] = circle[i - 1];
				}
				circle[1] = last;
			}
			for (int r = 0; r < goals.Length; r++)
			{
				goals[r] = new int[n];
				for (int i = 0; i < n; i++)
				{
					goals[r][i] = -1;
				}
			}
			CountTable();
		}

		public int Rounds
		{
			get { return fixtures.Length; }
		}

		public bool Completed()
		{
			return round >= Rounds;
		}

		/// <summary>
		/// The slot of club teamId in round r, or -1 when it has no game (a bye, or not in the league).
		/// </summary>
		public int Slot(int r, int teamId)
		{
			int t = teams.IndexOf(teamId);
			if (t < 0 || r < 0 || r >= Rounds)
			{
				return -1;
			}
			for (int i = 0; i < fixtures[r].Length; i++)
			{
				if (fixtures[r][i] == t)
				{
					int opp = fixtures[r][i ^ 1];
					return opp < 0 ? -1 : i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The opponent's club id in round r, and the venue: 0 at home, 1 away.
		/// </summary>
		public int Opponent(int r, int teamId, ref int venue)
		{
			int slot = Slot(r, teamId);
			venue = slot % 2;
			return teams[fixtures[r][slot ^ 1]];
		}

		/// <summary>
		/// Plays round r: club myTeamId's game gets the result given, every other game is generated
		/// from the clubs' strengths.
		/// </summary>
		public void PlayRound(int r, int myTeamId, int scored, int conceded, List<Club> clubs)
		{
			int mySlot = Slot(r, myTeamId);
			for (int i = 0; i < fixtures[r].Length; i += 2)
			{
				int home = fixtures[r][i];
				int away = fixtures[r][i + 1];
				if (home < 0 || away < 0)
				{
					continue;
				}
				int hg = 0;
				int ag = 0;
				if (i == mySlot || i + 1 == mySlot)
				{
					hg = i == mySlot ? scored : conceded;
					ag = i == mySlot ? conceded : scored;
				}
				else
				{
					Helper.GenerateResult(clubs[teams[home]].Strength, clubs[teams[away]].Strength, ref hg, ref ag);
				}
				goals[r][i] = hg;
				goals[r][i + 1] = ag;
			}
			round = r + 1;
			CountTable();
		}

		void CountTable()
		{
			int n = teams.Count;
			played = new int[n];
			won = new int[n];
			drawn = new int[n];
			lost = new int[n];
			goalsFor = new int[n];
			goalsAgainst = new int[n];
			points = new int[n];
			for (int r = 0; r < Rounds; r++)
			{
				for (int i = 0; i < fixtures[r].Length; i++)
				{
					int t = fixtures[r][i];
					if (t < 0 || goals[r][i] < 0)
					{
						continue;
					}
					int f = goals[r][i];
					int a = goals[r][i ^ 1];
					played[t]++;
					goalsFor[t] += f;
					goalsAgainst[t] += a;
					if (f > a)
					{
						won[t]++;
						points[t] += 3;
					}
					else if (f == a)
					{
						drawn[t]++;
						points[t]++;
					}
					else
					{
						lost[t]++;
					}
				}
			}
		}

		/// <summary>
		/// Team indexes in table order: points, then goal difference, then goals scored, then the
		/// order the clubs came in.
		/// </summary>
		public List<int> Table()
		{
			List<int> order = new List<int>();
			for (int i = 0; i < teams.Count; i++)
			{
				order.Add(i);
			}
			order.Sort(delegate(int a, int b)
			{
				if (points[a] != points[b]) return points[b] - points[a];
				int gd = (goalsFor[b] - goalsAgainst[b]) - (goalsFor[a] - goalsAgainst[a]);
				if (gd != 0) return gd;
				if (goalsFor[a] != goalsFor[b]) return goalsFor[b] - goalsFor[a];
				return a - b;
			});
			return order;
		}

		/// <summary>
		/// The 0-based table position of club teamId.
		/// </summary>
		public int Position(int teamId)
		{
			return Table().IndexOf(teams.IndexOf(teamId));
		}

		/// <summary>
		/// Club ids in final order.
		/// </summary>
		public List<int> FinalPositions()
		{
			List<int> ids = new List<int>();
			foreach (int t in Table())
			{
				ids.Add(teams[t]);
			}
			return ids;
		}

		/// <summary>
		/// Round r's results into SSEngine.guiTeam1/guiTeam2/guiResult, home side first.
		/// </summary>
		public void PrintRoundResults(int r, List<Club> clubs)
		{
			SSEngine.guiTeam1.Clear();
			SSEngine.guiTeam2.Clear();
			SSEngine.guiResult.Clear();
			SSEngine.guiCompetitionName = name + " " + Localization.Get("Round") + " " + (r + 1);
			for (int i = 0; i < fixtures[r].Length; i += 2)
			{
				if (fixtures[r][i] >= 0 && fixtures[r][i + 1] >= 0 && goals[r][i] >= 0)
				{
					SSEngine.guiTeam1.Add(clubs[teams[fixtures[r][i]]].Clubname);
					SSEngine.guiTeam2.Add(clubs[teams[fixtures[r][i + 1]]].Clubname);
					SSEngine.guiResult.Add(goals[r][i] + "-" + goals[r][i + 1]);
				}
			}
		}

		/// <summary>
		/// The fixtures are rebuilt from the clubs on loading, so only the clubs and the goals are written.
		/// </summary>
		public void SaveData(StreamWriter writer)
		{
			writer.WriteLine(conf + ";" + country + ";" + level + ";" + name);
			writer.WriteLine(string.Join(";", teams));
			for (int r = 0; r < Rounds; r++)
			{
				writer.WriteLine(string.Join(";", goals[r]));
			}
		}

		public void LoadData(StreamReader reader)
		{
			string[] head = reader.ReadLine().Split(';');
			string[] ids = reader.ReadLine().Split(';');
			int[] clubIds = new int[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				clubIds[i] = Int32.Parse(ids[i]);
			}
			Initialise(Int32.Parse(head[0]), Int32.Parse(head[1]), Int32.Parse(head[2]), head[3], clubIds);
			for (int r = 0; r < Rounds; r++)
			{
				string[] g = reader.ReadLine().Split(';');
				for (int i = 0; i < g.Length; i++)
				{
					goals[r][i] = Int32.Parse(g[i]);
					if (goals[r][i] >= 0)
					{
						round = r + 1;
					}
				}
			}
			CountTable();
		}

		/// <summary>
		/// The table into Competition's gui lists (LeagueTable view): style 1 is club teamId's row,
		/// the qualification column the continental place it would earn.
		/// </summary>
		public void PrintLeagueTable(int teamId, List<Club> clubs, WorldLeagues worldLeagues)
		{
			GuiTable.ClearTable(name, name);
			List<int> order = Table();
			for (int i = 0; i < order.Count; i++)
			{
				int t = order[i];
				string qual = string.Empty;
				switch (worldLeagues.Qualification(conf, country, level, i, teams.Count))
				{
				case WorldLeagues.CLS: qual = "CL"; break;
				case WorldLeagues.CLQ: qual = "CLQ"; break;
				case WorldLeagues.EL: qual = "EL"; break;
				}
				int[] row = { played[t], won[t], drawn[t], lost[t], goalsFor[t], goalsAgainst[t], points[t] };
				GuiTable.AddRow(clubs[teams[t]].Clubname, teams[t], row, teams[t] == teamId ? 1 : 0, qual);
			}
		}
	}
}
