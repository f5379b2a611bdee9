using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// A continental club competition (TournamentType "CL" or "EL") over one season: a qualifying
	/// round of two-legged ties, groups of four playing home and away, then knockout rounds of
	/// two-legged ties and a one-leg final at a neutral venue. Club ids index SSEngine.clubs and 0
	/// marks an empty slot. Every stage advances one date at a time (PlayDate); the career club's
	/// match takes the result it is given, the others are played with Helper.GenerateResult.
	/// </summary>
	public class ClubCompetition
	{
		public string TournamentType = string.Empty;
		public string TournamentName = string.Empty;
		public string TournamentCode = string.Empty;
		public string prefab = string.Empty;
		public int png;
		public int rank;
		/// <summary>
		/// Confederation whose clubs enter, or 6 for the second competition, open to every confederation.
		/// </summary>
		public int conf;

		/// <summary>
		/// qTeams[0][slot]: qualifying ties, slot 2i against 2i+1. Their winners take the empty group slots.
		/// </summary>
		public int[][] qTeams;
		public int[][][] qGoals;  // [0][slot][leg], -1 = not played
		public int[][] teamsT;    // [group][slot]
		public int[][][] goalsT;  // [group][matchday][slot], -1 = not played
		public int[][][] tableT;  // [group][slot][P W D L F A Pts]
		/// <summary>
		/// koTeams[round][slot]: slot 2i against 2i+1; the winner of pair i goes to slot i of the next round.
		/// </summary>
		public int[][] koTeams;
		public int[][][] koGoals; // [round][slot][leg]
		public int[][] koPens;    // [round][slot]
		public int numberOfGroups;
		public int numberOfTies;  // qualifying ties
		public int date;          // next date of this competition's season
		public int winner;        // club id of the winner, 0 until the final is played
		public int myPlayed;
		public int myGoals;

		public const int Q_DATES = 2;
		public const int GROUP_DATES = 6;
		// matchday -> pairs of group slots (home, away)
		static int[,] groupFixtures = new int[6, 4] { { 0, 3, 1, 2 }, { 2, 0, 3, 1 }, { 0, 1, 2, 3 }, { 3, 0, 2, 1 }, { 0, 2, 1, 3 }, { 1, 0, 3, 2 } };

		public ClubCompetition()
		{
			Allocate(0, 0);
		}

		void Allocate(int groups, int ties)
		{
			numberOfGroups = groups;
			numberOfTies = ties;
			date = 0;
			winner = 0;
			myPlayed = 0;
			myGoals = 0;
			qTeams = new int[1][] { new int[Mathf.Max(1, 2 * ties)] };
			qGoals = new int[1][][] { Legs(qTeams[0].Length, 2) };
			int g = Mathf.Max(1, groups);
			teamsT = new int[g][];
			goalsT = new int[g][][];
			tableT = new int[g][][];
			for (int i = 0; i < g; i++)
			{
				teamsT[i] = new int[4];
				goalsT[i] = Legs(GROUP_DATES, 4);
				tableT[i] = new int[4][];
				for (int j = 0; j < 4; j++)
				{
					tableT[i][j] = new int[7];
				}
			}
			int rounds = KORounds;
			koTeams = new int[Mathf.Max(1, rounds)][];
			koGoals = new int[koTeams.Length][][];
			koPens = new int[koTeams.Length][];
			for (int r = 0; r < koTeams.Length; r++)
			{
				int n = Mathf.Max(2, 2 * groups >> r);
				koTeams[r] = new int[n];
				koGoals[r] = Legs(n, 2);
				koPens[r] = new int[n];
			}
		}

		static int[][] Legs(int n, int legs)
		{
			int[][] a = new int[n][];
			for (int i = 0; i < n; i++)
			{
				a[i] = new int[legs];
				for (int j = 0; j < legs; j++)
				{
					a[i][j] = -1;
				}
			}
			return a;
		}

		/// <summary>
		/// Knockout rounds after the groups: the two best of each group, halving down to the final.
		/// </summary>
		public int KORounds
		{
			get
			{
				int r = 0;
				for (int n = 2 * numberOfGroups; n >= 2; n = n / 2)
				{
					r++;
				}
				return r;
			}
		}

		/// <summary>
		/// Dates in the season: 2 for the qualifying legs, 6 matchdays, 2 per knockout round and 1 for the final.
		/// </summary>
		public int Dates
		{
			get { return numberOfGroups == 0 ? 0 : Q_DATES + GROUP_DATES + 2 * KORounds - 1; }
		}

		/// <summary>
		/// Draws the season. The direct entrants (best first) take group places; others (best
		/// first, the first `designated` of them entered for qualifying) play the qualifying ties.
		/// The groups are the fewest (a power of two, at most 8) that leave at least one tie and a
		/// tie for every designated club, as far as the entrants allow. Without enough entrants for
		/// one group and a tie the competition is not held.
		/// </summary>
		public void Draw(List<int> direct, List<int> others, int designated)
		{
			int groups = 0;
			for (int g = 1; g <= 8; g = g * 2)
			{
				int d = Mathf.Min(direct.Count, 4 * g - 1);
				int ties = 4 * g - d;
				if (2 * ties > others.Count + direct.Count - d)
				{
					break;
				}
				groups = g;
				if (direct.Count < 4 * g && 2 * ties >= designated)
				{
					break;
				}
			}
			if (groups == 0)
			{
				Allocate(0, 0);
				return;
			}
			int dir = Mathf.Min(direct.Count, 4 * groups - 1);
			Allocate(groups, 4 * groups - dir);
			// pots: the k-th best direct entrant goes to group k % groups, slot k / groups
			for (int k = 0; k < dir; k++)
			{
				teamsT[k % groups][k / groups] = direct[k];
			}
			List<int> q = direct.GetRange(dir, direct.Count - dir);
			q.AddRange(others);
			q = q.GetRange(0, 2 * numberOfTies);
			Shuffle(q);
			for (int i = 0; i < q.Count; i++)
			{
				qTeams[0][i] = q[i];
			}
		}

		static void Shuffle(List<int> ids)
		{
			for (int i = ids.Count - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				int tmp = ids[i];
				ids[i] = ids[j];
				ids[j] = tmp;
			}
		}

		public bool InQualifying(int clubId)
		{
			return Contains(qTeams, clubId);
		}

		public bool InTable(int clubId)
		{
			return Contains(teamsT, clubId);
		}

		public bool InKO(int clubId)
		{
			return Contains(koTeams, clubId);
		}

		static bool Contains(int[][] teams, int clubId)
		{
			if (clubId <= 0 || teams == null)
			{
				return false;
			}
			for (int i = 0; i < teams.Length; i++)
			{
				for (int j = 0; j < teams[i].Length; j++)
				{
					if (teams[i][j] == clubId)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The stage of a date: 0 qualifying, 1 groups, 2 knockout; round and leg of it.
		/// </summary>
		void Stage(int d, out int stage, out int round, out int leg)
		{
			if (d < Q_DATES)
			{
				stage = 0; round = 0; leg = d;
			}
			else if (d < Q_DATES + GROUP_DATES)
			{
				stage = 1; round = d - Q_DATES; leg = 0;
			}
			else
			{
				stage = 2; round = (d - Q_DATES - GROUP_DATES) / 2; leg = (d - Q_DATES - GROUP_DATES) % 2;
			}
		}

		public bool IsFinal(int round)
		{
			return round == KORounds - 1;
		}

		/// <summary>
		/// Localization key of a knockout round by its number of teams.
		/// </summary>
		public string RoundName(int round)
		{
			int n = koTeams[round].Length;
			if (n == 2) return "Final";
			if (n == 4) return "SemiFinal";
			if (n == 8) return "QuarterFinal";
			return "Last16";
		}

		/// <summary>
		/// Whether the club plays at the next date, with its opponent, venue (0 home, 1 away, 2
		/// neutral), the round's name, "L" or "KO" (a second leg or the final) and its first-leg score.
		/// </summary>
		public bool NextFixture(int clubId, ref int opp, ref int venue, ref string subType, ref string variety, ref int leg1For, ref int leg1Against)
		{
			if (date >= Dates || clubId <= 0)
			{
				return false;
			}
			int stage, round, leg;
			Stage(date, out stage, out round, out leg);
			int[] teams;
			int[][] goals;
			if (stage == 1)
			{
				for (int g = 0; g < numberOfGroups; g++)
				{
					for (int p = 0; p < 4; p += 2)
					{
						int h = groupFixtures[round, p];
						int a = groupFixtures[round, p + 1];
						if (teamsT[g][h] == clubId || teamsT[g][a] == clubId)
						{
							bool home = teamsT[g][h] == clubId;
							opp = home ? teamsT[g][a] : teamsT[g][h];
							venue = home ? 0 : 1;
							subType = "Group" + (char)('A' + g);
							variety = "L";
							return true;
						}
					}
				}
				return false;
			}
			if (stage == 0)
			{
				teams = qTeams[0];
				goals = qGoals[0];
				subType = "Qualifying";
			}
			else
			{
				teams = koTeams[round];
				goals = koGoals[round];
				subType = RoundName(round);
			}
			for (int i = 0; i < teams.Length; i++)
			{
				if (teams[i] == clubId && teams[i ^ 1] > 0)
				{
					opp = teams[i ^ 1];
					// the first of a pair is at home in the first leg
					venue = (i % 2 == leg) ? 0 : 1;
					variety = leg == 1 ? "KO" : "L";
					if (stage == 2 && IsFinal(round))
					{
						venue = 2;
						variety = "KO";
					}
					leg1For = leg == 1 ? goals[i][0] : 0;
					leg1Against = leg == 1 ? goals[i ^ 1][0] : 0;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Plays the next date. The career club's match (if it plays and the player takes part)
		/// takes scored/conceded and, when a tie is level, pens/oppPens; the others are generated.
		/// </summary>
		public void PlayDate(List<Club> clubs, int myClub, bool mine, int scored, int conceded, int pens, int oppPens)
		{
			if (date >= Dates)
			{
				return;
			}
			int stage, round, leg;
			Stage(date, out stage, out round, out leg);
			if (stage == 1)
			{
				for (int g = 0; g < numberOfGroups; g++)
				{
					for (int p = 0; p < 4; p += 2)
					{
						int h = groupFixtures[round, p];
						int a = groupFixtures[round, p + 1];
						int gh = 0, ga = 0;
						Result(clubs, teamsT[g][h], teamsT[g][a], myClub, mine, scored, conceded, ref gh, ref ga);
						goalsT[g][round][h] = gh;
						goalsT[g][round][a] = ga;
						Table(tableT[g][h], gh, ga);
						Table(tableT[g][a], ga, gh);
					}
				}
				if (round == GROUP_DATES - 1)
				{
					DrawKO();
				}
			}
			else
			{
				int[] teams = stage == 0 ? qTeams[0] : koTeams[round];
				int[][] goals = stage == 0 ? qGoals[0] : koGoals[round];
				bool final = stage == 2 && IsFinal(round);
				for (int i = 0; i + 1 < teams.Length; i += 2)
				{
					if (teams[i] <= 0 || teams[i + 1] <= 0)
					{
						continue;
					}
					int h = leg == 0 ? i : i + 1; // the second of the pair is at home in the second leg
					int gh = 0, ga = 0;
					Result(clubs, teams[h], teams[h ^ 1], myClub, mine, scored, conceded, ref gh, ref ga);
					goals[h][leg] = gh;
					goals[h ^ 1][leg] = ga;
					if (leg == 1 || final)
					{
						int w = TieWinner(teams, goals, stage == 2 ? koPens[round] : null, i, myClub, mine, pens, oppPens);
						Advance(stage, round, i / 2, w);
					}
				}
			}
			date++;
		}

		void Result(List<Club> clubs, int home, int away, int myClub, bool mine, int scored, int conceded, ref int gh, ref int ga)
		{
			if (mine && home == myClub)
			{
				gh = scored; ga = conceded;
			}
			else if (mine && away == myClub)
			{
				gh = conceded; ga = scored;
			}
			else
			{
				Helper.GenerateResult(clubs[home].Strength, clubs[away].Strength, ref gh, ref ga);
			}
		}

		static void Table(int[] row, int f, int a)
		{
			row[0]++;
			if (f > a) { row[1]++; row[6] += 3; }
			else if (f == a) { row[2]++; row[6]++; }
			else row[3]++;
			row[4] += f;
			row[5] += a;
		}

		/// <summary>
		/// The winner of the pair at i: more goals over the legs played, then away goals, then
		/// penalties (the career club's from the match, the others drawn at random).
		/// </summary>
		int TieWinner(int[] teams, int[][] goals, int[] pensRow, int i, int myClub, bool mine, int pens, int oppPens)
		{
			int a = 0, b = 0;
			for (int l = 0; l < 2; l++)
			{
				a += Mathf.Max(0, goals[i][l]);
				b += Mathf.Max(0, goals[i + 1][l]);
			}
			if (a != b)
			{
				return a > b ? teams[i] : teams[i + 1];
			}
			// level over two legs: away goals, as the match scene counts them
			if (goals[i][1] >= 0 && goals[i][1] != goals[i + 1][0])
			{
				return goals[i][1] > goals[i + 1][0] ? teams[i] : teams[i + 1];
			}
			int pa, pb;
			if (mine && (teams[i] == myClub || teams[i + 1] == myClub) && pens != oppPens)
			{
				pa = teams[i] == myClub ? pens : oppPens;
				pb = teams[i] == myClub ? oppPens : pens;
			}
			else
			{
				do
				{
					pa = Random.Range(1, 6);
					pb = Random.Range(1, 6);
				} while (pa == pb);
			}
			if (pensRow != null)
			{
				pensRow[i] = pa;
				pensRow[i + 1] = pb;
			}
			return pa > pb ? teams[i] : teams[i + 1];
		}

		void Advance(int stage, int round, int pair, int w)
		{
			if (stage == 0)
			{
				// qualifying winners, in the order of their ties, take the first empty group slot
				for (int s = 0; s < 4; s++)
				{
					for (int g = 0; g < numberOfGroups; g++)
					{
						if (teamsT[g][s] == 0)
						{
							teamsT[g][s] = w;
							return;
						}
					}
				}
			}
			else if (IsFinal(round))
			{
				winner = w;
			}
			else
			{
				koTeams[round + 1][pair] = w;
			}
		}

		/// <summary>
		/// The results of date d (home team, away team, score): the matchday of the club's group,
		/// or every tie of the round.
		/// </summary>
		public void PrintResults(int d, int clubId, List<Club> clubs, List<string> team1, List<string> team2, List<string> result)
		{
			team1.Clear();
			team2.Clear();
			result.Clear();
			int stage, round, leg;
			Stage(d, out stage, out round, out leg);
			if (stage == 1)
			{
				for (int g = 0; g < numberOfGroups; g++)
				{
					if (System.Array.IndexOf(teamsT[g], clubId) < 0)
					{
						continue;
					}
					for (int p = 0; p < 4; p += 2)
					{
						int h = groupFixtures[round, p];
						int a = groupFixtures[round, p + 1];
						team1.Add(clubs[teamsT[g][h]].Clubname);
						team2.Add(clubs[teamsT[g][a]].Clubname);
						result.Add(goalsT[g][round][h] + "-" + goalsT[g][round][a]);
					}
				}
				return;
			}
			int[] teams = stage == 0 ? qTeams[0] : koTeams[round];
			int[][] goals = stage == 0 ? qGoals[0] : koGoals[round];
			for (int i = 0; i + 1 < teams.Length; i += 2)
			{
				int h = leg == 0 ? i : i + 1;
				if (teams[i] > 0 && teams[i + 1] > 0 && goals[h][leg] >= 0)
				{
					team1.Add(clubs[teams[h]].Clubname);
					team2.Add(clubs[teams[h ^ 1]].Clubname);
					result.Add(goals[h][leg] + "-" + goals[h ^ 1][leg]);
				}
			}
		}

		/// <summary>
		/// Group g's slots ordered by points, goal difference, goals for.
		/// </summary>
		public int[] Standing(int g)
		{
			int[] order = new int[] { 0, 1, 2, 3 };
			System.Array.Sort(order, delegate (int x, int y)
			{
				int[] rx = tableT[g][x];
				int[] ry = tableT[g][y];
				if (rx[6] != ry[6]) return ry[6] - rx[6];
				if (rx[4] - rx[5] != ry[4] - ry[5]) return (ry[4] - ry[5]) - (rx[4] - rx[5]);
				if (rx[4] != ry[4]) return ry[4] - rx[4];
				return x - y;
			});
			return order;
		}

		/// <summary>
		/// Winner of group g meets the runner-up of group g+1 (the pairs of two groups cross).
		/// </summary>
		void DrawKO()
		{
			for (int g = 0; g < numberOfGroups; g++)
			{
				int[] s = Standing(g);
				int other = g ^ 1;
				if (numberOfGroups == 1)
				{
					koTeams[0][0] = teamsT[g][s[0]];
					koTeams[0][1] = teamsT[g][s[1]];
				}
				else
				{
					koTeams[0][2 * g] = teamsT[g][s[0]];
					koTeams[0][2 * other + 1] = teamsT[g][s[1]];
				}
			}
		}

		/// <summary>
		/// The club's stage for the season record: code and detail, round reached, rounds and stage flags.
		/// </summary>
		public void Record(int clubId, ref string detail, ref int round, ref bool inQ, ref bool inT, ref bool inKO, ref bool alive)
		{
			inQ = InQualifying(clubId);
			inT = InTable(clubId);
			inKO = InKO(clubId);
			alive = date < Dates;
			round = -1;
			if (winner == clubId && clubId > 0)
			{
				detail = Localization.Get("Champions");
				round = KORounds;
				return;
			}
			for (int r = 0; r < koTeams.Length && inKO; r++)
			{
				for (int j = 0; j < koTeams[r].Length; j++)
				{
					if (koTeams[r][j] == clubId)
					{
						round = r;
						detail = Localization.Get(RoundName(r));
					}
				}
			}
			if (inKO)
			{
				return;
			}
			for (int g = 0; g < numberOfGroups && inT; g++)
			{
				int[] s = Standing(g);
				for (int j = 0; j < 4; j++)
				{
					if (teamsT[g][s[j]] == clubId)
					{
						detail = Localization.Get("Group" + (char)('A' + g)) + " " + (j + 1);
					}
				}
			}
			if (!inT && inQ)
			{
				detail = Localization.Get("Qualifying");
			}
		}

		public void SaveData(StreamWriter w)
		{
			w.WriteLine(numberOfGroups);
			w.WriteLine(numberOfTies);
			w.WriteLine(date + ";" + winner + ";" + myPlayed + ";" + myGoals);
			Write(w, qTeams);
			Write(w, qGoals[0]);
			Write(w, teamsT);
			for (int g = 0; g < teamsT.Length; g++)
			{
				Write(w, goalsT[g]);
				Write(w, tableT[g]);
			}
			Write(w, koTeams);
			Write(w, koPens);
			for (int r = 0; r < koTeams.Length; r++)
			{
				Write(w, koGoals[r]);
			}
		}

		public void LoadData(StreamReader rd)
		{
			Allocate(int.Parse(rd.ReadLine()), int.Parse(rd.ReadLine()));
			int[] v = Ints(rd.ReadLine());
			date = v[0];
			winner = v[1];
			myPlayed = v[2];
			myGoals = v[3];
			Read(rd, qTeams);
			Read(rd, qGoals[0]);
			Read(rd, teamsT);
			for (int g = 0; g < teamsT.Length; g++)
			{
				Read(rd, goalsT[g]);
				Read(rd, tableT[g]);
			}
			Read(rd, koTeams);
			Read(rd, koPens);
			for (int r = 0; r < koTeams.Length; r++)
			{
				Read(rd, koGoals[r]);
			}
		}

		// one line per row, values separated by ';'
		static void Write(StreamWriter w, int[][] a)
		{
			for (int i = 0; i < a.Length; i++)
			{
				w.WriteLine(string.Join(";", a[i]));
			}
		}

		static void Read(StreamReader rd, int[][] a)
		{
			for (int i = 0; i < a.Length; i++)
			{
				a[i] = Ints(rd.ReadLine());
			}
		}

		static int[] Ints(string line)
		{
			string[] t = line.Split(';');
			int[] v = new int[t.Length];
			for (int i = 0; i < t.Length; i++)
			{
				v[i] = int.Parse(t[i]);
			}
			return v;
		}

		/// <summary>
		/// The qualifying ties with their aggregate scores into Competition's knockout lists (CLQuals view).
		/// </summary>
		public void PrintQualifying(List<Club> clubs)
		{
			GuiTable.ClearKO(TournamentName);
			Competition.guiKORoundName.Add(Localization.Get("Qualifying"));
			Competition.guiKOGames.Add(PrintTies(qTeams[0], qGoals[0], null, clubs));
		}

		/// <summary>
		/// Group g's table into Competition's gui lists (CLTable view); the first two qualify.
		/// Without the pro licence only a group with club searchId in it is printed.
		/// </summary>
		public bool PrintTable(int g, int searchId, List<Club> clubs, ProLicense proLicense)
		{
			GuiTable.ClearTable(TournamentName, Localization.Get("Group" + (char)('A' + g)));
			if (teamsT[g][0] <= 0 || (!proLicense.hasProLicense && System.Array.IndexOf(teamsT[g], searchId) < 0))
			{
				return false;
			}
			int[] order = Standing(g);
			for (int i = 0; i < order.Length; i++)
			{
				int id = teamsT[g][order[i]];
				if (id > 0)
				{
					GuiTable.AddRow(clubs[id].Clubname, id, tableT[g][order[i]], id == searchId ? 1 : 0, i < 2 ? Localization.Get("Q") : string.Empty);
				}
			}
			return true;
		}

		/// <summary>
		/// The knockout rounds drawn so far, the latest first, with aggregate scores and penalties
		/// into Competition's knockout lists (CLKO view).
		/// </summary>
		public void PrintKO(List<Club> clubs)
		{
			GuiTable.ClearKO(TournamentName);
			for (int r = koTeams.Length - 1; r >= 0; r--)
			{
				if (koTeams[r][0] > 0)
				{
					Competition.guiKORoundName.Add(Localization.Get(RoundName(r)));
					Competition.guiKOGames.Add(PrintTies(koTeams[r], koGoals[r], koPens[r], clubs));
				}
			}
		}

		static int PrintTies(int[] teams, int[][] goals, int[] pensRow, List<Club> clubs)
		{
			int ties = 0;
			for (int i = 0; i + 1 < teams.Length; i += 2)
			{
				if (teams[i] <= 0 || teams[i + 1] <= 0)
				{
					continue;
				}
				int a = -1, b = -1;
				for (int l = 0; l < goals[i].Length; l++)
				{
					if (goals[i][l] >= 0)
					{
						a = System.Math.Max(a, 0) + goals[i][l];
						b = System.Math.Max(b, 0) + goals[i + 1][l];
					}
				}
				bool pens = pensRow != null && (pensRow[i] > 0 || pensRow[i + 1] > 0);
				GuiTable.AddTie(clubs[teams[i]].Clubname, clubs[teams[i + 1]].Clubname, a, b, pens ? pensRow[i] : -1, pens ? pensRow[i + 1] : -1);
				ties++;
			}
			return ties;
		}
	}
}
