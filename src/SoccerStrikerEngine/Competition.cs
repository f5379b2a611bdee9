/*
 * Runs one international competition in three phases: qualifying groups (fields ending in Q),
 * tournament groups (ending in T) and knockout rounds (prefixed ko). Every array is sized by the
 * tagged text resource that Initialise parses. The Load methods place teams, and each Process call
 * plays one week or leg: it stores the user's real result and simulates every other pairing.
 * TournamentDraw and the end of ProcessLeagueTournament pass the top finishers on to the next
 * phase. The user's team is moved into slot 0 of its group, which the fixture rotation keeps in
 * the first pairing of every round. The Print methods fill static gui lists shared by all
 * instances, and SaveData and LoadData depend on the array sizes Initialise set.
 */
using UnityEngine;
using System.IO;

namespace SoccerStrikerEngine
{
    /// <summary>
    /// Arrays stay null until Initialise runs, so most members need it to have run first.
    /// gameWeekQ, gameWeekT and gameWeekKO count the current week or round of each phase and index
    /// the week or round dimension of the matching arrays. Team slots hold indexes into the
    /// caller's list of International teams, and 0 is also the value a cleared slot holds.
    /// </summary>
    public class Competition
    {
        // attributes
        public int arrayIndex;

        // qualifying round
        public int gameWeekQ;
        /// <summary>
        /// Qualifying group that holds the user's team. ClearResults resets it to 0. For WC
        /// competitions, SwapTeamIndex0Qualifying sets it to the first group of the user's
        /// confederation, and most lookups for the user's qualifying match read only this group.
        /// </summary>
        public int myLeagueQualifying;
        /// <summary>
        /// Tournament group that holds the user's team. SwapTeamIndex0Tournament moves that group's
        /// team list into group 0 and sets this to 0, so after a draw the user's group is group 0.
        /// </summary>
        public int myLeagueTournament;
        /// <summary>
        /// Read from [PNG] and passed to AddHonour when the user wins the final.
        /// </summary>
        public int png; // for display purposes
        /// <summary>
        /// Read from [RANK]; it is used only as an argument to AddHonour on a cup win.
        /// </summary>
        private int rank; // for display purposes
        /// <summary>
        /// Set by ProcessKO when the user's side wins the last round, cleared by ClearResults and
        /// written by SaveData. ICAbbreviation then reports the localized Champions text.
        /// </summary>
        public bool wonCup; // to display message on end of season and saved
        /// <summary>
        /// Read from [Q-XP] and returned by GetQualXP.
        /// </summary>
        public int qXP;
        /// <summary>
        /// One name per qualifying group. Most display paths pass these names through
        /// Localization.Get, so the entries serve as localization keys.
        /// </summary>
        public string[] tableNamesQ;
        /// <summary>
        /// Read from [TOURNAMENT NAME]; used as the qualifying heading and match name.
        /// </summary>
        public string tournamentNameQ;
        /// <summary>
        /// teamsQ[group][slot] is an index into the International list. Initialise sizes it from
        /// [NUMBEROFTEAMSINGROUP], the Load methods fill it, and ClearLeagueTableData sets every
        /// slot back to 0.
        /// </summary>
        public int[][] teamsQ;
        /// <summary>
        /// fixturesTempQ[group][round][position] holds compact round-robin rotations of slot
        /// indexes, one row per entry in the [WEEKS] line. Initialise copies each row into
        /// fixturesQ at the week that round is scheduled for.
        /// </summary>
        public int[][][] fixturesTempQ;
        /// <summary>
        /// fixturesQ[group][week][position] holds slot indexes, and weeks with no games keep -1 in
        /// every position. Position p plays position n-1-p, so a 4-team group pairs positions 0-3
        /// and 1-2, and position 0 always holds slot 0.
        /// </summary>
        public int[][][] fixturesQ;
        /// <summary>
        /// fixtureWeekQ[group][round] is the week number taken from the [WEEKS] line. Every value
        /// must be below MAX_GROUP_GAMES_QUALIFYING or placing the round throws.
        /// </summary>
        public int[][] fixtureWeekQ;
        /// <summary>
        /// Per group, the number of top finishers that TournamentDraw forwards to the tournament.
        /// It is also the number of rows that PrintLeagueTableQualifying marks with Q.
        /// </summary>
        public int[] numberOfQualifiersQ;
        /// <summary>
        /// Number of qualifying groups, from [LEAGUES]; the first dimension of every Q array.
        /// </summary>
        public int numberOfLeaguesLengthQ;
        /// <summary>
        /// Team count per qualifying group; each group can have its own size.
        /// </summary>
        public int[] numberOfTeamsInLeagueLengthQ;
        /// <summary>
        /// Rounds per qualifying group, which is the count of numbers on its [WEEKS] line.
        /// </summary>
        public int[] numberOfWeeksLengthQ;
        // results
        public int[][][] scoredQ;
        /// <summary>
        /// concededQ[group][slot][week] mirrors scoredQ[group][slot][week]: both hold -1 while the
        /// week is unplayed, and for each pairing one team's scored value is the other's conceded
        /// value.
        /// </summary>
        public int[][][] concededQ;
        /// <summary>
        /// myGoalsQ[group][week] holds the goals the user scored in that week's match; only the
        /// user's group gets non-zero values.
        /// </summary>
        public int[][] myGoalsQ;
        /// <summary>
        /// statusQ[group][week] holds MatchStatus.GetIntStatus for the user's match. Values 1 and 2
        /// count as played in PlayedQual and GoalsQual.
        /// </summary>
        public int[][] statusQ;
        // league tables
        public int[][][] leagueTableQ;
        /// <summary>
        /// Goals credited to each slot's striker over the qualifying phase. The leagueTableQ rows
        /// above have seven columns, filled by ProcessLeagueQualifying: 0 played, 1 won, 2 drawn, 3
        /// lost, 4 goals for, 5 goals against, 6 points (3 for a win, 1 for a draw).
        /// </summary>
        public int[][] topGoalScorersQ;

        // tournament
        public int gameWeekT;
        /// <summary>
        /// Read from [T-XP] and returned by GetTableXP.
        /// </summary>
        public int tableXP;
        /// <summary>
        /// One name per tournament group, passed through Localization.Get whenever it is shown.
        /// </summary>
        public string[] tableNamesT;
        /// <summary>
        /// Read from [T-TOURNAMENT NAME]; also used as the match name for knockout games.
        /// </summary>
        public string tournamentNameT;
        /// <summary>
        /// teamsT[group][slot] holds indexes into the International list.
        /// LoadTournamentQualifyingInternational fills it, and FindIntIDTournament moves the user
        /// to group 0, slot 0.
        /// </summary>
        public int[][] teamsT;
        /// <summary>
        /// Compact round-robin rotations for the tournament groups, built in Initialise the same
        /// way as fixturesTempQ.
        /// </summary>
        public int[][][] fixturesTempT;
        /// <summary>
        /// fixturesT[group][week][position] holds slot indexes, with -1 for weeks without games.
        /// Position p is paired with position n-1-p.
        /// </summary>
        public int[][][] fixturesT;
        /// <summary>
        /// Week number per compact round, from the [T-WEEKS] line.
        /// </summary>
        public int[][] fixtureWeekT;
        /// <summary>
        /// Top finishers per tournament group that are sent to the knockout phase once the last
        /// group week is processed.
        /// </summary>
        public int[] numberOfQualifiersT;
        /// <summary>
        /// Number of tournament groups, from [T-LEAGUES].
        /// </summary>
        public int numberOfLeaguesLengthT;
        /// <summary>
        /// One team count shared by every tournament group. Each [T-NUMBEROFTEAMSINGROUP]
        /// overwrites it, so the last value read sizes every per-team loop for the tournament
        /// groups.
        /// </summary>
        public int numberOfTeamsInLeagueLengthT;
        /// <summary>
        /// Rounds per tournament group, from each [T-WEEKS] line.
        /// </summary>
        public int[] numberOfWeeksLengthT;
        /// <summary>
        /// Set from the number of entries in the last [T-WEEKS] line read.
        /// </summary>
        private int numberOfGroupGamesT; // count the number of games in league, derived from fixtures
        // results
        public int[][][] scoredT;
        /// <summary>
        /// concededT[group][slot][week] mirrors scoredT: -1 until played, and crossed between the
        /// two teams of each pairing.
        /// </summary>
        public int[][][] concededT;
        /// <summary>
        /// myGoalsT[group][week] holds the user's goals in tournament group games.
        /// </summary>
        public int[][] myGoalsT;
        /// <summary>
        /// statusT[group][week] holds the status of the user's match; 1 and 2 count as played.
        /// </summary>
        public int[][] statusT;
        // league tables
        public int[][][] leagueTableT;
        /// <summary>
        /// Striker goals per tournament group slot, merged with knockout goals in
        /// PrintTournamentTopScorers. leagueTableT rows use the same seven columns as leagueTableQ.
        /// </summary>
        public int[][] topGoalScorersT;

        // match limits
        public static int MAX_GROUP_GAMES_QUALIFYING = 10; // maximum number of weeks in Qualifying, determined by load
        /// <summary>
        /// Capacity of the week dimension of the tournament group arrays. ProcessLeagueTournament
        /// treats the group stage as finished once gameWeekT reaches this value, so it also fixes
        /// how many group weeks are played. Being static, the value is shared by every Competition
        /// instance.
        /// </summary>
        public static int MAX_GROUP_GAMES_TOURNAMENT = 3; // maximum number of weeks in Tournament, determined by load

        // knockout
        public string knockoutTournamentName;
        /// <summary>
        /// XP per knockout round, from [KO-XP]; GetKOXP picks the entry for the current round.
        /// </summary>
        public int[] koXP;
        /// <summary>
        /// Current knockout round. ProcessKO increments it after a single leg, or after the second
        /// leg of a two-legged round.
        /// </summary>
        public int gameWeekKO;
        /// <summary>
        /// Leg within the current round, 0 or 1. ProcessKO resets it to 0 when a two-legged round
        /// is finished.
        /// </summary>
        public int currentLeg;
        // defs
        public int numberOfKnockoutRounds;
        /// <summary>
        /// koRoundNames[round][leg] holds the full round names and koRoundNamesShort the
        /// abbreviations. Both have one entry per leg, so a two-legged round needs two names in
        /// each.
        /// </summary>
        public string[][] koRoundNames;
        /// <summary>
        /// Short names; ICAbbreviation and the match abbreviations index them by currentLeg.
        /// </summary>
        public string[][] koRoundNamesShort;
        /// <summary>
        /// Team count per knockout round, from [NUMBERTEAMS].
        /// </summary>
        public int[] numberOfKOTeams;
        /// <summary>
        /// Draw type per round (ORDERED, SEEDED or RANDOM), read by LoadTeamsKnockout.
        /// </summary>
        public string[] koDrawType;
        /// <summary>
        /// Legs per round, from [LEGS]. LoadData overwrites it with saved values, and ProcessKO
        /// decides a tie on leg numberOfLegs-1.
        /// </summary>
        public int[] numberOfLegs;
        // results
        public int[][] koFixtures;
        /// <summary>
        /// koTeams[round][slot] holds International indexes, and the winner of tie i in one round
        /// is written to slot i of the next. koFixtures[round][position] holds slot indexes;
        /// LoadTeamsKnockout sets them to 0..n-1, so an 8-team round pairs positions 0-7, 1-6, 2-5
        /// and 3-4.
        /// </summary>
        public int[][] koTeams;
        /// <summary>
        /// koScored[round][slot][leg] holds -1 until that leg is played; koConceded mirrors it.
        /// </summary>
        public int[][][] koScored;
        public int[][][] koConceded;
        /// <summary>
        /// Shoot-out scores per slot, written when a tie is level after its last leg.
        /// </summary>
        public int[][] koPenalties;
        /// <summary>
        /// Striker goals per knockout slot, which PrintTournamentTopScorers adds to the group
        /// totals.
        /// </summary>
        public int[][] koTopGoalScorers;
        /// <summary>
        /// myKOGoals[round][leg] holds the user's goals in that leg.
        /// </summary>
        public int[][] myKOGoals;
        /// <summary>
        /// koStatus[round][leg] holds the status of the user's match; it is kept per round and leg,
        /// not per team.
        /// </summary>
        public int[][] koStatus;
        /// <summary>
        /// koVenue[round][leg] is 2 for a NEUTRAL [VENUE], 0 or 1 chosen at random for RANDOM, and
        /// otherwise stays 0. GetNextKOGameInformation returns it as the venue.
        /// </summary>
        public int[][] koVenue;

        // various
        public System.Collections.Generic.List<int> teamIDs = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Compared with WC to select confederation handling in SwapTeamIndex0Qualifying and
        /// PrintQualifiersTopScorers, and returned to callers as matchType.
        /// </summary>
        public string tournamentType = string.Empty;
        /// <summary>
        /// Prefix for match abbreviations and for competition codes in the career record.
        /// </summary>
        public string tournamentCode = string.Empty;
        /// <summary>
        /// Passed to AddHonour together with png and rank.
        /// </summary>
        public string prefab = string.Empty;
        /// <summary>
        /// Appended directly to the directory given to SaveData and LoadData, so that directory
        /// string needs its own trailing separator.
        /// </summary>
        private string saveFilename = string.Empty;
        /// <summary>
        /// Earlier winners read from the [WINNERS] section; SaveData does not write this list.
        /// </summary>
        public System.Collections.Generic.List<FinalDef> prevFinals = new System.Collections.Generic.List<FinalDef>();
        /// <summary>
        /// Finals decided in this run, appended by ProcessKO and written and read by SaveData and
        /// LoadData.
        /// </summary>
        public System.Collections.Generic.List<FinalDef> finals = new System.Collections.Generic.List<FinalDef>(); // results one step ahead
        /// <summary>
        /// One final: the winner and runner-up International IDs, the score as winner-first text
        /// such as 2-1, and the shoot-out score or an empty string. It is saved as these four
        /// fields joined by semicolons.
        /// </summary>
        public struct FinalDef
        {
            public int winintid;
            public int rupintid;
            public string score;
            public string pens;
            //
            public FinalDef(int wid, int rid, string sc, string pn)
            {
                winintid = wid;
                rupintid = rid;
                score = sc;
                pens = pn;
            }
        }

        // gui
        public static string guiCompetitionName = string.Empty;
        public static string guiCompetitionShort = string.Empty;
        public static string guiTablename = string.Empty;
        public static int guiLeague = 0;
        /// <summary>
        /// The gui fields are static, so every instance shares them. Each Print method clears its
        /// own lists and refills them, leaving only the last call's output. guiTeam through guiInfo
        /// are parallel lists with one entry per table row, in ranked order.
        /// </summary>
        public static System.Collections.Generic.List<string> guiTeam = new System.Collections.Generic.List<string>(); // league table
        /// <summary>
        /// Row style per table row: 1 for the searched team, 3 for qualifying positions, 0
        /// otherwise.
        /// </summary>
        public static System.Collections.Generic.List<int> guiLeagueStyle = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<string> guiP = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiQualification = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiPos = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiW = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiD = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiL = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiF = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiA = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiGD = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiPts = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<int> guiTeamId = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> guiConfId = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> guiCountryId = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> guiLeagueId = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> guiTeamindex = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<string> guiKitpath = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiISO = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Each entry is icnbr;league;teamId, so a table row can be traced back to its competition,
        /// group and team.
        /// </summary>
        public static System.Collections.Generic.List<string> guiInfo = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Row count of the last table printed.
        /// </summary>
        public static int numberInTable = 0;
        /// <summary>
        /// Position text set by the Print league table methods: the row number once the team has
        /// played, otherwise the localized Group text. ICAbbreviation reads it straight after
        /// printing.
        /// </summary>
        public static string myLeaguePosition = string.Empty;
        /// <summary>
        /// guiVenue through guiStatus describe the fixtures of one team; PrintKOResults also reuses
        /// guiStatus.
        /// </summary>
        public static System.Collections.Generic.List<string> guiVenue = new System.Collections.Generic.List<string>(); // fixtures
        public static System.Collections.Generic.List<string> guiOpponent = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiResult = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<int> guiKitId = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<string> guiMyGoals = new System.Collections.Generic.List<string>();
        /// <summary>
        /// 0 win, 1 loss, 2 draw, 3 no result yet.
        /// </summary>
        public static System.Collections.Generic.List<int> guiWDL = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> guiStatus = new System.Collections.Generic.List<int>();
        /// <summary>
        /// The guiKO lists are filled by PrintKOResults, with rounds listed from last to first.
        /// </summary>
        public static string guiKOTournamentName = string.Empty; // knockout fixtures
        /// <summary>
        /// Number of ties shown for each listed round.
        /// </summary>
        public static System.Collections.Generic.List<int> guiKOGames = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<string> guiKORoundName = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<int> guiKOTeam1Id = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> guiKOTeam2Id = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<string> guiKOTeam1 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiKOTeam2 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiKOISO1 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiKOISO2 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiKOAggResult = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiKOPenalties = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> guiKOMyGoals = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<int> guiKOLegs = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<string> guiKOPens = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<int> guiKOWDL = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> guiKOPensWDL = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<string> guiKOTotalgoals = new System.Collections.Generic.List<string>();
        /// <summary>
        /// The top scorer lists are filled in sorted order by the two top scorer Print methods.
        /// </summary>
        public static System.Collections.Generic.List<string> guiTopScorerClub = new System.Collections.Generic.List<string>(); // top goal scorer
        public static System.Collections.Generic.List<int> guiTopScorerGoals = new System.Collections.Generic.List<int>(); // top goal scorer
        public static System.Collections.Generic.List<string> guiTopScorerStriker = new System.Collections.Generic.List<string>(); // top goal scorer
        public static System.Collections.Generic.List<int> guiTopScorerKitId = new System.Collections.Generic.List<int>(); // top goal scorer
        public static System.Collections.Generic.List<string> guiTopScorerISO = new System.Collections.Generic.List<string>(); // top goal scorer
        public static System.Collections.Generic.List<bool> guiTopScorerMe = new System.Collections.Generic.List<bool>(); // top goal scorer
        /// <summary>
        /// 2 for the user's own entry, 1 for the striker of the user's team, 0 for others.
        /// </summary>
        public static System.Collections.Generic.List<int> guiTopScorerStyle = new System.Collections.Generic.List<int>(); // me=2
        public static string guiTopScorerCompetitionName = string.Empty;
        /// <summary>
        /// Career scorers read from the [SCORERS] section; SaveData does not write this list.
        /// </summary>
        public System.Collections.Generic.List<AlltimeStriker> alltimeStrikers = new System.Collections.Generic.List<AlltimeStriker>();
        /// <summary>
        /// One all-time scorer: name, International ID, goals and games played.
        /// </summary>
        public struct AlltimeStriker
        {
            public string striker;
            public int intid;
            public int goals;
            public int played;
            //
            public AlltimeStriker(string str, int id, int gls, int pld)
            {
                striker = str;
                intid = id;
                goals = gls;
                played = pld; // can be zero
            }
            /// <summary>
            /// Read-only view of intid.
            /// </summary>
            public int InternationalID
            {
                get { return intid; }
            }
        }

        // used for confederation qualifying to restrict printing of results to confederation
        // confed group limits, then confed name
        private int[,] groupLimits = new int[6, 2] { { 0, 3 }, { 4,11}, {12,12}, {13,16}, {17,20}, {21,21} };
        /// <summary>
        /// Each groupLimits row gives an inclusive first and last qualifying group index, and row i
        /// goes with confeds[i]. A group index such as 5 falls in row 1 (4 to 11), whose first
        /// group is 4. Only group indexes 0 to 21 fall inside a row.
        /// </summary>
        private string[] confeds = new string[6] { "CONCACAF", "UEFA", "CONMEBOL", "ASIA", "CAF", "OCEANIA" };

        //
        public Competition()
        {
            // Only resets the phase counters and wonCup; every array stays null until Initialise.
            gameWeekQ = 0;
            gameWeekT = 0;
            gameWeekKO = 0;
            wonCup = false;
        }

        // competitions are an ordered list
        public void SetArrayIndex(int idx)
        {
            arrayIndex = idx;
        }

        // load competition structure
        public void Initialise(string path)
        {
            int numberOfGroupGames = 0;
            gameWeekKO = 0;
            currentLeg = 0;
            string venueSel = string.Empty;
            // Carries the [LEGS] value of the current round into later tags. Within a round,
            // [LEGS] therefore has to come before [NUMBERTEAMS], [KNOCKOUT NAME], [KNOCKOUT NAMES]
            // and [VENUE].
            int numberOfLegsLocal = 0;
            int numberOfTeamsKO = 0;
            // Current knockout round, set directly by [ROUND]. Round numbers must lie in 0 to
            // [KNOCKOUT ROUNDS]-1.
            int koRndCtr = 0;
            // [LEAGUES] and [T-LEAGUES] set this to -1, and each group name tag adds one.
            // Per-group tags therefore apply to the group named most recently and must follow its
            // name tag.
            int leagueIdx = 0;
			string sLine = string.Empty;
			//
			// find the file required
			//
			TextAsset textAsset = Resources.Load(path) as TextAsset;
            StringReader reader = null; // for Mobile version
            reader = new StringReader(textAsset.text);
            //
            while ((sLine = reader.ReadLine()) != null)
            {
                // Each tag reads exactly the next line as its value. Unrecognised lines are
                // ignored, so blank lines and free text between sections pass through. A missing
                // value line gives null to int.Parse, which throws, and Initialise has no catch.
                if (sLine == "[TOURNAMENT NAME]")
                {
                    sLine = reader.ReadLine();
                    tournamentNameQ = sLine;
                }
                else if (sLine == "[SAVEFILE]")
                {
                    sLine = reader.ReadLine();
                    saveFilename = sLine;
                }
                else if (sLine == "[TOURNAMENT TYPE]")
                {
                    sLine = reader.ReadLine();
                    tournamentType = sLine;
                }
                else if (sLine == "[RANK]")
                {
                    sLine = reader.ReadLine();
                    // int.Parse throws on non-numeric text.
                    rank = int.Parse(sLine);
                }
                else if (sLine == "[PREFAB]")
                {
                    sLine = reader.ReadLine();
                    prefab = sLine;
                }
                else if (sLine == "[PNG]")
                {
                    sLine = reader.ReadLine();
                    png = int.Parse(sLine);
                }
                else if (sLine == "[TOURNAMENT CODE]")
                {
                    sLine = reader.ReadLine();
                    tournamentCode = sLine;
                }
                else if (sLine == "[LEAGUES]")
                {
                    // Reset so that the first [GROUPNAME] selects group 0.
                    leagueIdx = -1;
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    //
                    tableNamesQ = new string[n];
                    teamsQ = new int[n][];
                    fixturesTempQ = new int[n][][];
                    fixturesQ = new int[n][][];
                    fixtureWeekQ = new int[n][];
                    scoredQ = new int[n][][];
                    concededQ = new int[n][][];
                    myGoalsQ = new int[n][];
                    statusQ = new int[n][];
                    leagueTableQ = new int[n][][];
                    topGoalScorersQ = new int[n][];
                    numberOfLeaguesLengthQ = n;
                    numberOfQualifiersQ = new int[n];
                    numberOfWeeksLengthQ = new int[n];
                    numberOfTeamsInLeagueLengthQ = new int[n];
                }
                else if (sLine == "[QUALIFIERS]")
                {
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    // Applies to the group named last; before any [GROUPNAME], leagueIdx is -1 and
                    // this throws.
                    numberOfQualifiersQ[leagueIdx] = n;
                }
                else if (sLine == "[Q-XP]")
                {
                    sLine = reader.ReadLine();
                    qXP = int.Parse(sLine);
                }
                else if (sLine == "[GROUPNAME]")
                {
                    // Moves to the next group before storing its name.
                    leagueIdx++;
                    sLine = reader.ReadLine();
                    tableNamesQ[leagueIdx] = sLine;
                }
                else if (sLine == "[NUMBEROFTEAMSINGROUP]")
                {
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    // [NUMBEROFTEAMSINGROUP] must come before [WEEKS] for the same group, since
                    // [WEEKS] sizes its arrays from this count.
                    teamsQ[leagueIdx] = new int[n];
                    topGoalScorersQ[leagueIdx] = new int[n];
                    scoredQ[leagueIdx] = new int[n][];
                    concededQ[leagueIdx] = new int[n][];
                    leagueTableQ[leagueIdx] = new int[n][];
                    numberOfTeamsInLeagueLengthQ[leagueIdx] = n;
                }
                else if (sLine == "[WEEKS]")
                {
                    sLine = reader.ReadLine();
                    // The value line is week numbers separated by single spaces, one per round.
                    // For example, 0 2 4 gives three rounds played in weeks 0, 2 and 4, while
                    // weeks 1, 3 and 5 onward keep -1 fixtures and have no games. A doubled space
                    // yields an empty entry, which int.Parse rejects.
                    string[] t = sLine.Split(' ');
                    //
                    int m = t.GetLength(0);
                    numberOfGroupGames = t.GetLength(0);
                    // The scheduled grid always has MAX_GROUP_GAMES_QUALIFYING weeks filled with
                    // -1, so any week not named on the line has no games.
                    // MAX_GROUP_GAMES_QUALIFYING is static and sizes the week dimension of all Q
                    // result arrays.
                    fixturesQ[leagueIdx] = new int[MAX_GROUP_GAMES_QUALIFYING][];
                    for (int i = 0; i < MAX_GROUP_GAMES_QUALIFYING; i++)
                    {
                        fixturesQ[leagueIdx][i] = new int[numberOfTeamsInLeagueLengthQ[leagueIdx]];
                        for (int j = 0; j < numberOfTeamsInLeagueLengthQ[leagueIdx]; j++)
                        {
                            fixturesQ[leagueIdx][i][j] = -1;
                        }
                    }
                    // The compact rotation table has one row per listed round.
                    fixturesTempQ[leagueIdx] = new int[m][];
                    fixtureWeekQ[leagueIdx] = new int[m];
                    //
                    myGoalsQ[leagueIdx] = new int[MAX_GROUP_GAMES_QUALIFYING];
                    statusQ[leagueIdx] = new int[MAX_GROUP_GAMES_QUALIFYING];
                    //
                    for (int i = 0; i < numberOfGroupGames; i++)
                    {
                        fixturesTempQ[leagueIdx][i] = new int[numberOfTeamsInLeagueLengthQ[leagueIdx]];
                    }
                    for (int i = 0; i < m; i++)
                    {
                        fixtureWeekQ[leagueIdx][i] = int.Parse(t[i]);
                    }
                    // Every team starts with -1 for all weeks, meaning unplayed, and with a
                    // seven-column table row of zeros.
                    for (int i = 0; i < numberOfTeamsInLeagueLengthQ[leagueIdx]; i++)
                    {
                        teamsQ[leagueIdx][i] = 0;
                        scoredQ[leagueIdx][i] = new int[MAX_GROUP_GAMES_QUALIFYING];
                        concededQ[leagueIdx][i] = new int[MAX_GROUP_GAMES_QUALIFYING];
                        for (int j = 0; j < MAX_GROUP_GAMES_QUALIFYING; j++)
                        {
                            scoredQ[leagueIdx][i][j] = -1;
                            concededQ[leagueIdx][i][j] = -1;
                        }
                        leagueTableQ[leagueIdx][i] = new int[7];
                    }
                    // Later loops use this round count to build the rotations and place them into
                    // weeks.
                    numberOfWeeksLengthQ[leagueIdx] = numberOfGroupGames;
                }
                //
                else if (sLine == "[T-TOURNAMENT NAME]")
                {
                    // The tournament tags below mirror the qualifying ones, except that the team
                    // count per group is one shared value.
                    sLine = reader.ReadLine();
                    tournamentNameT = sLine;
                }
                else if (sLine == "[T-XP]")
                {
                    sLine = reader.ReadLine();
                    tableXP = int.Parse(sLine);
                }
                else if (sLine == "[T-LEAGUES]")
                {
                    leagueIdx = -1;
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    //
                    tableNamesT = new string[n];
                    teamsT = new int[n][];
                    fixturesTempT = new int[n][][];
                    fixturesT = new int[n][][];
                    fixtureWeekT = new int[n][];
                    scoredT = new int[n][][];
                    concededT = new int[n][][];
                    myGoalsT = new int[n][];
                    statusT = new int[n][];
                    leagueTableT = new int[n][][];
                    topGoalScorersT = new int[n][];
                    numberOfLeaguesLengthT = n;
                    numberOfQualifiersT = new int[n];
                    numberOfWeeksLengthT = new int[n];
                }
                else if (sLine == "[T-QUALIFIERS]")
                {
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    numberOfQualifiersT[leagueIdx] = n;
                }
                else if (sLine == "[T-GROUPNAME]")
                {
                    leagueIdx++;
                    sLine = reader.ReadLine();
                    tableNamesT[leagueIdx] = sLine;
                }
                else if (sLine == "[T-NUMBEROFTEAMSINGROUP]")
                {
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    teamsT[leagueIdx] = new int[n];
                    topGoalScorersT[leagueIdx] = new int[n];
                    scoredT[leagueIdx] = new int[n][];
                    concededT[leagueIdx] = new int[n][];
                    leagueTableT[leagueIdx] = new int[n][];
                    // Overwrites the shared count, so the group listed last sets the size used for
                    // every tournament group's fixtures, tables and swaps. Groups are therefore
                    // expected to share one size.
                    numberOfTeamsInLeagueLengthT = n;
                }
                else if (sLine == "[T-WEEKS]")
                {
                    sLine = reader.ReadLine();
                    string[] t = sLine.Split(' ');
                    //
                    int m = t.GetLength(0);
                    // Also stored in numberOfGroupGamesT, which SwapTeamIndex0Tournament uses as
                    // its week bound.
                    numberOfGroupGamesT = t.GetLength(0);
                    // Grid of MAX_GROUP_GAMES_TOURNAMENT weeks filled with -1.
                    fixturesT[leagueIdx] = new int[MAX_GROUP_GAMES_TOURNAMENT][];
                    for (int i = 0; i < MAX_GROUP_GAMES_TOURNAMENT; i++)
                    {
                        fixturesT[leagueIdx][i] = new int[numberOfTeamsInLeagueLengthT];
                        for (int j = 0; j < numberOfTeamsInLeagueLengthT; j++)
                        {
                            fixturesT[leagueIdx][i][j] = -1;
                        }
                    }
                    fixturesTempT[leagueIdx] = new int[m][];
                    fixtureWeekT[leagueIdx] = new int[m];
                    //
                    myGoalsT[leagueIdx] = new int[MAX_GROUP_GAMES_TOURNAMENT];
                    statusT[leagueIdx] = new int[MAX_GROUP_GAMES_TOURNAMENT];
                    //
                    for (int i = 0; i < numberOfGroupGamesT; i++)
                    {
                        fixturesTempT[leagueIdx][i] = new int[numberOfTeamsInLeagueLengthT];
                    }
                    for (int i = 0; i < m; i++)
                    {
                        fixtureWeekT[leagueIdx][i] = int.Parse(t[i]);
                    }
                    for (int i = 0; i < numberOfTeamsInLeagueLengthT; i++)
                    {
                        teamsT[leagueIdx][i] = 0;
                        scoredT[leagueIdx][i] = new int[MAX_GROUP_GAMES_TOURNAMENT];
                        concededT[leagueIdx][i] = new int[MAX_GROUP_GAMES_TOURNAMENT];
                        for (int j = 0; j < MAX_GROUP_GAMES_TOURNAMENT; j++)
                        {
                            scoredT[leagueIdx][i][j] = -1;
                            concededT[leagueIdx][i][j] = -1;
                        }
                        leagueTableT[leagueIdx][i] = new int[7];
                    }
                    numberOfWeeksLengthT[leagueIdx] = numberOfGroupGamesT;
                }
                //
                else if (sLine == "[KNOCKOUT ROUNDS]")
                {
                    // Allocates the per-round arrays; the per-team and per-leg inner arrays come
                    // from [NUMBERTEAMS].
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    koXP = new int[n];
                    koRoundNames = new string[n][];
                    koRoundNamesShort = new string[n][];
                    koTeams = new int[n][];
                    koFixtures = new int[n][];
                    koScored = new int[n][][];
                    koConceded = new int[n][][];
                    koPenalties = new int[n][];
                    myKOGoals = new int[n][];
                    koStatus = new int[n][];
                    koVenue = new int[n][];
                    koTopGoalScorers = new int[n][];
                    koDrawType = new string[n];
                    numberOfKnockoutRounds = n;
                    numberOfKOTeams = new int[n];
                    numberOfLegs = new int[n];
                }
                else if (sLine == "[ROUND]")
                {
                    sLine = reader.ReadLine();
                    // Rounds can appear in any order, since the index is read rather than counted.
                    koRndCtr = int.Parse(sLine);
                }
                else if (sLine == "[KO-XP]")
                {
                    sLine = reader.ReadLine();
                    // Needs [KNOCKOUT ROUNDS] to have allocated koXP first.
                    koXP[koRndCtr] = int.Parse(sLine);
                }
                else if (sLine == "[LEGS]")
                {
                    sLine = reader.ReadLine();
                    // Kept in a local because [NUMBERTEAMS], the name tags and [VENUE] size or
                    // fill per-leg arrays from it.
                    numberOfLegsLocal = int.Parse(sLine);
                    numberOfLegs[koRndCtr] = numberOfLegsLocal;
                }
                else if (sLine == "[NUMBERTEAMS]")
                {
                    sLine = reader.ReadLine();
                    numberOfTeamsKO = int.Parse(sLine);
                    // Names, the user's goals, status and venue get one entry per leg; scores get
                    // one leg array per team.
                    koRoundNames[koRndCtr] = new string[numberOfLegsLocal];
                    koRoundNamesShort[koRndCtr] = new string[numberOfLegsLocal];
                    koTeams[koRndCtr] = new int[numberOfTeamsKO];
                    koFixtures[koRndCtr] = new int[numberOfTeamsKO];
                    koScored[koRndCtr] = new int[numberOfTeamsKO][];
                    koConceded[koRndCtr] = new int[numberOfTeamsKO][];
                    koPenalties[koRndCtr] = new int[numberOfTeamsKO];
                    koTopGoalScorers[koRndCtr] = new int[numberOfTeamsKO];
                    myKOGoals[koRndCtr] = new int[numberOfLegsLocal];
                    koStatus[koRndCtr] = new int[numberOfLegsLocal];
                    for (int i = 0; i < numberOfTeamsKO; i++)
                    {
                        koScored[koRndCtr][i] = new int[numberOfLegsLocal];
                        koConceded[koRndCtr][i] = new int[numberOfLegsLocal];
                        // Zero here; LoadTeamsKnockout later sets each round's entries to 0..n-1.
                        koFixtures[koRndCtr][i] = 0;
                    }
                    // Venue entries default to 0 when no [VENUE] tag follows, or when its value is
                    // neither NEUTRAL nor RANDOM.
                    koVenue[koRndCtr] = new int[numberOfLegsLocal];
                    numberOfKOTeams[koRndCtr] = numberOfTeamsKO;
                }
                else if (sLine == "[KNOCKOUT TOURNAMENT NAME]")
                {
                    sLine = reader.ReadLine();
                    knockoutTournamentName = sLine;
                }
                else if (sLine == "[KNOCKOUT NAME]")
                {
                    for (int i = 0; i < numberOfLegsLocal; i++)
                    {
                        sLine = reader.ReadLine();
                        koRoundNames[koRndCtr][i] = sLine;
                    }
                }
                else if (sLine == "[KNOCKOUT NAMES]")
                {
                    for (int i = 0; i < numberOfLegsLocal; i++)
                    {
                        sLine = reader.ReadLine();
                        koRoundNamesShort[koRndCtr][i] = sLine;
                    }
                }
                else if (sLine == "[VENUE]")
                {
                    sLine = reader.ReadLine();
                    venueSel = sLine;
                    if (venueSel == "NEUTRAL")
                    {
                        // NEUTRAL writes only leg 0.
                        koVenue[koRndCtr][0] = 2;
                    }
                    else if (venueSel == "RANDOM")
                    {
                        // The integer overload of Random.Range excludes the upper bound, so leg 0
                        // gets 0 or 1 and leg 1 the other value. Index 1 is written, so RANDOM
                        // needs a round with two legs.
                        koVenue[koRndCtr][0] = Random.Range(0, 2);
                        if (koVenue[koRndCtr][0] == 0)
                        {
                            koVenue[koRndCtr][1] = 1;
                        }
                        else
                        {
                            koVenue[koRndCtr][1] = 0;
                        }
                    }
                }
                else if (sLine == "[DRAW TYPE]")
                {
                    sLine = reader.ReadLine();
                    koDrawType[koRndCtr] = sLine;
                }
                else if (sLine == "[WINNERS]") // previous results
                {
                    // Section format: a count line, then one line per final as
                    // winner;runnerUp;score;pens. A line with fewer than four fields makes t[3]
                    // throw.
                    prevFinals.Clear();
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    for (int i = 0; i < n; i++)
                    {
                        sLine = reader.ReadLine();
                        string[] t = sLine.Split(';');
                        FinalDef fd = new FinalDef(int.Parse(t[0]), int.Parse(t[1]), t[2], t[3]);
                        prevFinals.Add(fd);
                    }
                }
                else if (sLine == "[SCORERS]") // previous results
                {
                    // Section format: a count line, then name;id;goals per line, with an optional
                    // fourth field for games played that defaults to 0. Lines with fewer than
                    // three fields throw.
                    alltimeStrikers.Clear();
                    sLine = reader.ReadLine();
                    int n = int.Parse(sLine);
                    for (int i = 0; i < n; i++)
                    {
                        sLine = reader.ReadLine();
                        string[] t = sLine.Split(';');
                        if (t.Length == 4)
                        {
                            AlltimeStriker ats = new AlltimeStriker(t[0], int.Parse(t[1]), int.Parse(t[2]), int.Parse(t[3]));
                            alltimeStrikers.Add(ats);
                        }
                        else             // if played not available
                        {
                            AlltimeStriker ats = new AlltimeStriker(t[0], int.Parse(t[1]), int.Parse(t[2]), 0);
                            alltimeStrikers.Add(ats);
                        }
                    }
                }

            }
            // Parsing is complete; the remaining steps build fixtures from the parsed sizes.
            reader.Dispose();
            //
            // qualifying groups
            for (int cLeague = 0; cLeague < numberOfLeaguesLengthQ; cLeague++)
            {
                // Round 0 of each group lists the slots in order, so position p holds slot p.
                for (int i = numberOfTeamsInLeagueLengthQ[cLeague], j = 0; j < i; j++)
                {
                    fixturesTempQ[cLeague][0][j] = j;
                }
            }
            // tournament groups
            for (int cLeague = 0; cLeague < numberOfLeaguesLengthT; cLeague++)
            {
                for (int i = numberOfTeamsInLeagueLengthT, j = 0; j < i; j++)
                {
                    fixturesTempT[cLeague][0][j] = j;
                }
            }

            // qualifying
            for (int cLeague = 0; cLeague < numberOfLeaguesLengthQ; cLeague++)
            {
                // Circle-method rotation starting at round 1. Each round copies the previous one,
                // keeps position 0 fixed and shifts positions 1..n-1 one step right, with the last
                // wrapping to position 1. With 4 teams the rounds are [0,1,2,3], [0,3,1,2],
                // [0,2,3,1], giving pairings 0-3 1-2, then 0-2 3-1, then 0-1 2-3, so each pair
                // meets once. With more than n-1 rounds the cycle repeats.
                for (int w = numberOfWeeksLengthQ[cLeague], d = 1; d < w; d++)
                {
                    int n = numberOfTeamsInLeagueLengthQ[cLeague];
                    for (int i = 0; i < n; i++)
                    {
                        fixturesTempQ[cLeague][d][i] = fixturesTempQ[cLeague][d - 1][i];
                    }
                    int last = n - 1;
                    int tmp = fixturesTempQ[cLeague][d][last];
                    for (int i = last; i > 1; i--)
                    {
                        fixturesTempQ[cLeague][d][i] = fixturesTempQ[cLeague][d][i - 1];
                    }
                    // The value shifted off the end re-enters at position 1, so position 0, and
                    // with it slot 0, never moves.
                    fixturesTempQ[cLeague][d][1] = tmp;
                }
            }
            // group competition
            for (int cLeague = 0; cLeague < numberOfLeaguesLengthT; cLeague++)
            {
                // Same rotation for the tournament groups, using the shared team count.
                for (int w = numberOfWeeksLengthT[cLeague], d = 1; d < w; d++)
                {
                    int n = numberOfTeamsInLeagueLengthT;
                    for (int i = 0; i < n; i++)
                    {
                        fixturesTempT[cLeague][d][i] = fixturesTempT[cLeague][d - 1][i];
                    }
                    //

                    int last = n - 1;
                    int tmp = fixturesTempT[cLeague][d][last];
                    for (int i = last; i > 1; i--)
                    {
                        fixturesTempT[cLeague][d][i] = fixturesTempT[cLeague][d][i - 1];
                    }
                    fixturesTempT[cLeague][d][1] = tmp;
                }
            }

            // qualifying
            for (int cLeague = 0; cLeague < numberOfLeaguesLengthQ; cLeague++)
            {
                for (int w = numberOfWeeksLengthQ[cLeague], j = 0; j < w; j++)
                {
                    // Copies compact round j into the week named by fixtureWeekQ[group][j]; a week
                    // number at or above MAX_GROUP_GAMES_QUALIFYING throws here.
                    int week = fixtureWeekQ[cLeague][j];
                    int n = numberOfTeamsInLeagueLengthQ[cLeague];
                    for (int i = 0; i < n; i++)
                    {
                        fixturesQ[cLeague][week][i] = fixturesTempQ[cLeague][j][i];
                    }
                }
            }
            // group competition
            for (int cLeague = 0; cLeague < numberOfLeaguesLengthT; cLeague++)
            {
                for (int w = numberOfWeeksLengthT[cLeague], j = 0; j < w; j++)
                {
                    int week = fixtureWeekT[cLeague][j];
                    int n = numberOfTeamsInLeagueLengthT;
                    for (int i = 0; i < n; i++)
                    {
                        fixturesT[cLeague][week][i] = fixturesTempT[cLeague][j][i];
                    }
                }
            }
            // ClearResults resets counters, results and scorer totals; ClearLeagueTableData then
            // zeroes the team slots and table rows. A fresh Initialise therefore leaves no teams
            // placed.
            ClearResults();
            ClearLeagueTableData();
            //
        }

        //
        public string TournamentCode
        {
            // Read-only access to tournamentCode.
            get { return tournamentCode; }
        }

        /// <summary>
        /// Linear search of one qualifying group; returns the slot holding intId, or -1 when no
        /// slot does.
        /// </summary>
        public int FindIntIdIndexInLeagueQualifying(int league, int intId)
        {
            for (int i = 0; i < numberOfTeamsInLeagueLengthQ[league]; i++)
            {
                if (intId == teamsQ[league][i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Linear search of one tournament group; returns the slot index, or 0 when no slot holds
        /// intId.
        /// </summary>
        public int FindTeamIdIndexInLeagueTournament(int league, int intId)
        {
            for (int i = 0; i < numberOfTeamsInLeagueLengthT; i++)
            {
                if (intId == teamsT[league][i])
                {
                    return i;
                }
            }
            return 0;
        }

        //
        // multiple confeds (two confeds at this level) 
        // dual is IDs after confederation qualifying (each tournament has 2 x number of allocated teams)
        //
        public void LoadTeamsQualifyingByGroup(int[] IDs, int numElements, int group, System.Collections.Generic.List<International> internationalTeams)
        {
            // Fills one qualifying group from the first numElements IDs in random order. The
            // shuffled list is kept in teamIDs, and IDs beyond the group size go no further. Fewer
            // IDs than the group size makes teamIDs[ctr] throw.
            System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
            for (int i = 0; i < numElements; i++)
            {
                ids.Add(IDs[i]);
            }
            // Shuffles with ids.Count*100 random pair swaps; a and b may be equal, which leaves
            // the list unchanged for that step.
            for (int i = 0; i < ids.Count * 100; i++)
            {
                int a = Random.Range(0, ids.Count);
                int b = Random.Range(0, ids.Count);
                int tmp = ids[a];
                ids[a] = ids[b];
                ids[b] = tmp;
            }
            //
            teamIDs.Clear();
            for (int i = 0; i < ids.Count; i++)
            {
                teamIDs.Add(ids[i]);
            }
            int ctr = 0;
            // Slot c receives the c-th shuffled ID.
            for (int w = numberOfTeamsInLeagueLengthQ[group], c = 0; c < w; c++)
            {
                teamsQ[group][c] = teamIDs[ctr];
                ctr++;
            }
        }

        //
        // methodically load the teams into the table - teams are sorted in strength before starting
        // allotment ensures number in each group is the same
        // numbergroups normally 1 but for seeded, each group is 1->World Cup 2->Euro Cup
        public void LoadTeamsQualifyingSeeded(int[] IDs, int numElements, int groupBegin, int numberGroups, System.Collections.Generic.List<International> internationalTeams)
        {
            // Pot draw for groups groupBegin to groupBegin+numberGroups-1. Teams are sorted by
            // InternationalTeamDelegate.Compare and then split into pots of numberGroups
            // consecutive teams, one pot per slot, so each group receives one team from every pot.
            // numElements must be at least the team count times numberGroups.
            System.Collections.Generic.List<International> intSort = new System.Collections.Generic.List<International>();
            // build a list of international teams
            for (int i = 0; i < numElements; i++)
            {
                intSort.Add(internationalTeams[IDs[i]]);
            }
            // sort them by relative strength
            intSort.Sort(InternationalTeamDelegate.Compare);
            //
            teamIDs.Clear();
            int ctr = 0;
            // Every group in the range is filled using the first group's team count.
            int number = numberOfTeamsInLeagueLengthQ[groupBegin]; // usually 4
            for (int i = 0; i < number; i++)
            {
                // Pot i holds sorted entries i*numberGroups to i*numberGroups+numberGroups-1 and
                // is shuffled, so which group gets which member of the pot is random.
                System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
                for (int j = 0; j < numberGroups; j++)
                {
                    ids.Add(intSort[ctr].internationalID);
                    ctr++;
                }
                for (int j = 0; j < ids.Count * 100; j++)
                {
                    int a = Random.Range(0, ids.Count);
                    int b = Random.Range(0, ids.Count);
                    int tmp = ids[a];
                    ids[a] = ids[b];
                    ids[b] = tmp;
                }
                for (int j = 0; j < ids.Count; j++)
                {
                    teamIDs.Add(ids[j]);
                }
            }
            // allot to groups
            ctr = 0;
            // Pot i goes to slot i of each group in turn. With 2 groups and 8 teams, the first
            // group gets teamIDs entries 0, 2, 4 and 6, and the second gets 1, 3, 5 and 7.
            for (int i = 0; i < number; i++)
            {
                for (int j = groupBegin; j < groupBegin + numberGroups; j++)
                {
                    teamsQ[j][i] = teamIDs[ctr];
                    ctr++;
                }
            }
            // 100 random swaps per group move teams off their pot-ordered slots, so the strongest
            // team does not stay fixed at slot 0.
            for (int j = groupBegin; j < groupBegin + numberGroups; j++)
            {
                for (int i = 0; i < 100; i++)
                {
                    int a = Random.Range(0, numberOfTeamsInLeagueLengthQ[j]);
                    int b = Random.Range(0, numberOfTeamsInLeagueLengthQ[j]);
                    int tmp = teamsQ[j][a];
                    teamsQ[j][a] = teamsQ[j][b];
                    teamsQ[j][b] = tmp;
                }
            }
            for (int j = groupBegin; j < groupBegin + numberGroups; j++)
            {
                string str = string.Empty;
                for (int i = 0; i < numberOfTeamsInLeagueLengthQ[j]; i++)
                {
                    str += internationalTeams[teamsQ[j][i]].Country + " ";
                }
            }
            intSort.Clear();
        }

        //
        // used only in Tournament round
        //
        public void LoadTournamentQualifyingInternational(System.Collections.Generic.List<int> tournamentQ, System.Collections.Generic.List<International> internationalTeams, Career myCareer)
        {
            // build a list of international teams
            System.Collections.Generic.List<International> intSort = new System.Collections.Generic.List<International>();
            // Draws the tournament groups from the qualifiers in tournamentQ. The first
            // groups-times-teams-per-group entries are sorted by strength, split into pots of one
            // team per group, shuffled within each pot and dealt so each group gets one team from
            // every pot. tournamentQ needs at least that many entries.
            string str = string.Empty;
            for (int i = 0; i < (numberOfLeaguesLengthT * numberOfTeamsInLeagueLengthT); i++)
            {
                intSort.Add(internationalTeams[tournamentQ[i]]);
                str += internationalTeams[tournamentQ[i]].Country + " ";
            }
            // sort them by relative strength
            intSort.Sort(InternationalTeamDelegate.Compare);
            //
            teamIDs.Clear();
            int ctr = 0;
            for (int i = 0; i < numberOfTeamsInLeagueLengthT; i++)
            {
                System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
                for (int j = 0; j < numberOfLeaguesLengthT; j++)
                {
                    ids.Add(intSort[ctr].internationalID);
                    ctr++;
                }
                for (int j = 0; j < ids.Count * 100; j++)
                {
                    int a = Random.Range(0, ids.Count);
                    int b = Random.Range(0, ids.Count);
                    int tmp = ids[a];
                    ids[a] = ids[b];
                    ids[b] = tmp;
                }
                for (int j = 0; j < ids.Count; j++)
                {
                    teamIDs.Add(ids[j]);
                }
            }
            //
            // now build a tournament competition out of the list of international teams
            //
            for (int i = 0; i < numberOfLeaguesLengthT; i++)
            {
                // Every slot is emptied before dealing, so nothing from an earlier draw remains.
                for (int j = 0; j < numberOfTeamsInLeagueLengthT; j++)
                {
                    teamsT[i][j] = 0;
                }
            }
            ctr = 0;
            // Pot i supplies slot i of every group, taking consecutive teamIDs entries.
            for (int i = 0; i < numberOfTeamsInLeagueLengthT; i++)
            {
                for (int j = 0; j < numberOfLeaguesLengthT; j++)
                {
                    teamsT[j][i] = teamIDs[ctr];
                    ctr++;
                }
            }
            for (int j = 0; j < numberOfLeaguesLengthT; j++)
            {
                string tmp = string.Empty;
                for (int i = 0; i < numberOfTeamsInLeagueLengthT; i++)
                {
                    tmp += internationalTeams[teamsT[j][i]].Country + " ";
                }
            }
            intSort.Clear();
            // Restarts the group-stage week counter for the newly drawn groups.
            gameWeekT = 0;
        }

        //
        // national team in competition
        //
        public bool InCompetitionQualifying(int intID)
        {
            // Scans every qualifying group slot and returns false when Initialise has not run,
            // since teamsQ is then null. The scan continues after a match, and the result is true
            // when any slot holds intID.
            bool inComp = false;
            if (teamsQ != null)
            {
                for (int i = 0; i < teamsQ.GetLength(0); i++)
                {
                    for (int j = 0; j < teamsQ[i].GetLength(0); j++)
                    {
                        if (teamsQ[i][j] == intID)
                        {
                            inComp = true;
                        }
                    }
                }
            }
            return inComp;
        }

        //
        // team in qualifying in specific confederation, allows in comp qualification display per confed
        //
        public bool InCompetitionQualifyingSpecific(int intID, int league)
        {
            // Restricts the scan to one group; league must be a valid group index once teamsQ
            // exists.
            bool inComp = false;
            if (teamsQ != null)
            {
                for (int j = 0; j < teamsQ[league].GetLength(0); j++)
                {
                    if (teamsQ[league][j] == intID)
                    {
                        inComp = true;
                    }
                }
            }
            return inComp;
        }

        //
        // national team in competition
        //
        public bool InCompetitionTournament(int intID)
        {
            // True when any tournament group slot holds intID.
            bool inComp = false;
            if (teamsT != null)
            {
                for (int i = 0; i < teamsT.GetLength(0); i++)
                {
                    for (int j = 0; j < teamsT[i].GetLength(0); j++)
                    {
                        if (teamsT[i][j] == intID)
                        {
                            inComp = true;
                        }
                    }
                }
            }
            return inComp;
        }

        //
        // team in qualifying in specific confederation, allows in comp qualification display per confed
        //
        public bool InCompetitionTournamentSpecific(int intID, int league)
        {
            bool inComp = false;
            if (teamsT != null)
            {
                for (int j = 0; j < teamsT[league].GetLength(0); j++)
                {
                    if (teamsT[league][j] == intID)
                    {
                        inComp = true;
                    }
                }
            }
            return inComp;
        }

        //
        // national team in knockout competition (will never be true if just starting)
        //
        public bool InCompetitionKO(int intID)
        {
            // True when any slot of any knockout round holds intID, including rounds the team has
            // already left.
            bool inComp = false;
            if (koTeams != null)
            {
                for (int i = 0; i < koTeams.GetLength(0); i++)
                {
                    for (int j = 0; j < koTeams[i].GetLength(0); j++)
                    {
                        if (koTeams[i][j] == intID)
                        {
                            inComp = true;
                        }
                    }
                }
            }
            return inComp;
        }

        // am I still playing in the knockout stage?
        public bool AliveInKO(int intID)
        {
            // Unlike InCompetitionKO, only the current round's slots are checked, so a team
            // knocked out earlier gets false. Once gameWeekKO passes the last round, the answer is
            // false for every team.
            bool alive = false;
            if (gameWeekKO >= koTeams.GetLength(0)) // out of the competition
            {
                return false;
            }
            if (koTeams != null)
            {
                for (int j = 0; j < koTeams[gameWeekKO].GetLength(0); j++)
                {
                    if (koTeams[gameWeekKO][j] == intID)
                    {
                        alive = true;
                    }
                }
            }
            return alive;
        }

        //
        // upcoming qualifying
        //
        public bool UpcomingQualifyingGame(int myIntID, int icQ, ref int tm2, ref string matchAbbv,
                                            ref string score, ref string mygoals, ref int style,
                                            ref int status, ref int iMyGoals)
        {
            // Returns false for weeks beyond capacity, and for weeks where the user's group has no
            // fixture or the user is not at position 0. On success tm2 is the opponent at the last
            // position and style is 0 for a win, 1 for a loss, 2 for a draw or 3 for unplayed.
            // mygoals is the bracketed goal count or empty.
            if (icQ >= MAX_GROUP_GAMES_QUALIFYING)
            {
                return false;
            }

            // Only the user's group can match, because the check also requires cLeague to equal
            // myLeagueQualifying.
            for (int cLeague = 0; cLeague < numberOfLeaguesLengthQ; cLeague++)
            {
                // Position 0 holds slot 0, where SwapTeamIndex0Qualifying places the user.
                int index1 = fixturesQ[cLeague][icQ][0];
                if (index1 != -1)
                {
                    int intID = teamsQ[cLeague][index1];
                    if (cLeague == myLeagueQualifying && intID == myIntID)
                    {
                        int n = numberOfTeamsInLeagueLengthQ[myLeagueQualifying];
                        int last = n - 1;
                        int index2 = fixturesQ[cLeague][icQ][last];
                        tm2 = teamsQ[cLeague][index2];
                        // Qualifying abbreviations add Q after the code; group game abbreviations
                        // in UpcomingGroupGame do not.
                        matchAbbv = tournamentCode + "Q " + Localization.Get(tableNamesQ[myLeagueQualifying]);
                        // A scored value of -1 marks the week as unplayed, which gives style 3 and
                        // an empty score.
                        if (scoredQ[cLeague][index1][icQ] > -1)
                        {
                            score = scoredQ[cLeague][index1][icQ] + "-" + concededQ[cLeague][index1][icQ];
                            if (scoredQ[cLeague][index1][icQ] > concededQ[cLeague][index1][icQ])
                            {
                                style = 0;
                            }
                            else if (scoredQ[cLeague][index1][icQ] < concededQ[cLeague][index1][icQ])
                            {
                                style = 1;
                            }
                            else if (scoredQ[cLeague][index1][icQ] == concededQ[cLeague][index1][icQ])
                            {
                                style = 2;
                            }
                            else
                            {
                                style = 3;
                            }
                        }
                        else
                        {
                            score = string.Empty;
                            style = 3;
                        }
                        // Status comes from statusQ for the same week.
                        status = statusQ[cLeague][icQ];
                        if (myGoalsQ[cLeague][icQ] > 0)
                        {
                            mygoals = "(" + myGoalsQ[cLeague][icQ] + ")";
                        }
                        else
                        {
                            mygoals = string.Empty;
                        }
                        // The raw count is returned even when it is 0.
                        iMyGoals = myGoalsQ[cLeague][icQ];
                        return true;
                    }
                }
            }
            return false;
        }

        //
        // upcoming group
        //
        public bool UpcomingGroupGame(int myIntID, int wcQ, ref int tm2, ref string matchAbbv,
                                            ref string score, ref string mygoals, ref int style,
                                            ref int status, ref int iMygoals)
        {
            // Same lookup as UpcomingQualifyingGame for the tournament groups, bounded by
            // MAX_GROUP_GAMES_TOURNAMENT and driven by the week passed in.
            if (wcQ >= MAX_GROUP_GAMES_TOURNAMENT)
            {
                return false;
            }

            for (int cLeague = 0; cLeague < numberOfLeaguesLengthT; cLeague++)
            {
                int index1 = fixturesT[cLeague][wcQ][0];
                if (index1 != -1)
                {
                    int intID = teamsT[cLeague][index1];
                    if (cLeague == myLeagueTournament && intID == myIntID)
                    {
                        int n = numberOfTeamsInLeagueLengthT;
                        int last = n - 1;
                        int index2 = fixturesT[cLeague][wcQ][last];
                        tm2 = teamsT[cLeague][index2];
                        // Group game abbreviations use the code, a space and the localized group
                        // name.
                        matchAbbv = tournamentCode + " " + Localization.Get(tableNamesT[myLeagueTournament]);
                        if (scoredT[cLeague][index1][wcQ] > -1)
                        {
                            score = scoredT[cLeague][index1][wcQ] + "-" + concededT[cLeague][index1][wcQ];
                            if (scoredT[cLeague][index1][wcQ] > concededT[cLeague][index1][wcQ])
                            {
                                style = 0;
                            }
                            else if (scoredT[cLeague][index1][wcQ] < concededT[cLeague][index1][wcQ])
                            {
                                style = 1;
                            }
                            else if (scoredT[cLeague][index1][wcQ] == concededT[cLeague][index1][wcQ])
                            {
                                style = 2;
                            }
                            else
                            {
                                style = 3;
                            }
                        }
                        else
                        {
                            score = string.Empty;
                            style = 3;
                        }
                        status = statusT[cLeague][wcQ];
                        if (myGoalsT[cLeague][wcQ] > 0)
                        {
                            mygoals = "(" + myGoalsT[cLeague][wcQ] + ")";
                        }
                        else
                        {
                            mygoals = string.Empty;
                        }
                        iMygoals = myGoalsT[cLeague][wcQ];
                        return true;
                    }
                }
            }
            return false;
        }

        //
        // upcoming knockout
        //
        public bool UpcomingKOGame(int myIntID, int wcKO, ref int tm2, ref string matchAbbv,
                                            ref string score, ref string mygoals, ref int style,
                                            ref int status, ref string pens, ref int iMygoals)
        {
            // Returns false past the last round, or when the user was never in a tournament group.
            // When the user is at slot 0 of round wcKO it reports leg 0 of that tie. Otherwise it
            // returns true with tm2 set to -1, so the caller can tell the round exists but the
            // user has no tie at position 0.
            if (wcKO >= numberOfKnockoutRounds)
            {
                return false;
            }
            if (!InCompetitionTournament(myIntID))
            {
                return false;
            }
            // koFixtures holds 0..n-1, so this is normally slot 0.
            int index1 = koFixtures[wcKO][0];
            if (index1 != -1)
            {
                int intID = koTeams[wcKO][index1];
                if (intID == myIntID)
                {
                    int n = numberOfKOTeams[wcKO];
                    int last = n - 1;
                    int index2 = koFixtures[wcKO][last];
                    tm2 = koTeams[wcKO][index2];
                    // Only leg 0 values are reported, whatever the current leg.
                    matchAbbv = tournamentCode + " " + Localization.Get(koRoundNamesShort[wcKO][0]);
                    if (koScored[wcKO][index1][0] > -1)
                    {
                        score = koScored[wcKO][index1][0] + "-" + koConceded[wcKO][index1][0];
                        if (koScored[wcKO][index1][0] > koConceded[wcKO][index1][0])
                        {
                            style = 0;
                        }
                        else if (koScored[wcKO][index1][0] < koConceded[wcKO][index1][0])
                        {
                            style = 1;
                        }
                        else if (koScored[wcKO][index1][0] == koConceded[wcKO][index1][0])
                        {
                            style = 2;
                        }
                        else
                        {
                            style = 3;
                        }
                    }
                    else
                    {
                        score = string.Empty;
                        style = 3;
                    }
                    status = koStatus[wcKO][0];
                    if (myKOGoals[wcKO][0] > 0)
                    {
                        mygoals = "(" + myKOGoals[wcKO][0] + ")";
                    }
                    else
                    {
                        mygoals = string.Empty;
                    }
                    iMygoals = myKOGoals[wcKO][0];
                    // pens shows both slots' shoot-out scores when slot index1 has a shoot-out
                    // score above 0.
                    if (koPenalties[wcKO][index1] > 0)
                    {
                        pens = koPenalties[wcKO][index1] + "-" + koPenalties[wcKO][index2];
                    }
                    else
                    {
                        pens = string.Empty;
                    }
                    return true;
                }
                else
                {
                    // ensure only shows next game in knockout stage
                    tm2 = -1; //
                    // matchAbbv still names the round so the caller can label it.
                    matchAbbv = tournamentCode + " " + Localization.Get(koRoundNamesShort[wcKO][0]);
                    return true;
                }
            }
            return false;
        }

        //
        //
        public bool SkipQualifyingGame(int myIntID)
        {
            // True when the current week has no user match: past capacity, after the draw has set
            // gameWeekQ to 999, or when position 0 of the user's group holds another team or no
            // fixture.
            if (gameWeekQ >= MAX_GROUP_GAMES_QUALIFYING)
            {
                return true;
            }

            for (int cLeague = 0; cLeague < numberOfLeaguesLengthQ; cLeague++)
            {
                // Position 0 of the week holds slot 0, where the user is placed.
                int index1 = fixturesQ[cLeague][gameWeekQ][0];
                if (index1 != -1)
                {
                    int intID = teamsQ[cLeague][index1];
                    if (cLeague == myLeagueQualifying && intID == myIntID)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        //
        //
        public bool SkipGroupGame(int myIntID)
        {
            // Same test for the tournament groups. gameWeekT is 999 once the group stage ends, so
            // the result is true from then on.
            if (gameWeekT >= MAX_GROUP_GAMES_TOURNAMENT)
            {
                return true;
            }

            for (int cLeague = 0; cLeague < numberOfLeaguesLengthT; cLeague++)
            {
                int index1 = fixturesT[cLeague][gameWeekT][0];
                if (index1 != -1)
                {
                    int intID = teamsT[cLeague][index1];
                    if (cLeague == myLeagueTournament && intID == myIntID)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        //
        //
        public bool SkipKOGame(int myIntID)
        {
            // True when the knockout phase is over or slot 0 of the current round is not the user.
            // Only slot 0 is checked. This relies on SwapTeamIndex0Knockout, and on ProcessKO
            // writing the winner of tie 0 into the next round's slot 0.
            if (gameWeekKO >= numberOfKnockoutRounds)
            {
                return true;
            }
            // The fixture at position 0 is read only to test for -1; the team is then read from
            // slot 0.
            int index1 = koFixtures[gameWeekKO][0];
            if (index1 != -1)
            {
                int intID = koTeams[gameWeekKO][0];
                if (intID == myIntID)
                {
                    return false;
                }
            }
            return true;
        }
        //
        // match being played now
        //
        /// <summary>
        /// Provided with int ID, country  is determined and placed in static variable, to use as abbreviation.
        /// Only one of the games (qualifying, group, knockout) can exist at a time
        /// </summary>
        /// <param name="fednbr">fednbr </param>
        /// <param name="intid">intid </param>
        /// <param name="intTeams">Int teams </param>
        /// <param name="myfed">Myfed </param>
        /// <param name="myCareer">My career </param>
        /// <param name="proLicense">Pro license </param>
        public void ICAbbreviation(int fednbr, int intid, System.Collections.Generic.List<International> intTeams, int myfed, Career myCareer, ProLicense proLicense)
        {
            // Builds the season record entry for this competition. Phases are checked in order and
            // each later match overwrites competitionType and str, so the knockout phase wins over
            // the tournament groups, which win over qualifying, and wonCup overrides them all.
            // round is -1 for the group phases.
            string competitionType = string.Empty;
            string str = string.Empty;
            bool iswc = false;
            bool isfa = false;
            bool isqual = false;
            int round = 0;
            int maxknockout = -1;
            //
            // qualifying phase, select using competitionQualifying, intid
            //
            if (InCompetitionQualifying(intid))
            {
                // Called for its side effect on myLeaguePosition; it also refills the static table
                // lists.
                PrintLeagueTableQualifying(fednbr, myLeagueQualifying, intid, intTeams, proLicense);
                competitionType = TournamentCode + "Q";
                str = myLeaguePosition;
                isqual = true;
                round = -1;
                maxknockout = -1;
            }
            //
            // group round, select using competitionTournament, intid, wc=true
            //
            if (InCompetitionTournament(intid))
            {
                // Printing the tournament table also sets myLeaguePosition, replacing the
                // qualifying position read above.
                PrintLeagueTableTournament(fednbr, myLeagueTournament, intid, intTeams, proLicense);
                competitionType = TournamentCode;
                str = myLeaguePosition;
                isfa = true;
                round = -1;
                maxknockout = -1;
            }
            //
            // wc last 32, select using competitionKO, intid output wc=false
            //
            if (InCompetitionKO(intid))
            {
                bool found = false;
                maxknockout = numberOfKnockoutRounds; // default, assume won competition
                iswc = true;
                // If the user is at slot 0 of the current round, str becomes that round's short
                // name for the current leg.
                if (gameWeekKO < numberOfKnockoutRounds)
                {
                    if (koTeams[gameWeekKO][0] == intid)
                    {
                        found = true;
                        competitionType = TournamentCode;
                        str = Localization.Get(koRoundNamesShort[gameWeekKO][currentLeg]);
                        round = gameWeekKO;
                    }
                }
                // Otherwise every round where the user sits at slot 0 is visited and the last one
                // wins, giving Exit plus that round's short name. With no such round,
                // competitionType and str keep the values the group phases set.
                if (!found)
                {
                    for (int i = 0; i < numberOfKnockoutRounds; i++)
                    {
                        if (koTeams[i][0] == intid)
                        {
                            competitionType = TournamentCode;
                            str = Localization.Get("Exit") + " - " + Localization.Get(koRoundNamesShort[i][currentLeg]);
                            round = i;
                        }
                    }
                }
            }
            //
            // will also be true
            //
            if (wonCup)
            {
                competitionType = TournamentCode;
                str = Localization.Get("Champions");
            }
            // The two top scorer calls are evaluated last, in argument order, so the shared top
            // scorer gui lists end up holding the tournament scorers.
            myCareer.seasonRecord[0].wcRecord.Update(fednbr, intid, competitionType, str, wonCup, isqual, isfa, iswc, round, maxknockout,
                                                     PlayedQual(), GoalsQual(), PlayedTourn(), GoalsTourn(),
                                                     PrintQualifiersTopScorers(intTeams, myCareer), PrintTournamentTopScorers(intTeams, myCareer));
        }

        private int PlayedQual()
        {
            // Counts user matches in qualifying with status 1 or 2 across all groups and weeks.
            // Status is only written for the user's group, so other groups add nothing.
            int tot = 0;
            for (int i = 0; i < statusQ.GetLength(0); i++)
            {
                for (int j = 0; j < statusQ[i].GetLength(0); j++)
                {
                    if (statusQ[i][j] == 1 || statusQ[i][j] == 2)
                    {
                        tot++;
                    }
                }
            }
            return tot;
        }

        private int GoalsQual()
        {
            // Sums the user's goals over the same played weeks that PlayedQual counts.
            int tot = 0;
            for (int i = 0; i < statusQ.GetLength(0); i++)
            {
                for (int j = 0; j < statusQ[i].GetLength(0); j++)
                {
                    if (statusQ[i][j] == 1 || statusQ[i][j] == 2)
                    {
                        tot = tot + myGoalsQ[i][j];
                    }
                }
            }
            return tot;
        }

        private int PlayedTourn()
        {
            // Counts played user matches across the tournament groups and every knockout leg,
            // using status 1 or 2.
            int tot = 0;
            // Group games
            for (int i = 0; i < statusT.GetLength(0); i++)
            {
                for (int j = 0; j < statusT[i].GetLength(0); j++)
                {
                    if (statusT[i][j] == 1 || statusT[i][j] == 2)
                    {
                        tot++;
                    }
                }
            }
            // KO games
            for (int i = 0; i < koStatus.GetLength(0); i++)
            {
                for (int j = 0; j < koStatus[i].GetLength(0); j++)
                {
                    if (koStatus[i][j] == 1 || koStatus[i][j] == 2)
                    {
                        tot++;
                    }
                }
            }
            return tot;
        }

        private int GoalsTourn()
        {
            // Adds the user's goals from played group weeks and played knockout legs.
            int tot = 0;
            // group games
            for (int i = 0; i < statusT.GetLength(0); i++)
            {
                for (int j = 0; j < statusT[i].GetLength(0); j++)
                {
                    if (statusT[i][j] == 1 || statusT[i][j] == 2)
                    {
                        tot = tot + myGoalsT[i][j];
                    }
                }
            }
            // KO games
            for (int i = 0; i < koStatus.GetLength(0); i++)
            {
                for (int j = 0; j < koStatus[i].GetLength(0); j++)
                {
                    if (koStatus[i][j] == 1 || koStatus[i][j] == 2)
                    {
                        tot = tot + myKOGoals[i][j];
                    }
                }
            }
            return tot;
        }

        //
        // get next game information
        //
		/// <summary>
		/// Next the qualifying game information.
		/// </summary>
		/// <param name="fix1">Fix1.</param>
		/// <param name="fix2">Fix2.</param>
		/// <param name="tm1">Tm1.</param>
		/// <param name="tm2">Tm2.</param>
		/// <param name="lge">Lge.</param>
		/// <param name="ven">Ven.</param>
		/// <param name="matchName">Match name.</param>
		/// <param name="matchSubType">Match sub type.</param>
		/// <param name="matchAbbv">Match abbv.</param>
		/// <param name="matchType">Match type.</param>
		/// <param name="matchVariety">Match variety.</param>
		/// <param name="myCareer">My career.</param>
        public void GetNextQualifyingGameInformation(ref int fix1, ref int fix2, ref int tm1, ref int tm2, ref int lge, ref int ven, ref string matchName, ref string matchSubType, ref string matchAbbv, ref string matchType, ref string matchVariety, Career myCareer)
        {
            // Fills the outputs only when the user is at position 0 of the current week in their
            // group. Otherwise tm1 may be set to another team or left unchanged, and the strings
            // are untouched. fix1 is -1 when the week has no fixture.
            fix1 = 0;
            fix2 = 0;
            ven = 0;
            int n = numberOfTeamsInLeagueLengthQ[myLeagueQualifying];
            int last = n - 1;
            n = n / 2;
            // Position 0 of the current week, which is slot 0.
            fix1 = fixturesQ[myLeagueQualifying][gameWeekQ][0];
            if (fix1 != -1)
            {
                tm1 = teamsQ[myLeagueQualifying][fix1];
                if (tm1 == myCareer.MyInternationalID())
                {
                    fix2 = fixturesQ[myLeagueQualifying][gameWeekQ][last];
                    tm2 = teamsQ[myLeagueQualifying][fix2];
                    lge = myLeagueQualifying;
                    // Venue alternates by week: an even gameWeekQ gives 0 and an odd one 1, so
                    // week 3 gives 1.
                    if (gameWeekQ % 2 == 0)
                    {
                        ven = 0;
                    }
                    else
                    {
                        ven = 1;
                    }
                    // The sub-type and abbreviation use the raw group name here; the group and
                    // knockout versions localize it.
                    matchName = tournamentNameQ;
                    matchSubType = tableNamesQ[myLeagueQualifying];
                    matchAbbv = tournamentCode + "Q " + tableNamesQ[myLeagueQualifying];
                    matchVariety = "L";
                    matchType = tournamentType;
                }
            }
        }

        //
        //
        /// <summary>
        /// Gets a next group game information.
        /// </summary>
        /// <param name="fix1">Fix1.</param>
        /// <param name="fix2">Fix2.</param>
        /// <param name="tm1">Tm1.</param>
        /// <param name="tm2">Tm2.</param>
        /// <param name="ven">Ven.</param>
        /// <param name="matchName">Match name.</param>
        /// <param name="matchSubType">Match sub type.</param>
        /// <param name="matchAbbv">Match abbv.</param>
        /// <param name="matchType">Match type.</param>
        /// <param name="matchVariety">Match variety.</param>
        /// <param name="myCareer">My career.</param>
        public void GetNextGroupGameInformation(ref int fix1, ref int fix2, ref int tm1, ref int tm2, ref int ven, ref string matchName, ref string matchSubType, ref string matchAbbv, ref string matchType, ref string matchVariety, Career myCareer)
        {
            // fix1, fix2 and ven start at -1 so a caller can tell when no user match was found;
            // fix1 is then overwritten by the week's fixture.
            fix1 = -1;
            fix2 = -1;
            ven = -1;
            int n = numberOfTeamsInLeagueLengthT;
            int last = n - 1;
            n = n / 2;
            fix1 = fixturesT[myLeagueTournament][gameWeekT][0];
            if (fix1 != -1)
            {
                tm1 = teamsT[myLeagueTournament][fix1];
                if (tm1 == myCareer.MyInternationalID())
                {
                    fix2 = fixturesT[myLeagueTournament][gameWeekT][last];
                    tm2 = teamsT[myLeagueTournament][fix2];
                    // Group games always use venue 2.
                    ven = 2;
                    matchName = tournamentNameT;
                    matchSubType = Localization.Get(tableNamesT[myLeagueTournament]);
                    matchAbbv = tournamentCode + " " + Localization.Get(tableNamesT[myLeagueTournament]);
                    matchVariety = "L";
                    matchType = tournamentType;
                }
            }
        }

        //
        //
        /// <summary>
        /// Gets a next kOgame information.
        /// </summary>
        /// <param name="fix1">Fix1.</param>
        /// <param name="fix2">Fix2.</param>
        /// <param name="tm1">Tm1.</param>
        /// <param name="tm2">Tm2.</param>
        /// <param name="ven">Ven.</param>
        /// <param name="matchName">Match name.</param>
        /// <param name="matchSubType">Match sub type.</param>
        /// <param name="matchAbbv">Match abbv.</param>
        /// <param name="matchType">Match type.</param>
        /// <param name="matchVariety">Match variety.</param>
        /// <param name="myCareer">My career.</param>
        public void GetNextKOGameInformation(ref int fix1, ref int fix2, ref int tm1, ref int tm2, ref int ven, ref string matchName, ref string matchSubType, ref string matchAbbv, ref string matchType, ref string matchVariety, Career myCareer)
        {
            // There is no bounds check on gameWeekKO, so callers need it below
            // numberOfKnockoutRounds. Slot 0 is read directly as the user's team.
            fix1 = -1;
            fix2 = -1;
            ven = -1;
            int n = numberOfKOTeams[gameWeekKO];
            int last = n - 1;
            n = n / 2;
            fix1 = koFixtures[gameWeekKO][0];
            // tm1 is read from slot 0, not through koFixtures.
            tm1 = koTeams[gameWeekKO][0];
            if (tm1 == myCareer.MyInternationalID())
            {
                fix2 = koFixtures[gameWeekKO][last];
                tm2 = koTeams[gameWeekKO][fix2];
                matchName = tournamentNameT;
                // Single-leg rounds use leg 0's venue and name; two-legged rounds use currentLeg.
                if (numberOfLegs[gameWeekKO] == 1)
                {
                    ven = koVenue[gameWeekKO][0];
                    matchSubType = Localization.Get(koRoundNames[gameWeekKO][0]);
                }
                else
                {
                    ven = koVenue[gameWeekKO][currentLeg];
                    matchSubType = Localization.Get(koRoundNames[gameWeekKO][currentLeg]);
                }
                // The short name is indexed by currentLeg in both cases.
                matchAbbv = tournamentCode + " " + Localization.Get(koRoundNamesShort[gameWeekKO][currentLeg]);
                matchVariety = "KO";
                matchType = tournamentType;
            }
        }

        //
        //
        /// <summary>
        /// Processes the league Qualifying.
        /// </summary>
        /// <param name="skip">If set to <c>true</c> skip.</param>
        /// <param name="game_scored">game_scored.</param>
        /// <param name="game_conceded">game_conceded.</param>
        /// <param name="mygoals">Mygoals.</param>
        /// <param name="myshots">Myshots.</param>
        /// <param name="myPens">My pens.</param>
        /// <param name="pensTaken">Pens taken.</param>
        /// <param name="myCareer">My career.</param>
        /// <param name="internationalTeams">International teams.</param>
        /// <param name="status">Status.</param>
        public void ProcessLeagueQualifying(bool skip, int game_scored, int game_conceded, int mygoals, int myshots, int myPens, int pensTaken, Career myCareer, System.Collections.Generic.List<International> internationalTeams, MatchStatus status)
        {
            // Plays one qualifying week. If skip is false and the user is at position 0, the
            // caller's result is stored for that pairing and the remaining pairings are simulated;
            // with skip true every pairing is simulated. gameWeekQ advances afterwards even when
            // an exception was caught and logged.
            if (gameWeekQ >= MAX_GROUP_GAMES_QUALIFYING)
            {
                D.error("Comp.cs, gameWeekQ = " + gameWeekQ);
                return;
            }
            // league processing
            try
            {
                // index1 and index2 hold slot indexes read from the fixture grid, not
                // International IDs.
                int index1 = 0; // teamIDs index
                int index2 = 0;
                for (int cLeague = 0; cLeague < numberOfLeaguesLengthQ; cLeague++)
                {
                    int n = numberOfTeamsInLeagueLengthQ[cLeague];
                    int last = n - 1;
                    // Each group plays n/2 pairings. With an odd team count the middle position
                    // would pair with itself and is never reached, so it sits out.
                    int noTeams = n / 2;
                    int firstIdx = 0;
                    int scored = 0;
                    int conceded = 0;
                    // IC game
                    if (!skip)
                    {
                        // A -1 entry means the user's group has no match this week, so nothing is
                        // recorded here.
                        index1 = fixturesQ[cLeague][gameWeekQ][0];
                        if (index1 != -1)
                        {
                            int TeamIntID = teamsQ[cLeague][index1];
                            if (cLeague == myLeagueQualifying && TeamIntID == myCareer.MyInternationalID())
                            {
                                // Results go to slot 0 and to the opponent's slot with scored and
                                // conceded crossed, since the user's team sits in slot 0.
                                statusQ[myLeagueQualifying][gameWeekQ] = status.GetIntStatus;
                                myGoalsQ[cLeague][gameWeekQ] = mygoals;
                                scored = game_scored;
                                conceded = game_conceded;
                                // The opponent is at the last position of the week.
                                index2 = fixturesQ[cLeague][gameWeekQ][last];
                                // update results here, since fixture customised for IC game
                                scoredQ[cLeague][0][gameWeekQ] = scored;
                                concededQ[cLeague][0][gameWeekQ] = conceded;
                                scoredQ[cLeague][index2][gameWeekQ] = conceded;
                                concededQ[cLeague][index2][gameWeekQ] = scored;
                                // generate top goal scorers
                                int strikerGoals = 0;
                                // Goals not scored by the user (game_scored minus mygoals) each go
                                // to the team's striker with chance 1/(goal+2): 1/2 for the first,
                                // 1/3 for the second. For three such goals the expected striker
                                // total is 1/2+1/3+1/4, about 1.08. Random.Range with integers
                                // excludes its upper bound, so drawing 0 has exactly that chance.
                                int goal = 0;
                                for (int otherGoals = game_scored - mygoals; goal < otherGoals; goal++)
                                {
                                    if (Random.Range(0, goal + 2) == 0)
                                    {
                                        strikerGoals++;
                                    }
                                }
                                topGoalScorersQ[cLeague][0] = topGoalScorersQ[cLeague][0] + strikerGoals;
                                goal = 0;
                                strikerGoals = 0;
                                // Every goal conceded goes through the same draw for the
                                // opponent's striker.
                                for (; goal < game_conceded; goal++)
                                {
                                    if (Random.Range(0, goal + 2) == 0)
                                    {
                                        strikerGoals++;
                                    }
                                }
                                // The opponent's credited goals go to its own slot.
                                topGoalScorersQ[cLeague][index2] = topGoalScorersQ[cLeague][index2] + strikerGoals;
                                //
                                if (scored > conceded)
                                {
                                    // Table update for a 2-1 win: the user's row adds played 1,
                                    // won 1, for 2, against 1 and points 3; the opponent's row
                                    // adds played 1, lost 1, for 1 and against 2.
                                    leagueTableQ[cLeague][0][0]++;
                                    leagueTableQ[cLeague][0][1]++;
                                    leagueTableQ[cLeague][0][4] = leagueTableQ[cLeague][0][4] + scored;
                                    leagueTableQ[cLeague][0][5] = leagueTableQ[cLeague][0][5] + conceded;
                                    leagueTableQ[cLeague][0][6] = leagueTableQ[cLeague][0][6] + 3;
                                    leagueTableQ[cLeague][index2][0] = leagueTableQ[cLeague][index2][0] + 1;
                                    leagueTableQ[cLeague][index2][3] = leagueTableQ[cLeague][index2][3] + 1;
                                    leagueTableQ[cLeague][index2][4] = leagueTableQ[cLeague][index2][4] + conceded;
                                    leagueTableQ[cLeague][index2][5] = leagueTableQ[cLeague][index2][5] + scored;
                                }
                                else if (scored < conceded)
                                {
                                    leagueTableQ[cLeague][0][0]++;
                                    leagueTableQ[cLeague][0][3]++;
                                    leagueTableQ[cLeague][0][4] = leagueTableQ[cLeague][0][4] + scored;
                                    leagueTableQ[cLeague][0][5] = leagueTableQ[cLeague][0][5] + conceded;
                                    leagueTableQ[cLeague][index2][0] = leagueTableQ[cLeague][index2][0] + 1;
                                    leagueTableQ[cLeague][index2][1] = leagueTableQ[cLeague][index2][1] + 1;
                                    leagueTableQ[cLeague][index2][4] = leagueTableQ[cLeague][index2][4] + conceded;
                                    leagueTableQ[cLeague][index2][5] = leagueTableQ[cLeague][index2][5] + scored;
                                    leagueTableQ[cLeague][index2][6] = leagueTableQ[cLeague][index2][6] + 3;
                                }
                                else
                                {
                                    leagueTableQ[cLeague][0][0]++;
                                    leagueTableQ[cLeague][0][2]++;
                                    leagueTableQ[cLeague][0][4] = leagueTableQ[cLeague][0][4] + scored;
                                    leagueTableQ[cLeague][0][5] = leagueTableQ[cLeague][0][5] + conceded;
                                    leagueTableQ[cLeague][0][6] = leagueTableQ[cLeague][0][6] + 1;
                                    leagueTableQ[cLeague][index2][0] = leagueTableQ[cLeague][index2][0] + 1;
                                    leagueTableQ[cLeague][index2][2] = leagueTableQ[cLeague][index2][2] + 1;
                                    leagueTableQ[cLeague][index2][4] = leagueTableQ[cLeague][index2][4] + conceded;
                                    leagueTableQ[cLeague][index2][5] = leagueTableQ[cLeague][index2][5] + scored;
                                    leagueTableQ[cLeague][index2][6] = leagueTableQ[cLeague][index2][6] + 1;
                                }
                                // The first pairing is done, so the simulation loop starts at
                                // position 1 and last moves in one step to its partner.
                                firstIdx = 1; // ignore the first result...
                                last--;
                            }
                        }
                    }
                    //
                    // probability of all games per round excluding IC games
                    // noTeams always half, may have first one removed if IC
                    //
                    for (int i = firstIdx; i < noTeams; i++)
                    {
                        // Position i plays position last, which walks down from n-1. With 6 teams
                        // and firstIdx 1, the loop pairs positions 1-4 and 2-3.
                        index1 = fixturesQ[cLeague][gameWeekQ][i];
                        index2 = fixturesQ[cLeague][gameWeekQ][last];
                        if (index1 != -1)
                        {
                            int t1 = teamsQ[cLeague][index1]; // team index number in internationalTeams
                            int t2 = teamsQ[cLeague][index2]; // team index number in internationalTeams
                            // Out-of-range team indexes fall back to team 0 for the strength
                            // lookup only; the results still go to the original slots.
                            if (t1 < 0 || t1 >= internationalTeams.Count)
                            {
                                t1 = 0;
                            }
                            if (t2 < 0 || t2 >= internationalTeams.Count)
                            {
                                t2 = 0;
                            }
                            //
                            int strength1 = 0;
                            int strength2 = 0;
                            strength1 = internationalTeams[t1].Strength;
                            strength2 = internationalTeams[t2].Strength;
                            //
                            Helper.GenerateResult(strength1, strength2, ref scored, ref conceded);

                            // Helper.GenerateResult has filled scored and conceded from the two
                            // strengths; both teams' entries are stored crossed.
                            scoredQ[cLeague][index1][gameWeekQ] = scored;
                            concededQ[cLeague][index1][gameWeekQ] = conceded;
                            scoredQ[cLeague][index2][gameWeekQ] = conceded;
                            concededQ[cLeague][index2][gameWeekQ] = scored;
                            // generate top goal scorers
                            int strikerGoals = 0;
                            int goal = 0;
                            // The striker draws run over all of each team's goals, since no user
                            // goals are involved.
                            for (; goal < scored; goal++)
                            {
                                if (Random.Range(0, goal + 2) == 0)
                                {
                                    strikerGoals++;
                                }
                            }
                            topGoalScorersQ[cLeague][index1] = topGoalScorersQ[cLeague][index1] + strikerGoals;
                            goal = 0;
                            strikerGoals = 0;
                            for (; goal < conceded; goal++)
                            {
                                if (Random.Range(0, goal + 2) == 0)
                                {
                                    strikerGoals++;
                                }
                            }
                            topGoalScorersQ[cLeague][index2] = topGoalScorersQ[cLeague][index2] + strikerGoals;
                            // extra for robustness if IC game ignored (but in league)
                            if (cLeague == myLeagueQualifying && t1 == myCareer.MyInternationalID())
                            {
                                // When skip is true, the user's own match passes through here, so
                                // its status is still recorded.
                                statusQ[myLeagueQualifying][gameWeekQ] = status.GetIntStatus;
                            }
                            if (scored > conceded)
                            {
                                leagueTableQ[cLeague][index1][0]++;
                                leagueTableQ[cLeague][index1][1]++;
                                leagueTableQ[cLeague][index1][4] = leagueTableQ[cLeague][index1][4] + scored;
                                leagueTableQ[cLeague][index1][5] = leagueTableQ[cLeague][index1][5] + conceded;
                                leagueTableQ[cLeague][index1][6] = leagueTableQ[cLeague][index1][6] + 3;
                                leagueTableQ[cLeague][index2][0] = leagueTableQ[cLeague][index2][0] + 1;
                                leagueTableQ[cLeague][index2][3] = leagueTableQ[cLeague][index2][3] + 1;
                                leagueTableQ[cLeague][index2][4] = leagueTableQ[cLeague][index2][4] + conceded;
                                leagueTableQ[cLeague][index2][5] = leagueTableQ[cLeague][index2][5] + scored;
                            }
                            else if (scored < conceded)
                            {
                                leagueTableQ[cLeague][index1][0]++;
                                leagueTableQ[cLeague][index1][3]++;
                                leagueTableQ[cLeague][index1][4] = leagueTableQ[cLeague][index1][4] + scored;
                                leagueTableQ[cLeague][index1][5] = leagueTableQ[cLeague][index1][5] + conceded;
                                leagueTableQ[cLeague][index2][0] = leagueTableQ[cLeague][index2][0] + 1;
                                leagueTableQ[cLeague][index2][1] = leagueTableQ[cLeague][index2][1] + 1;
                                leagueTableQ[cLeague][index2][4] = leagueTableQ[cLeague][index2][4] + conceded;
                                leagueTableQ[cLeague][index2][5] = leagueTableQ[cLeague][index2][5] + scored;
                                leagueTableQ[cLeague][index2][6] = leagueTableQ[cLeague][index2][6] + 3;
                            }
                            else
                            {
                                leagueTableQ[cLeague][index1][0]++;
                                leagueTableQ[cLeague][index1][2]++;
                                leagueTableQ[cLeague][index1][4] = leagueTableQ[cLeague][index1][4] + scored;
                                leagueTableQ[cLeague][index1][5] = leagueTableQ[cLeague][index1][5] + conceded;
                                leagueTableQ[cLeague][index1][6] = leagueTableQ[cLeague][index1][6] + 1;
                                leagueTableQ[cLeague][index2][0] = leagueTableQ[cLeague][index2][0] + 1;
                                leagueTableQ[cLeague][index2][2] = leagueTableQ[cLeague][index2][2] + 1;
                                leagueTableQ[cLeague][index2][4] = leagueTableQ[cLeague][index2][4] + conceded;
                                leagueTableQ[cLeague][index2][5] = leagueTableQ[cLeague][index2][5] + scored;
                                leagueTableQ[cLeague][index2][6] = leagueTableQ[cLeague][index2][6] + 1;
                            }
                        }
                        // The partner position advances even when the fixture is -1, which keeps
                        // the pairing aligned.
                        last--;
                    }
                }
            }
            catch (System.Exception e)
            {
                D.error("ProcessLeagueQualifying " + e);
            }
            // Runs after the catch, so a week that failed is not replayed.
            gameWeekQ++;
            //
        }

        //
        // league opration
        /// <summary>
        /// Processes the league tournament.
        /// </summary>
        /// <param name="skip">If set to <c>true</c> skip.</param>
        /// <param name="game_scored">game_scored.</param>
        /// <param name="game_conceded">game_conceded.</param>
        /// <param name="mygoals">Mygoals.</param>
        /// <param name="myshots">Myshots.</param>
        /// <param name="myPens">My pens.</param>
        /// <param name="pensTaken">Pens taken.</param>
        /// <param name="myCareer">My career.</param>
        /// <param name="internationalTeams">International teams.</param>
        /// <param name="status">Status.</param>
        /// <param name="proLic">Pro lic.</param>
        public void ProcessLeagueTournament(bool skip, int game_scored, int game_conceded, int mygoals, int myshots, int myPens, int pensTaken, Career myCareer, System.Collections.Generic.List<International> internationalTeams, MatchStatus status, ProLicense proLic)
        {
            // Plays one tournament group week, like ProcessLeagueQualifying. Once gameWeekT
            // reaches MAX_GROUP_GAMES_TOURNAMENT, each group is ranked and its top finishers are
            // sent to LoadTeamsKnockout. gameWeekT then becomes 999, so later calls return here at
            // once.
            if (gameWeekT > MAX_GROUP_GAMES_TOURNAMENT)
            {
                D.error("Comp.cs, error, gameWeekT = " + gameWeekT);
                return;
            }
            // league processing
            try
            {
                int index1 = 0; // teamIDs index
                int index2 = 0;
                //
                for (int cLeague = 0; cLeague < numberOfLeaguesLengthT; cLeague++)
                {
                    int n = numberOfTeamsInLeagueLengthT;
                    int last = n - 1;
                    int noTeams = n / 2;
                    int firstIdx = 0;
                    int scored = 0;
                    int conceded = 0;
                    //
                    // IC game, will be skipped if paper_only
                    //
                    if (!skip)
                    {
                        index1 = fixturesT[cLeague][gameWeekT][0];
                        // -1 stands for no fixture and never matches the user's ID.
                        int TeamIntID = index1 != -1 ? teamsT[cLeague][index1] : -1;
                        if (cLeague == myLeagueTournament && TeamIntID == myCareer.MyInternationalID())
                        {
                            // The status, the user's goals and the crossed results below follow
                            // the qualifying version, with slot 0 as the user.
                            statusT[myLeagueTournament][gameWeekT] = status.GetIntStatus;
                            myGoalsT[cLeague][gameWeekT] = mygoals;
                            scored = game_scored;
                            conceded = game_conceded;
                            // The opponent is at the last position of the week.
                            index2 = fixturesT[cLeague][gameWeekT][last];
                            // update results here, since fixture customised for IC game
                            scoredT[cLeague][0][gameWeekT] = scored;
                            concededT[cLeague][0][gameWeekT] = conceded;
                            scoredT[cLeague][index2][gameWeekT] = conceded;
                            concededT[cLeague][index2][gameWeekT] = scored;
                            // generate top goal scorers
                            int strikerGoals = 0;
                            int goal = 0;
                            // Striker credit for the user's team excludes the user's own goals.
                            for (int otherGoals = game_scored - mygoals; goal < otherGoals; goal++)
                            {
                                if (Random.Range(0, goal + 2) == 0)
                                {
                                    strikerGoals++;
                                }
                            }
                            topGoalScorersT[cLeague][0] = topGoalScorersT[cLeague][0] + strikerGoals;
                            goal = 0;
                            strikerGoals = 0;
                            for (; goal < game_conceded; goal++)
                            {
                                if (Random.Range(0, goal + 2) == 0)
                                {
                                    strikerGoals++;
                                }
                            }
                            topGoalScorersT[cLeague][index2] = topGoalScorersT[cLeague][index2] + strikerGoals;
                            //
                            if (scored > conceded)
                            {
                                leagueTableT[cLeague][0][0]++;
                                leagueTableT[cLeague][0][1]++;
                                leagueTableT[cLeague][0][4] = leagueTableT[cLeague][0][4] + scored;
                                leagueTableT[cLeague][0][5] = leagueTableT[cLeague][0][5] + conceded;
                                leagueTableT[cLeague][0][6] = leagueTableT[cLeague][0][6] + 3;
                                leagueTableT[cLeague][index2][0] = leagueTableT[cLeague][index2][0] + 1;
                                leagueTableT[cLeague][index2][3] = leagueTableT[cLeague][index2][3] + 1;
                                leagueTableT[cLeague][index2][4] = leagueTableT[cLeague][index2][4] + conceded;
                                leagueTableT[cLeague][index2][5] = leagueTableT[cLeague][index2][5] + scored;
                            }
                            else if (scored < conceded)
                            {
                                leagueTableT[cLeague][0][0]++;
                                leagueTableT[cLeague][0][3]++;
                                leagueTableT[cLeague][0][4] = leagueTableT[cLeague][0][4] + scored;
                                leagueTableT[cLeague][0][5] = leagueTableT[cLeague][0][5] + conceded;
                                leagueTableT[cLeague][index2][0] = leagueTableT[cLeague][index2][0] + 1;
                                leagueTableT[cLeague][index2][1] = leagueTableT[cLeague][index2][1] + 1;
                                leagueTableT[cLeague][index2][4] = leagueTableT[cLeague][index2][4] + conceded;
                                leagueTableT[cLeague][index2][5] = leagueTableT[cLeague][index2][5] + scored;
                                leagueTableT[cLeague][index2][6] = leagueTableT[cLeague][index2][6] + 3;
                            }
                            else
                            {
                                leagueTableT[cLeague][0][0]++;
                                leagueTableT[cLeague][0][2]++;
                                leagueTableT[cLeague][0][4] = leagueTableT[cLeague][0][4] + scored;
                                leagueTableT[cLeague][0][5] = leagueTableT[cLeague][0][5] + conceded;
                                leagueTableT[cLeague][0][6] = leagueTableT[cLeague][0][6] + 1;
                                leagueTableT[cLeague][index2][0] = leagueTableT[cLeague][index2][0] + 1;
                                leagueTableT[cLeague][index2][2] = leagueTableT[cLeague][index2][2] + 1;
                                leagueTableT[cLeague][index2][4] = leagueTableT[cLeague][index2][4] + conceded;
                                leagueTableT[cLeague][index2][5] = leagueTableT[cLeague][index2][5] + scored;
                                leagueTableT[cLeague][index2][6] = leagueTableT[cLeague][index2][6] + 1;
                            }
                            firstIdx = 1; // ignore the first result...
                            last--;
                        }
                    }
                    //
                    // probability of all games per round excluding IC games
                    // noTeams always half, may have first one removed
                    //
                    for (int i = firstIdx; i < noTeams; i++)
                    {
                        // Simulated pairings: position i against position last, skipping the
                        // user's pairing when it was already recorded.
                        index1 = fixturesT[cLeague][gameWeekT][i];
                        index2 = fixturesT[cLeague][gameWeekT][last];
                        if (index1 != -1)
                        {
                            int t1 = teamsT[cLeague][index1];
                            int t2 = teamsT[cLeague][index2];
                            if (t1 < 0 || t1 >= internationalTeams.Count)
                            {
                                t1 = 0;
                            }
                            if (t2 < 0 || t2 >= internationalTeams.Count)
                            {
                                t2 = 0;
                            }
                            //
                            int strength1 = 0;
                            int strength2 = 0;
                            strength1 = internationalTeams[t1].Strength;
                            strength2 = internationalTeams[t2].Strength;
                            //
                            Helper.GenerateResult(strength1, strength2, ref scored, ref conceded);
                            //
                            scoredT[cLeague][index1][gameWeekT] = scored;
                            concededT[cLeague][index1][gameWeekT] = conceded;
                            scoredT[cLeague][index2][gameWeekT] = conceded;
                            concededT[cLeague][index2][gameWeekT] = scored;
                            // generate top goal scorers
                            int strikerGoals = 0;
                            int goal = 0;
                            for (; goal < scored; goal++)
                            {
                                if (Random.Range(0, goal + 2) == 0)
                                {
                                    strikerGoals++;
                                }
                            }
                            topGoalScorersT[cLeague][index1] = topGoalScorersT[cLeague][index1] + strikerGoals;
                            strikerGoals = 0;
                            goal = 0;
                            for (; goal < conceded; goal++)
                            {
                                if (Random.Range(0, goal + 2) == 0)
                                {
                                    strikerGoals++;
                                }
                            }
                            topGoalScorersT[cLeague][index2] = topGoalScorersT[cLeague][index2] + strikerGoals;
                            //
                            if (cLeague == myLeagueTournament && t1 == myCareer.MyInternationalID())
                            {
                                // With skip true, the user's match is simulated here and its
                                // status is still recorded.
                                statusT[myLeagueTournament][gameWeekT] = status.GetIntStatus;
                            }
                            //
                            if (scored > conceded)
                            {
                                leagueTableT[cLeague][index1][0]++;
                                leagueTableT[cLeague][index1][1]++;
                                leagueTableT[cLeague][index1][4] = leagueTableT[cLeague][index1][4] + scored;
                                leagueTableT[cLeague][index1][5] = leagueTableT[cLeague][index1][5] + conceded;
                                leagueTableT[cLeague][index1][6] = leagueTableT[cLeague][index1][6] + 3;
                                leagueTableT[cLeague][index2][0] = leagueTableT[cLeague][index2][0] + 1;
                                leagueTableT[cLeague][index2][3] = leagueTableT[cLeague][index2][3] + 1;
                                leagueTableT[cLeague][index2][4] = leagueTableT[cLeague][index2][4] + conceded;
                                leagueTableT[cLeague][index2][5] = leagueTableT[cLeague][index2][5] + scored;
                            }
                            else if (scored < conceded)
                            {
                                leagueTableT[cLeague][index1][0]++;
                                leagueTableT[cLeague][index1][3]++;
                                leagueTableT[cLeague][index1][4] = leagueTableT[cLeague][index1][4] + scored;
                                leagueTableT[cLeague][index1][5] = leagueTableT[cLeague][index1][5] + conceded;
                                leagueTableT[cLeague][index2][0] = leagueTableT[cLeague][index2][0] + 1;
                                leagueTableT[cLeague][index2][1] = leagueTableT[cLeague][index2][1] + 1;
                                leagueTableT[cLeague][index2][4] = leagueTableT[cLeague][index2][4] + conceded;
                                leagueTableT[cLeague][index2][5] = leagueTableT[cLeague][index2][5] + scored;
                                leagueTableT[cLeague][index2][6] = leagueTableT[cLeague][index2][6] + 3;
                            }
                            else
                            {
                                leagueTableT[cLeague][index1][0]++;
                                leagueTableT[cLeague][index1][2]++;
                                leagueTableT[cLeague][index1][4] = leagueTableT[cLeague][index1][4] + scored;
                                leagueTableT[cLeague][index1][5] = leagueTableT[cLeague][index1][5] + conceded;
                                leagueTableT[cLeague][index1][6] = leagueTableT[cLeague][index1][6] + 1;
                                leagueTableT[cLeague][index2][0] = leagueTableT[cLeague][index2][0] + 1;
                                leagueTableT[cLeague][index2][2] = leagueTableT[cLeague][index2][2] + 1;
                                leagueTableT[cLeague][index2][4] = leagueTableT[cLeague][index2][4] + conceded;
                                leagueTableT[cLeague][index2][5] = leagueTableT[cLeague][index2][5] + scored;
                                leagueTableT[cLeague][index2][6] = leagueTableT[cLeague][index2][6] + 1;
                            }
                        }
                        last--;
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Exceptions above are discarded without logging, and the week still advances.
            gameWeekT++;
            // Completion is tied to the capacity constant, not to numberOfWeeksLengthT.
            if (gameWeekT == MAX_GROUP_GAMES_TOURNAMENT) // completed all fixtures
            {
                // Qualifiers are gathered group by group, best first. With 4 groups and 2
                // qualifiers the list is A1, A2, B1, B2, C1, C2, D1, D2. An ORDERED knockout draw
                // then pairs list positions p and 7-p, so A1 meets D2, A2 meets D1, B1 meets C2
                // and B2 meets C1, before the user is moved to slot 0.
                System.Collections.Generic.List<int> topteam = new System.Collections.Generic.List<int>();
                for (int i = 0; i < numberOfLeaguesLengthT; i++)
                {
                    string[] sortname;
                    int[] sortp, sortw, sortd, sortl, sortf, sorta, sortpts, sortgd, sortid, sorttf, sorttc;
                    int[] sortleague, sorttidx;
                    int numberOf = 0;     // number to qualify
                    //
                    numberOf = numberOfTeamsInLeagueLengthT;
                    sortname = new string[numberOf];
                    sortp = new int[numberOf];
                    sortw = new int[numberOf];
                    sortd = new int[numberOf];
                    sortl = new int[numberOf];
                    sortf = new int[numberOf];
                    sorta = new int[numberOf];
                    sortgd = new int[numberOf];
                    sortpts = new int[numberOf];
                    sortleague = new int[numberOf];
                    sortid = new int[numberOf];
                    sorttc = new int[numberOf];
                    sorttf = new int[numberOf];
                    sorttidx = new int[numberOf];
                    // The group's table columns and slot IDs are copied into parallel arrays that
                    // are sorted together.
                    for (int j = 0; j < numberOf; j++)
                    {
                        sortp[j] = leagueTableT[i][j][0];
                        sortw[j] = leagueTableT[i][j][1];
                        sortd[j] = leagueTableT[i][j][2];
                        sortl[j] = leagueTableT[i][j][3];
                        sortf[j] = leagueTableT[i][j][4];
                        sorta[j] = leagueTableT[i][j][5];
                        sortpts[j] = leagueTableT[i][j][6];
                        sortgd[j] = sortf[j] - sorta[j];
                        sortleague[j] = i;
                        sorttidx[j] = j;
                        sortid[j] = teamsT[i][j];
                    }
                    // first draw table and players
                    bool moved = false;
                    // Bubble sort until a pass makes no swap: more points first, then higher goal
                    // difference, then more goals scored. Swaps happen only on a strictly better
                    // value, so fully level teams keep their slot order.
                    do
                    {
                        moved = false;
                        for (int j = 0; j < numberOf - 1; j++)
                        {
                            if (sortpts[j + 1] > sortpts[j]) // bubble it up
                            {
                                Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                                Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                                Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                                Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                                Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                                Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                                Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                                Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                                Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                                Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                                Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                                Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                                Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                                Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                                moved = true;
                            }
                            else if (sortpts[j + 1] == sortpts[j]) // neither move
                            {
                                if (sortgd[j + 1] > sortgd[j])
                                {
                                    Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                                    Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                                    Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                                    Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                                    Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                                    Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                                    Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                                    Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                                    Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                                    Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                                    Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                                    Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                                    Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                                    Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                                    moved = true;
                                }
                                else if (sortgd[j + 1] == sortgd[j])
                                {
                                    if (sortf[j + 1] > sortf[j])
                                    {
                                        Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                                        Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                                        Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                                        Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                                        Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                                        Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                                        Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                                        Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                                        Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                                        Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                                        Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                                        Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                                        Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                                        Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                                        moved = true;
                                    }
                                }
                            }
                        }
                    } while (moved);
                    //
                    for (int j = 0; j < numberOfQualifiersT[i]; j++)
                    {
                        // Takes the first numberOfQualifiersT[i] ranked teams of this group.
                        topteam.Add(sortid[j]);
                    }
                }
                // The knockout teams for round gameWeekKO come from this list, and that round's
                // draw type decides the pairings.
                LoadTeamsKnockout(topteam, myCareer, internationalTeams, proLic);
                // 999 marks the group stage as finished for SkipGroupGame and for this method's
                // guard.
                gameWeekT = 999;
            }
        }
        //
        // for knockout, number of 'legs' and 'venue' may have been amended (e.g. random), so referenced in normal way (see processQualifying).
        //
        public void ProcessKO(bool skip, int game_scored, int game_conceded, int pens, int oppPens, int mygoals, int myshots, int myPens, int pensTaken, Career myCareer, System.Collections.Generic.List<International> internationalTeams, Honours myHonours, MatchStatus status, ProLicense proLic, ref XPBrain xpBrain)
        {
            // Plays one leg of the current knockout round. The user's tie at position 0 takes the
            // caller's score and penalties, and the other ties are simulated. On the round's last
            // leg each tie is decided on aggregate, then on penalties. The winner of tie i goes to
            // slot i of the next round, or into finals after the last round.
            if (gameWeekKO >= numberOfKnockoutRounds)
            {
                return;
            }
            int index1 = 0;
            int index2 = 0;
            //
            // league processing
            try
            {
                // n/2 ties are played; last starts at the final position and walks down as ties
                // are processed.
                int n = numberOfKOTeams[gameWeekKO];
                int last = n - 1;
                n = n / 2;
                int firstIdx = 0;
                int scored = 0;
                int conceded = 0;
                // IC game
                if (!skip)
                {
                    // koFixtures[round][0] is 0 after LoadTeamsKnockout, so index1 is slot 0.
                    index1 = koFixtures[gameWeekKO][0];
                    int TeamIntID = koTeams[gameWeekKO][0];
                    // The user is looked for at slot 0, where SwapTeamIndex0Knockout and earlier
                    // wins place them.
                    if (TeamIntID == myCareer.MyInternationalID()) // gameWeek valid always
                    {
                        // Status and goals are stored per round and leg, not per team.
                        koStatus[gameWeekKO][currentLeg] = status.GetIntStatus;
                        myKOGoals[gameWeekKO][currentLeg] = mygoals;
                        scored = game_scored;
                        conceded = game_conceded;
                        index2 = koFixtures[gameWeekKO][last];
                        // update results here, since fixture customised for IC game
                        koScored[gameWeekKO][0][currentLeg] = scored;
                        koConceded[gameWeekKO][0][currentLeg] = conceded;
                        koScored[gameWeekKO][index2][currentLeg] = conceded;
                        koConceded[gameWeekKO][index2][currentLeg] = scored;
                        // generate top goal scorers
                        int strikerGoals = 0;
                        // Same striker draw as the group phases: goal g counts with chance
                        // 1/(g+2).
                        int otherGoals = game_scored - mygoals; // goals by others
                        int goal = 0;
                        for (; goal < otherGoals; goal++)
                        {
                            if (Random.Range(0, goal + 2) == 0)
                            {
                                strikerGoals++;
                            }
                        }
                        koTopGoalScorers[gameWeekKO][0] = koTopGoalScorers[gameWeekKO][0] + strikerGoals;
                        goal = 0;
                        strikerGoals = 0;
                        for (; goal < game_conceded; goal++)
                        {
                            if (Random.Range(0, goal + 2) == 0)
                            {
                                strikerGoals++;
                            }
                        }
                        koTopGoalScorers[gameWeekKO][index2] = koTopGoalScorers[gameWeekKO][index2] + strikerGoals;
                        // results traffic: a two-legged tie is decided on aggregate after its second leg
                        if (currentLeg == 1)
                        {
                            // In the second leg, scored and conceded become aggregates: a 1-0
                            // second leg after a 1-2 first leg gives 2-2.
                            scored = scored + koScored[gameWeekKO][0][0];
                            conceded = conceded + koConceded[gameWeekKO][0][0];
                        }
                        // The tie is decided only on its final leg: leg 0 for single-leg rounds,
                        // leg 1 for two-legged ones.
                        if (currentLeg == numberOfLegs[gameWeekKO] - 1)
                        {
                            if (scored > conceded) // winner
                            {
                                if (gameWeekKO + 1 < numberOfKnockoutRounds)
                                {
                                    // The winner of tie 0 goes to slot 0 of the next round, so the
                                    // user stays at slot 0 while progressing.
                                    koTeams[gameWeekKO + 1][0] = koTeams[gameWeekKO][0]; // home team always first index
                                }
                                else // won cup, shift above for results
                                {
                                    // add to honours
                                    myHonours.AddHonour(knockoutTournamentName, prefab, png, rank, myCareer.internationalID, true, TournamentCode);
                                    // Together with the honour added just above, winning the last
                                    // round posts news, sets wonCup, adds a final with the user as
                                    // winner, grants 250 XP when status.didPlay is true, and
                                    // unlocks the win achievement.
                                    BreakingNews.AddMessage(Localization.Get("CompetitionWinMsg") + knockoutTournamentName + " !");
                                    wonCup = true;
                                    // index1 is the user's slot, so the score is written
                                    // winner-first as aggregate for-against.
                                    FinalDef fd = new FinalDef(koTeams[gameWeekKO][index1], koTeams[gameWeekKO][index2], scored.ToString() + "-" + conceded.ToString(), string.Empty);
                                    finals.Add(fd);
                                    // XP is only granted when the user took part in the match.
                                    if (status.didPlay)
                                    {
                                        xpBrain.AddXP(250);
                                    }
                                    Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COMPETITION_WIN", true); // competition win
                                }
                            }
                            else if (scored < conceded) // loser
                            {
                                if (gameWeekKO + 1 < numberOfKnockoutRounds)
                                {
                                    // The opponent takes slot 0 of the next round, which removes
                                    // the user from it.
                                    koTeams[gameWeekKO + 1][0] = koTeams[gameWeekKO][index2];
                                }
                                else
                                {
                                    // A lost final is stored with the opponent as winner and the
                                    // score turned round.
                                    FinalDef fd = new FinalDef(koTeams[gameWeekKO][index2], koTeams[gameWeekKO][index1], conceded.ToString() + "-" + scored.ToString(), string.Empty);
                                    finals.Add(fd);
                                }
                            }
                            else // drew, highly unlikely for Single leg round
                            {
                                // Shoot-out scores come from the caller; the higher one decides
                                // who advances.
                                koPenalties[gameWeekKO][index1] = pens;
                                koPenalties[gameWeekKO][index2] = oppPens;
                                if (pens > oppPens) // winner
                                {
                                    if (gameWeekKO + 1 < numberOfKnockoutRounds)
                                    {
                                        koTeams[gameWeekKO + 1][0] = koTeams[gameWeekKO][0]; // home team always first index
                                    }
                                    else // won cup, final moved for results prior to loop
                                    {
                                        // add to honours
                                        myHonours.AddHonour(knockoutTournamentName, prefab, png, rank, myCareer.internationalID, true, TournamentCode);
                                        BreakingNews.AddMessage(Localization.Get("CompetitionWinMsg") + knockoutTournamentName + " !");
                                        wonCup = true;
                                        // A final won on penalties records both the level
                                        // aggregate and the shoot-out score.
                                        FinalDef fd = new FinalDef(koTeams[gameWeekKO][index1], koTeams[gameWeekKO][index2], scored.ToString() + "-" + conceded.ToString(), pens.ToString() + "-" + oppPens.ToString());
                                        finals.Add(fd);
                                        if (status.didPlay)
                                        {
                                            xpBrain.AddXP(250);
                                        }
                                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COMPETITION_WIN", true); // competition win
                                    }
                                }
                                else if (pens < oppPens) // winner
                                {
                                    if (gameWeekKO + 1 < numberOfKnockoutRounds)
                                    {
                                        koTeams[gameWeekKO + 1][0] = koTeams[gameWeekKO][index2]; // home team always first index
                                    }
                                    else // won cup
                                    {
                                        // A final lost on penalties is stored opponent-first, with
                                        // both scores turned round.
                                        FinalDef fd = new FinalDef(koTeams[gameWeekKO][index2], koTeams[gameWeekKO][index1], conceded.ToString() + "-" + scored.ToString(), oppPens.ToString() + "-" + pens.ToString());
                                        finals.Add(fd);
                                    }
                                }
                            }
                        }
                        firstIdx = 1; // ignore the first result...
                        last--;
                    }
                }
                for (int i = firstIdx; i < n; i++)
                {
                    // Simulated ties start after the user's tie when it was handled above.
                    index1 = koFixtures[gameWeekKO][i];
                    index2 = koFixtures[gameWeekKO][last];
                    if (index1 != -1)
                    {
                        int t1 = koTeams[gameWeekKO][index1]; // team index number in internationalTeams
                        int t2 = koTeams[gameWeekKO][index2]; // team index number in internationalTeams
                        if (t1 < 0 || t1 >= internationalTeams.Count)
                        {
                            t1 = 0;
                        }
                        if (t2 < 0 || t2 >= internationalTeams.Count)
                        {
                            t2 = 0;
                        }
                        //
                        int strength1 = 0;
                        int strength2 = 0;
                        strength1 = internationalTeams[t1].Strength;
                        strength2 = internationalTeams[t2].Strength;
                        // A drawn simulated leg is generated once more, so draws become less
                        // likely but can still happen.
                        Helper.GenerateResult(strength1, strength2, ref scored, ref conceded);
                        if (scored == conceded)
                        {
                            Helper.GenerateResult(strength1, strength2, ref scored, ref conceded);
                        }
                        // generate top goal scorers
                        int strikerGoals = 0;
                        int goal = 0;
                        for (; goal < scored; goal++)
                        {
                            if (Random.Range(0, goal + 2) == 0)
                            {
                                strikerGoals++;
                            }
                        }
                        // Results are stored crossed for the current leg.
                        koScored[gameWeekKO][index1][currentLeg] = scored;
                        koConceded[gameWeekKO][index1][currentLeg] = conceded;
                        koScored[gameWeekKO][index2][currentLeg] = conceded;
                        koConceded[gameWeekKO][index2][currentLeg] = scored;
                        koTopGoalScorers[gameWeekKO][index1] = koTopGoalScorers[gameWeekKO][index1] + strikerGoals;
                        goal = 0;
                        strikerGoals = 0;
                        for (; goal < conceded; goal++)
                        {
                            if (Random.Range(0, goal + 2) == 0)
                            {
                                strikerGoals++;
                            }
                        }
                        koTopGoalScorers[gameWeekKO][index2] = koTopGoalScorers[gameWeekKO][index2] + strikerGoals;
                        //
                        if (t1 == myCareer.MyInternationalID())
                        {
                            // When skip is true the user's tie is simulated, and this still
                            // records its status.
                            koStatus[gameWeekKO][currentLeg] = status.GetIntStatus;
                        }
                        // results traffic: a two-legged tie is decided on aggregate after its second leg
                        if (currentLeg == 1)
                        {
                            // Aggregate over both legs, using this slot's first-leg score.
                            scored = scored + koScored[gameWeekKO][index1][0];
                            conceded = conceded + koConceded[gameWeekKO][index1][0];
                        }
                        // As for the user's tie, only the last leg decides.
                        if (currentLeg == numberOfLegs[gameWeekKO] - 1)
                        {
                            if (scored > conceded) // winner
                            {
                                if (gameWeekKO + 1 < numberOfKnockoutRounds)
                                {
                                    // The winner of tie i fills slot i of the next round.
                                    koTeams[gameWeekKO + 1][i] = koTeams[gameWeekKO][index1];
                                }
                                else
                                {
                                    FinalDef fd = new FinalDef(koTeams[gameWeekKO][index1], koTeams[gameWeekKO][index2], scored.ToString() + "-" + conceded.ToString(), string.Empty);
                                    finals.Add(fd);
                                }
                            }
                            else if (scored < conceded) // loser
                            {
                                if (gameWeekKO + 1 < numberOfKnockoutRounds)
                                {
                                    koTeams[gameWeekKO + 1][i] = koTeams[gameWeekKO][index2];
                                }
                                else
                                {
                                    FinalDef fd = new FinalDef(koTeams[gameWeekKO][index2], koTeams[gameWeekKO][index1], conceded.ToString() + "-" + scored.ToString(), string.Empty);
                                    finals.Add(fd);
                                }
                            }
                            else // drew, highly unlikely for Single leg round
                            {
                                // Shoot-out scores are random from 1 to 4 (the upper bound is
                                // excluded) and are redrawn until they differ, so a penalty winner
                                // is always found.
                                int pk1 = 0;
                                int pk2 = 0;
                                do
                                {
                                    pk1 = Random.Range(1, 5);
                                    pk2 = Random.Range(1, 5);
                                } while (pk1 == pk2);
                                koPenalties[gameWeekKO][index1] = pk1;
                                koPenalties[gameWeekKO][index2] = pk2;
                                if (pk1 > pk2) // winner
                                {
                                    if (gameWeekKO + 1 < numberOfKnockoutRounds)
                                    {
                                        koTeams[gameWeekKO + 1][i] = koTeams[gameWeekKO][index1]; // home team always first index
                                    }
                                    else // won cup
                                    {
                                        FinalDef fd = new FinalDef(koTeams[gameWeekKO][index1], koTeams[gameWeekKO][index2], scored.ToString() + "-" + conceded.ToString(), pk1.ToString() + "-" + pk2.ToString());
                                        finals.Add(fd);
                                    }
                                }
                                else if (pk1 < pk2) // winner
                                {
                                    if (gameWeekKO + 1 < numberOfKnockoutRounds)
                                    {
                                        koTeams[gameWeekKO + 1][i] = koTeams[gameWeekKO][index2]; // home team always first index
                                    }
                                    else // won cup
                                    {
                                        FinalDef fd = new FinalDef(koTeams[gameWeekKO][index2], koTeams[gameWeekKO][index1], conceded.ToString() + "-" + scored.ToString(), pk2.ToString() + "-" + pk1.ToString());
                                        finals.Add(fd);
                                    }
                                }
                            }
                        }
                    }
                    // Moves to the next tie's partner position even when the fixture entry is -1.
                    last--;
                }
            }
            catch (System.Exception e)
            {
                D.error(e.ToString());
            }
            //
            // update the round
            //
            if (numberOfLegs[gameWeekKO] == 1) // single leg, easy
            {
                // Single-leg rounds move on at once. Two-legged rounds move on only after leg 1;
                // otherwise the leg counter goes from 0 to 1. This runs even when an exception was
                // logged above.
                gameWeekKO++;
            }
            else
            {
                // now determine if completed both legs
                if (currentLeg == 1) // completed both ties
                {
                    // Leg 0 again for the next round.
                    currentLeg = 0;
                    gameWeekKO++;
                }
                else // this was the first leg
                {
                    currentLeg++;
                }
            }
            // World Cup specific - whether user involved in this round 
            if (gameWeekKO < numberOfKnockoutRounds)
            {
                // If the user has a slot in the new round and ictSelection is true, a news item
                // lists that round's pairings that involve the user, or all pairings with a pro
                // license.
                bool teamInvolved = false;
                for (int i = 0; i < koTeams[gameWeekKO].GetLength(0); i++)
                {
                    if (myCareer.MyInternationalID() == koTeams[gameWeekKO][i])
                    {
                        teamInvolved = true;
                    }
                }
                if (teamInvolved && myCareer.ictSelection == true)
                {
                    string output = knockoutTournamentName + " " + Localization.Get(koRoundNames[gameWeekKO][0]) + " - ";
                    string matches = string.Empty;
                    string separator = string.Empty;
                    int n = numberOfKOTeams[gameWeekKO];
                    int last = n - 1;
                    n = n / 2;
                    for (int i = 0; i < n; i++)
                    {
                        index1 = koFixtures[gameWeekKO][i];
                        index2 = koFixtures[gameWeekKO][last];
                        if (index1 != -1)
                        {
                            int t1 = koTeams[gameWeekKO][index1];
                            int t2 = koTeams[gameWeekKO][index2];
                            // Pairings without the user are listed only with a pro license.
                            if (t1 == myCareer.MyInternationalID() || t2 == myCareer.MyInternationalID() || proLic.hasProLicense)
                            {
                                matches = matches + separator + internationalTeams[t1].Country + " v " + internationalTeams[t2].Country;
                                separator = ", ";
                            }
                        }
                        last--;
                    }
                    BreakingNews.AddMessage(output + matches);
                }
            }
        }

        //
        //
        /// <summary>
        /// Determines whether qualifying round is completed.
        /// </summary>
        /// <returns><c>true</c> if qualifying round completed; otherwise, <c>false</c>.</returns>
        public bool QualifyingRoundCompleted()
        {
            // Compares only against group 0's round count, so all qualifying groups are treated as
            // finishing together. The 999 set by TournamentDraw also counts as completed.
            if (gameWeekQ >= numberOfWeeksLengthQ[0])
            {
                return true;
            }
            return false;
        }

        //
        //
        /// <summary>
        /// Is league, finished?
        /// </summary>
        /// <returns><c>true</c> if league is finished; otherwise, <c>false</c>.</returns>
        public bool LeagueCompleted()
        {
            // Same test for the tournament groups, using group 0's round count.
            if (gameWeekT >= numberOfWeeksLengthT[0])
            {
                return true;
            }
            return false;
        }

        // 
        //
        /// <summary>
        /// Tournaments the draw.
        /// </summary>
        /// <param name="internationalTeams">International teams.</param>
        /// <param name="myCareer">My career.</param>
        public void TournamentDraw(System.Collections.Generic.List<International> internationalTeams, Career myCareer)
        {
            // Runs only once qualifying is done, measured against the longest group's round count.
            // Each group is ranked by points, then goal difference, then goals scored, and its top
            // numberOfQualifiersQ teams are collected and redrawn into the tournament groups by
            // strength. The total number of qualifiers must be at least tournament groups times
            // teams per group.
            int n = 0;
            for (int i = 0; i < numberOfLeaguesLengthQ; i++)
            {
                int temp = numberOfWeeksLengthQ[i];
                if (temp > n)
                {
                    n = numberOfWeeksLengthQ[i];
                }
            }
            // The 999 left by an earlier draw also passes this check.
            if (gameWeekQ < n) // qualifying still in progress
            {
                return;
            }
            // Qualifiers are gathered group by group, best placed first.
            // LoadTournamentQualifyingInternational re-sorts them by strength, so finishing
            // position does not fix the pot.
            System.Collections.Generic.List<int> topteam = new System.Collections.Generic.List<int>();
            //
            // order the teams to determine QT qualification
            //
            for (int i = 0; i < numberOfLeaguesLengthQ; i++)
            {
                string[] sortname;
                int[] sortp, sortw, sortd, sortl, sortf, sorta, sortpts, sortgd, sortid, sorttf, sorttc;
                int[] sortconf, sortcountry, sortleague, sorttidx;
                int numberOf = 0;     // number to qualify
                //
                numberOf = numberOfTeamsInLeagueLengthQ[i];
                sortname = new string[numberOf];
                sortp = new int[numberOf];
                sortw = new int[numberOf];
                sortd = new int[numberOf];
                sortl = new int[numberOf];
                sortf = new int[numberOf];
                sorta = new int[numberOf];
                sortgd = new int[numberOf];
                sortpts = new int[numberOf];
                sortconf = new int[numberOf];
                sortcountry = new int[numberOf];
                sortleague = new int[numberOf];
                sortid = new int[numberOf];
                sorttc = new int[numberOf];
                sorttf = new int[numberOf];
                sorttidx = new int[numberOf];
                for (int j = 0; j < numberOf; j++)
                {
                    sortp[j] = leagueTableQ[i][j][0];
                    sortw[j] = leagueTableQ[i][j][1];
                    sortd[j] = leagueTableQ[i][j][2];
                    sortl[j] = leagueTableQ[i][j][3];
                    sortf[j] = leagueTableQ[i][j][4];
                    sorta[j] = leagueTableQ[i][j][5];
                    sortpts[j] = leagueTableQ[i][j][6];
                    sortgd[j] = sortf[j] - sorta[j];
                    sortleague[j] = i;
                    sorttidx[j] = j;
                    sortid[j] = teamsQ[i][j];
                }
                // first draw table and players
                bool moved = false;
                // Same bubble ordering as the tournament groups: points, then goal difference,
                // then goals scored, with level teams keeping slot order.
                do
                {
                    moved = false;
                    for (int j = 0; j < numberOf - 1; j++)
                    {
                        if (sortpts[j + 1] > sortpts[j]) // bubble it up
                        {
                            Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                            Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                            Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                            Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                            Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                            Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                            Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                            Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                            Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                            Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                            Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                            Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                            Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                            Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                            Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                            Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                            moved = true;
                        }
                        else if (sortpts[j + 1] == sortpts[j]) // neither move
                        {
                            if (sortgd[j + 1] > sortgd[j])
                            {
                                Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                                Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                                Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                                Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                                Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                                Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                                Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                                Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                                Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                                Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                                Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                                Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                                Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                                Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                                Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                                Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                                moved = true;
                            }
                            else if (sortgd[j + 1] == sortgd[j])
                            {
                                if (sortf[j + 1] > sortf[j])
                                {
                                    Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                                    Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                                    Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                                    Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                                    Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                                    Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                                    Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                                    Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                                    Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                                    Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                                    Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                                    Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                                    Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                                    Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                                    Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                                    Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                                    moved = true;
                                }
                            }
                        }
                    }
                } while (moved);
                //
                for (int j = 0; j < numberOfQualifiersQ[i]; j++)
                {
                    // Adds this group's top finishers in ranked order.
                    topteam.Add(sortid[j]);
                }
            }
            // construct international teams list
            LoadTournamentQualifyingInternational(topteam, internationalTeams, myCareer);
            // swap if placed at random in new competition
            FindIntIDTournament(myCareer, internationalTeams);
            // Marks qualifying as done. The draw just above has already put the user into group 0,
            // slot 0, through FindIntIDTournament.
            gameWeekQ = 999;
            //
        }

        //
        // KO team loader, use koDrawType[gameWeekKO]
        //
        public void LoadTeamsKnockout(System.Collections.Generic.List<int> ko, Career myCareer, System.Collections.Generic.List<International> internationalTeams, ProLicense proLic)
        {
            // Fills round gameWeekKO from ko according to its draw type: ORDERED copies ko in
            // order, SEEDED only logs and leaves the round empty, and RANDOM shuffles first. It
            // then sets every round's fixtures to identity order, moves the user to slot 0 in
            // every round, and posts news when the user takes part. ko must not be longer than the
            // round's team count.
            if (koDrawType[gameWeekKO] == "ORDERED")
            {
                // The even and odd passes together copy every entry to the same index.
                for (int i = 0; i < ko.Count; i = i + 2)
                {
                    koTeams[gameWeekKO][i] = ko[i];
                }
                for (int i = 1; i < ko.Count; i = i + 2)
                {
                    koTeams[gameWeekKO][i] = ko[i];
                }
            }
            else if (koDrawType[gameWeekKO] == "SEEDED") // group A1, A2 c.f. B1 B2 c.f. C1 and D1
            {
                D.error("Comp(), SEEDED found");
            }
            else if (koDrawType[gameWeekKO] == "RANDOM")
            {
                // ko.Count*1000 random swaps, made on the caller's list itself.
                for (int i = 0; i < ko.Count * 1000; i++)
                {
                    int a = Random.Range(0, ko.Count);
                    int b = Random.Range(0, ko.Count);
                    int tmp = ko[a];
                    ko[a] = ko[b];
                    ko[b] = tmp;
                }
                for (int i = 0; i < ko.Count; i++)
                {
                    koTeams[gameWeekKO][i] = ko[i];
                }
            }
            for (int i = 0; i < numberOfKnockoutRounds; i++)
            {
                for (int j = 0; j < numberOfKOTeams[i]; j++)
                {
                    // Identity fixtures for all rounds, so position p meets position n-1-p
                    // throughout.
                    koFixtures[i][j] = j;
                }
            }
            // Must run after the teams are placed, since it searches koTeams for the user. Moving
            // the user to slot 0 exchanges two teams between ties: if the user is at slot 4 of 8,
            // the team from slot 0 takes slot 4 and the user meets the team at slot 7.
            SwapTeamIndex0Knockout(myCareer);
            //
            bool teamInvolved = false;
            for (int i = 0; i < koTeams[gameWeekKO].GetLength(0); i++)
            {
                if (myCareer.MyInternationalID() == koTeams[gameWeekKO][i])
                {
                    teamInvolved = true;
                }
            }
            if (teamInvolved && myCareer.ictSelection == true)
            {
                string output = knockoutTournamentName + " " + Localization.Get(koRoundNames[gameWeekKO][0]) + " - ";
                string matches = string.Empty;
                string separator = string.Empty;
                int n = numberOfKOTeams[gameWeekKO];
                int last = n - 1;
                n = n / 2;
                for (int i = 0; i < n; i++)
                {
                    int index1 = koFixtures[gameWeekKO][i];
                    int index2 = koFixtures[gameWeekKO][last];
                    if (index1 != -1)
                    {
                        int t1 = koTeams[gameWeekKO][index1];
                        int t2 = koTeams[gameWeekKO][index2];
                        if (t1 == myCareer.MyInternationalID() || t2 == myCareer.MyInternationalID() || proLic.hasProLicense)
                        {
                            matches = matches + separator + internationalTeams[t1].Country + " v " + internationalTeams[t2].Country;
                            separator = ", ";
                        }
                    }
                    last--;
                }
                BreakingNews.AddMessage(output + matches);
            }
        }

        //
        // lots of data to return to calling procedure, in case user club is involved (to allow promotion, relegation, european qualification).
        // needs to return: qualified/not qualified, team played positions, team played counts, whole league structure data
        //
        /// <summary>
        /// Prints the league qualifying.
        /// </summary>
        /// <returns><c>true</c> if league qualifying is printed, <c>false</c> otherwise.</returns>
        /// <param name="icnbr">icnbr.</param>
        /// <param name="league">League.</param>
        /// <param name="searchIntID">Search intI d.</param>
        /// <param name="internationalTeams">International teams.</param>
        /// <param name="proLicense">Pro license.</param>
        public bool PrintLeagueTableQualifying(int icnbr, int league, int searchIntID, System.Collections.Generic.List<International> internationalTeams, ProLicense proLicense)
        {
            // Builds the display table for one qualifying group in the static gui lists and
            // returns true. It returns false with the lists cleared when the searched team is not
            // in the group and there is no pro license. Rows are ranked the way TournamentDraw
            // ranks them, so the displayed order matches who qualifies.
            guiLeague = league;
            guiCompetitionName = tournamentNameQ; // tournamentNameQ;
            guiCompetitionShort = TournamentCode;
            guiTablename = Localization.Get(tableNamesQ[league]);
            guiTeam.Clear();
            guiQualification.Clear();
            guiPos.Clear();
            guiLeagueStyle.Clear(); // gui_team.Clear();
            guiP.Clear();
            guiW.Clear();
            guiD.Clear();
            guiL.Clear();
            guiF.Clear();
            guiA.Clear();
            guiGD.Clear();
            guiPts.Clear();
            guiTeamId.Clear();
            guiConfId.Clear();
            guiCountryId.Clear();
            guiLeagueId.Clear();
            guiTeamindex.Clear();
            guiKitpath.Clear();
            guiISO.Clear();
            guiInfo.Clear();
            numberInTable = 0;
            bool inComp = false;
            for (int i = 0; i < numberOfTeamsInLeagueLengthQ[league]; i++)
            {
                if (searchIntID == teamsQ[league][i])
                {
                    inComp = true;
                }
            }
            // With a pro license any group can be printed, including one the team is not in.
            if (!proLicense.hasProLicense && !inComp)
            {
                return false;
            }
            string[] sortname;
            int[] sortp, sortw, sortd, sortl, sortf, sorta, sortpts, sortgd, sortid, sorttf, sorttc;
            int[] sortconf, sortcountry, sortleague, sorttidx;
            string[] ukpath, sortiso;
            int rowStyle = 0; // remember row with match information
            int numberOf = 0;     // number to qualify
            //
            numberOf = numberOfTeamsInLeagueLengthQ[league];
            sortname = new string[numberOf];
            sortp = new int[numberOf];
            sortw = new int[numberOf];
            sortd = new int[numberOf];
            sortl = new int[numberOf];
            sortf = new int[numberOf];
            sorta = new int[numberOf];
            sortgd = new int[numberOf];
            sortpts = new int[numberOf];
            sortconf = new int[numberOf];
            sortcountry = new int[numberOf];
            sortleague = new int[numberOf];
            sortid = new int[numberOf];
            sorttc = new int[numberOf];
            sorttf = new int[numberOf];
            sorttidx = new int[numberOf];
            ukpath = new string[numberOf];
            sortiso = new string[numberOf];
            for (int j = 0; j < numberOf; j++)
            {
                // Country and ISO come from the International entry for each slot.
                sortname[j] = internationalTeams[teamsQ[league][j]].Country;
                sortp[j] = leagueTableQ[league][j][0];
                sortw[j] = leagueTableQ[league][j][1];
                sortd[j] = leagueTableQ[league][j][2];
                sortl[j] = leagueTableQ[league][j][3];
                sortf[j] = leagueTableQ[league][j][4];
                sorta[j] = leagueTableQ[league][j][5];
                sortpts[j] = leagueTableQ[league][j][6];
                sortgd[j] = sortf[j] - sorta[j];
                sortiso[j] = internationalTeams[teamsQ[league][j]].ISO;
                sortleague[j] = league;
                sorttidx[j] = j;
                sortid[j] = teamsQ[league][j];
            }
            // first draw table and players
            bool moved = false;
            // Same ordering rules as TournamentDraw: points, then goal difference, then goals
            // scored, with fully level teams keeping slot order.
            do
            {
                moved = false;
                for (int j = 0; j < numberOf - 1; j++)
                {
                    if (sortpts[j + 1] > sortpts[j]) // bubble it up
                    {
                        Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                        Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                        Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                        Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                        Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                        Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                        Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                        Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                        Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                        Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                        Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                        Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                        Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                        Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                        Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                        Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                        Helper.SwapString(ref ukpath[j], ref ukpath[j + 1]);
                        Helper.SwapString(ref sortiso[j], ref sortiso[j + 1]);
                        moved = true;
                    }
                    if (sortpts[j] == sortpts[j + 1]) // neither move
                    {
                        if (sortgd[j + 1] > sortgd[j])
                        {
                            Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                            Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                            Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                            Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                            Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                            Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                            Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                            Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                            Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                            Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                            Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                            Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                            Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                            Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                            Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                            Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                            Helper.SwapString(ref ukpath[j], ref ukpath[j + 1]);
                            Helper.SwapString(ref sortiso[j], ref sortiso[j + 1]);
                            moved = true;
                        }
                        else if (sortgd[j + 1] == sortgd[j] && sortf[j + 1] > sortf[j])
                        {
                            Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                            Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                            Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                            Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                            Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                            Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                            Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                            Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                            Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                            Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                            Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                            Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                            Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                            Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                            Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                            Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                            Helper.SwapString(ref ukpath[j], ref ukpath[j + 1]);
                            Helper.SwapString(ref sortiso[j], ref sortiso[j + 1]);
                            moved = true;
                        }
                    }
                }
            } while (moved);
            //
            // results found, print in GUI reserved arrays
            //
            numberInTable = numberOf;
            for (int i = 0; i < numberOf; i++)
            {
                // IdentifyQualification also sets rowStyle: 3 for qualifying rows and 0 otherwise.
                // The searched team's row uses style 1 instead.
                guiQualification.Add(IdentifyQualification(i, ref rowStyle, numberOfQualifiersQ[league]));
                guiPos.Add((i + 1).ToString());
                if (sortid[i] == searchIntID)
                {
                    // A team that has not played yet shows the localized Group text instead of a
                    // position.
                    if (sortp[i] > 0)
                    {
                        myLeaguePosition = (i + 1).ToString();
                    }
                    else
                    {
                        myLeaguePosition = Localization.Get("Group");
                    }
                    guiLeagueStyle.Add(1);
                }
                else
                {
                    guiLeagueStyle.Add(rowStyle);
                }
                guiTeam.Add(sortname[i]);
                guiP.Add(sortp[i].ToString());
                guiW.Add(sortw[i].ToString());
                guiD.Add(sortd[i].ToString());
                guiL.Add(sortl[i].ToString());
                guiF.Add(sortf[i].ToString());
                guiA.Add(sorta[i].ToString());
                guiPts.Add(sortpts[i].ToString());
                // Positive goal differences get a leading plus; zero and negative values print as
                // they are.
                if (sortgd[i] > 0)
                {
                    guiGD.Add("+" + sortgd[i].ToString());
                }
                else
                {
                    guiGD.Add(sortgd[i].ToString());
                }
                guiTeamId.Add(sortid[i]);
                guiConfId.Add(sortconf[i]);
                guiCountryId.Add(sortcountry[i]);
                guiLeagueId.Add(sortleague[i]);
                guiTeamindex.Add(sorttidx[i]);
                guiKitpath.Add(ukpath[i]);
                guiISO.Add(sortiso[i]);
                // Row key in the form icnbr;league;teamId.
                guiInfo.Add(icnbr + ";" + league + ";" + sortid[i]);
            }
            return true;
            //
        }

        /// <summary>
        /// Identifies the qualification. Used for DrilldownTable
        /// </summary>
        /// <returns>The qualification.</returns>
        /// <param name="t">T.</param>
        /// <param name="style">Style.</param>
        /// <param name="numberQualifiers">Number qualifiers.</param>
        public string IdentifyQualification(int t, ref int style, int numberQualifiers)
        {
            // t is zero-based, so with 2 qualifiers rows 0 and 1 get the localized Q mark and
            // style 3, and row 2 gets an empty mark and style 0.
            string qual = string.Empty;
            if ((t + 1) <= numberQualifiers)
            {
                style = 3;
                qual = Localization.Get("Q");
            }
            else
            {
                style = 0;
            }
            return qual;
        }

        //
        //
        /// <summary>
        /// Prints the league tournament.
        /// </summary>
        /// <returns><c>true</c> if league tournament is printed, <c>false</c> otherwise.</returns>
        /// <param name="icnbr">icnbr.</param>
        /// <param name="league">League.</param>
        /// <param name="searchIntID">Search intI d.</param>
        /// <param name="internationalTeams">International teams.</param>
        /// <param name="proLicense">Pro license.</param>
        public bool PrintLeagueTableTournament(int icnbr, int league, int searchIntID, System.Collections.Generic.List<International> internationalTeams, ProLicense proLicense)
        {
            // Tournament counterpart of PrintLeagueTableQualifying. It also returns false before
            // the draw, using a slot 0 value below 1 as the sign that the group is not yet drawn.
            guiLeague = league;
            guiCompetitionName = tournamentNameT; // tournamentNameQ;
            guiCompetitionShort = TournamentCode;
            guiTablename = Localization.Get(tableNamesT[league]);
            guiTeam.Clear();
            guiP.Clear();
            guiW.Clear();
            guiD.Clear();
            guiL.Clear();
            guiF.Clear();
            guiA.Clear();
            guiGD.Clear();
            guiPts.Clear();
            guiTeamId.Clear();
            guiConfId.Clear();
            guiCountryId.Clear();
            guiLeagueId.Clear();
            guiTeamindex.Clear();
            guiKitpath.Clear();
            guiISO.Clear();
            numberInTable = 0;
            guiLeagueStyle.Clear();
            guiInfo.Clear();
            guiQualification.Clear();
            guiPos.Clear();
            // ClearLeagueTableData leaves every slot at 0, so a group that has not been drawn
            // stops here with empty lists.
            if (teamsT[league][0] < 1)
            {
                return false;
            }
            // Without a pro license, only a group containing searchIntID is printed.
            bool inComp = false;
            for (int i = 0; i < numberOfTeamsInLeagueLengthT; i++)
            {
                if (searchIntID == teamsT[league][i])
                {
                    inComp = true;
                }
            }
            if (!proLicense.hasProLicense && !inComp)
            {
                return false;
            }
            //
            string[] sortname;
            int[] sortp, sortw, sortd, sortl, sortf, sorta, sortpts, sortgd, sortid, sorttf, sorttc;
            int[] sortconf, sortcountry, sortleague, sorttidx;
            string[] ukpath, sortiso;
            int rowStyle = 0;  // used to row highlight, gui only
            int numberOf = 0;     // number to qualify
            //
            // world overall
            //
            numberOf = numberOfTeamsInLeagueLengthT;
            sortname = new string[numberOf];
            sortp = new int[numberOf];
            sortw = new int[numberOf];
            sortd = new int[numberOf];
            sortl = new int[numberOf];
            sortf = new int[numberOf];
            sorta = new int[numberOf];
            sortgd = new int[numberOf];
            sortpts = new int[numberOf];
            sortconf = new int[numberOf];
            sortcountry = new int[numberOf];
            sortleague = new int[numberOf];
            sortid = new int[numberOf];
            sorttc = new int[numberOf];
            sorttf = new int[numberOf];
            sorttidx = new int[numberOf];
            ukpath = new string[numberOf];
            sortiso = new string[numberOf];
            for (int j = 0; j < numberOf; j++)
            {
                sortname[j] = internationalTeams[teamsT[league][j]].Country;
                sortp[j] = leagueTableT[league][j][0];
                sortw[j] = leagueTableT[league][j][1];
                sortd[j] = leagueTableT[league][j][2];
                sortl[j] = leagueTableT[league][j][3];
                sortf[j] = leagueTableT[league][j][4];
                sorta[j] = leagueTableT[league][j][5];
                sortpts[j] = leagueTableT[league][j][6];
                sortgd[j] = sortf[j] - sorta[j];
                sortleague[j] = league;
                sorttidx[j] = j;
                sortiso[j] = internationalTeams[teamsT[league][j]].ISO;
                sortid[j] = teamsT[league][j];
            }
            // first draw table and players
            bool moved = false;
            do
            {
                moved = false;
                for (int j = 0; j < numberOf - 1; j++)
                {
                    if (sortpts[j + 1] > sortpts[j]) // bubble it up
                    {
                        Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                        Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                        Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                        Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                        Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                        Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                        Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                        Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                        Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                        Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                        Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                        Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                        Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                        Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                        Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                        Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                        Helper.SwapString(ref ukpath[j], ref ukpath[j + 1]);
                        Helper.SwapString(ref sortiso[j], ref sortiso[j + 1]);
                        moved = true;
                    }
                    if (sortpts[j] == sortpts[j + 1]) // neither move
                    {
                        if (sortgd[j + 1] > sortgd[j])
                        {
                            Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                            Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                            Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                            Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                            Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                            Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                            Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                            Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                            Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                            Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                            Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                            Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                            Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                            Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                            Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                            Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                            Helper.SwapString(ref ukpath[j], ref ukpath[j + 1]);
                            Helper.SwapString(ref sortiso[j], ref sortiso[j + 1]);
                            moved = true;

                        }
                        else if (sortgd[j + 1] == sortgd[j] && sortf[j + 1] > sortf[j])
                        {
                            Helper.SwapString(ref sortname[j], ref sortname[j + 1]);
                            Helper.SwapInt(ref sortp[j], ref sortp[j + 1]);
                            Helper.SwapInt(ref sortw[j], ref sortw[j + 1]);
                            Helper.SwapInt(ref sortd[j], ref sortd[j + 1]);
                            Helper.SwapInt(ref sortl[j], ref sortl[j + 1]);
                            Helper.SwapInt(ref sortf[j], ref sortf[j + 1]);
                            Helper.SwapInt(ref sorta[j], ref sorta[j + 1]);
                            Helper.SwapInt(ref sortgd[j], ref sortgd[j + 1]);
                            Helper.SwapInt(ref sortpts[j], ref sortpts[j + 1]);
                            Helper.SwapInt(ref sortid[j], ref sortid[j + 1]);
                            Helper.SwapInt(ref sorttf[j], ref sorttf[j + 1]);
                            Helper.SwapInt(ref sorttc[j], ref sorttc[j + 1]);
                            Helper.SwapInt(ref sortconf[j], ref sortconf[j + 1]);
                            Helper.SwapInt(ref sortcountry[j], ref sortcountry[j + 1]);
                            Helper.SwapInt(ref sortleague[j], ref sortleague[j + 1]);
                            Helper.SwapInt(ref sorttidx[j], ref sorttidx[j + 1]);
                            Helper.SwapString(ref ukpath[j], ref ukpath[j + 1]);
                            Helper.SwapString(ref sortiso[j], ref sortiso[j + 1]);
                            moved = true;
                        }
                    }
                }
            } while (moved);
            //
            // results found, print in GUI reserved arrays + also mini table for Career view
            //
            numberInTable = numberOf;
            for (int i = 0; i < numberOf; i++)
            {
                // Uses IdentifyTournament, which marks the same rows as IdentifyQualification.
                guiQualification.Add(IdentifyTournament(i, ref rowStyle, numberOfQualifiersT[league]));
                guiPos.Add((i + 1).ToString());
                if (sortid[i] == searchIntID)
                {
                    guiLeagueStyle.Add(1);
                    if (sortp[i] > 0)
                    {
                        myLeaguePosition = (i + 1).ToString();
                    }
                    else
                    {
                        myLeaguePosition = Localization.Get("Group");
                    }
                }
                else
                {
                    guiLeagueStyle.Add(rowStyle);
                }
                guiTeam.Add(sortname[i]);
                guiP.Add(sortp[i].ToString());
                guiW.Add(sortw[i].ToString());
                guiD.Add(sortd[i].ToString());
                guiL.Add(sortl[i].ToString());
                guiF.Add(sortf[i].ToString());
                guiA.Add(sorta[i].ToString());
                guiPts.Add(sortpts[i].ToString());
                if (sortgd[i] > 0)
                {
                    guiGD.Add("+" + sortgd[i].ToString());
                }
                else
                {
                    guiGD.Add(sortgd[i].ToString());
                }
                guiTeamId.Add(sortid[i]);
                guiConfId.Add(sortconf[i]);
                guiCountryId.Add(sortcountry[i]);
                guiLeagueId.Add(sortleague[i]);
                guiTeamindex.Add(sorttidx[i]);
                guiKitpath.Add(ukpath[i]);
                guiISO.Add(sortiso[i]);
                guiInfo.Add(icnbr + ";" + league + ";" + sortid[i]);
            }
            return true;
        }

        /// <summary>
        /// Identifies the tournament. Used for DrilldownTable
        /// </summary>
        /// <returns>The tournament.</returns>
        /// <param name="t">T.</param>
        /// <param name="style">Style.</param>
        /// <param name="numberQualifiers">Number qualifiers.</param>
        public string IdentifyTournament(int t, ref int style, int numberQualifiers)
        {
            // Same rule as IdentifyQualification: rows with t+1 up to numberQualifiers get Q and
            // style 3.
            string qual = string.Empty;
            if ((t + 1) <= numberQualifiers)
            {
                style = 3;
                qual = Localization.Get("Q");
            }
            else
            {
                style = 0;
            }
            return qual;
        }


        //
        // group printing
        //
        /// <summary>
        /// Prints the fixtures qualifying.
        /// </summary>
        /// <param name="league">League.</param>
        /// <param name="teamId">Team id.</param>
        /// <param name="internationalTeams">International teams.</param>
        /// <param name="myIntID">My int I.</param>
        public void PrintFixturesQualifying(int league, int teamId, System.Collections.Generic.List<International> internationalTeams, int myIntID)
        {
            // Lists every scheduled match of teamId in one qualifying group, week by week, into
            // the gui fixture lists. It then adds a summary row of the user's total goals when
            // that total is above 0. Weeks without fixtures are skipped because their positions
            // hold -1.
            guiVenue.Clear();
            guiOpponent.Clear();
            guiResult.Clear();
            guiMyGoals.Clear();
            guiKitId.Clear();
            guiISO.Clear();
            guiWDL.Clear();
            guiStatus.Clear();
            // results index defs
            string venue = string.Empty;
            string t2name = string.Empty;
            string t2scored = string.Empty;
            string t2conceded = string.Empty;
            string score = string.Empty;
            string mygoals = string.Empty;
            string homestr = "(H)";
            string awaystr = "(A)";
            int wdlresult = 0;
            int status = 0; // 0=no match 1=hplayed (=h but iscounted) 2=aplayed 3=notkicked off 4=iwon 5=iplayed
            int n = numberOfTeamsInLeagueLengthQ[league];
            int ctr = 0;
            int tmpmygoals = 0;
            //
            guiTablename = tableNamesQ[league];
            for (int i = 0; i < MAX_GROUP_GAMES_QUALIFYING; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    // Each week is scanned position by position until the team's own position is
                    // met.
                    int index1 = fixturesQ[league][i][j]; // from fixtures define order of fixtures
                    if (index1 != -1)
                    {
                        int teamIntId = teamsQ[league][index1];
                        if (teamId == teamIntId)
                        {
                            int t2 = 0;       // opponent ID
                            int lx = n - 1;
                            // Finds the opponent by walking the pairs (k, n-1-k) until one side is
                            // the team.
                            for (int k = 0; k < n; k++)
                            {
                                int hx = fixturesQ[league][i][k];
                                int ax = fixturesQ[league][i][lx];
                                if (hx == index1)
                                {
                                    t2 = teamsQ[league][ax];
                                    break;
                                }
                                if (ax == index1)
                                {
                                    t2 = teamsQ[league][hx];
                                    break;
                                }
                                lx--;
                            }
                            if (teamId == myIntID)
                            {
                                // Venue alternates by the user's own match count: the first match
                                // is (H), the second (A), and so on.
                                if (ctr % 2 == 0)
                                {
                                    venue = homestr;
                                }
                                else
                                {
                                    venue = awaystr;
                                }
                                t2name = internationalTeams[t2].Country;
                                ctr++;
                            }
                            else
                            {
                                t2name = internationalTeams[t2].Country;
                            }
                            // Reads the team's own scored and conceded values for week i; -1 means
                            // unplayed.
                            int scored = scoredQ[league][index1][i];
                            int conceded = concededQ[league][index1][i];
                            if (scored != -1)
                            {
                                t2scored = scored.ToString();
                                t2conceded = conceded.ToString();
                                score = scored.ToString() + "-" + conceded.ToString();
                                // Status comes from statusQ, which describes the user's match for
                                // that week.
                                status = statusQ[league][i];
                                if (scored > conceded)
                                {
                                    wdlresult = 0;
                                }
                                else if (scored < conceded)
                                {
                                    wdlresult = 1;
                                }
                                else
                                {
                                    wdlresult = 2;
                                }
                                // User goals are shown only on the user's own fixtures; other
                                // teams get empty goal text.
                                if (myGoalsQ[league][i] > 0)
                                {
                                    if (teamId == myIntID)
                                    {
                                        tmpmygoals = tmpmygoals + myGoalsQ[league][i];
                                        mygoals = "(" + myGoalsQ[league][i] + ")";
                                    }
                                    else
                                    {
                                        t2name = internationalTeams[t2].Country;
                                        mygoals = string.Empty;
                                    }
                                }
                                else
                                {
                                    mygoals = string.Empty;
                                }
                            }
                            else
                            {
                                // Unplayed weeks give WDL 3, an empty score and status 0.
                                wdlresult = 3;
                                score = string.Empty;
                                mygoals = string.Empty;
                                status = 0;
                            }
                            guiVenue.Add(venue);
                            guiOpponent.Add(t2name);
                            guiResult.Add(score);
                            guiMyGoals.Add(mygoals);
                            guiISO.Add(internationalTeams[t2].ISO);
                            guiKitId.Add(internationalTeams[t2].kitIndex);
                            guiWDL.Add(wdlresult); // 0=w 1=l 2=d 3=noresult
                            guiStatus.Add(status);
                        }
                    }
                }
            }
            // Summary row: blank fields with the bracketed goal total and WDL 3.
            if (tmpmygoals > 0)
            {
                guiVenue.Add(string.Empty);
                guiOpponent.Add(string.Empty);
                guiResult.Add(string.Empty);
                guiMyGoals.Add("(" + tmpmygoals + ")");
                guiKitId.Add(0);
                guiWDL.Add(3);
                guiStatus.Add(0); // dont know, but doesnt matter
            }
        }

        //
        //
        /// <summary>
        /// Prints the fixtures tournament.
        /// </summary>
        /// <param name="league">League.</param>
        /// <param name="teamId">Team id.</param>
        /// <param name="internationalTeams">International teams.</param>
        /// <param name="intID">Int I.</param>
        public void PrintFixturesTournament(int league, int teamId, System.Collections.Generic.List<International> internationalTeams, int intID)
        {
            // Tournament counterpart: lists teamId's matches week by week with (N) as the user's
            // venue, then adds a goal summary row.
            guiVenue.Clear();
            guiOpponent.Clear();
            guiResult.Clear();
            guiMyGoals.Clear();
            guiKitId.Clear();
            guiISO.Clear();
            guiWDL.Clear();
            guiStatus.Clear();
            string venue = string.Empty;
            string t2name = string.Empty;
            string t2scored = string.Empty;
            string t2conceded = string.Empty;
            string score = string.Empty;
            string mygoals = string.Empty;
            string neutral = "(N)";
            int wdlresult = 0;
            int status = 0; // 0=no match 1=hplayed (=h but iscounted) 2=aplayed 3=notkicked off 4=iwon 5=iplayed
            int n = numberOfTeamsInLeagueLengthT;
            int temp = 0;
            int tmpmygoals = 0;
            //
            guiTablename = Localization.Get(tableNamesT[league]);
            // Weeks 0 to numberOfWeeksLengthT-1 are scanned, which covers every scheduled week
            // when [T-WEEKS] numbers the weeks from 0 without gaps.
            for (int i = 0; i < numberOfWeeksLengthT[league]; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    int index1 = fixturesT[league][i][j];
                    if (index1 != -1)
                    {
                        int teamIntId = teamsT[league][index1];
                        if (teamId == teamIntId)
                        {
                            int t2 = 0;       // opponent ID
                            int lx = n - 1;
                            for (int k = 0; k < n; k++)
                            {
                                int hx = fixturesT[league][i][k];
                                int ax = fixturesT[league][i][lx];
                                if (hx == index1)
                                {
                                    t2 = teamsT[league][ax];
                                    break;
                                }
                                if (ax == index1)
                                {
                                    t2 = teamsT[league][hx];
                                    break;
                                }
                                lx--;
                            }
                            if (teamId == intID)
                            {
                                venue = neutral;
                                t2name = internationalTeams[t2].Country;
                                temp++;
                            }
                            else
                            {
                                t2name = internationalTeams[t2].Country;
                            }
                            int scored = scoredT[league][index1][i];
                            int conceded = concededT[league][index1][i];
                            if (scored != -1)
                            {
                                t2scored = scored.ToString();
                                t2conceded = conceded.ToString();
                                score = scored.ToString() + "-" + conceded.ToString();
                                if (scored > conceded)
                                {
                                    wdlresult = 0;
                                }
                                else if (scored < conceded)
                                {
                                    wdlresult = 1;
                                }
                                else
                                {
                                    wdlresult = 2;
                                }
                                status = statusT[league][i];
                                if (myGoalsT[league][i] > 0)
                                {
                                    if (teamId == intID)
                                    {
                                        tmpmygoals = tmpmygoals + myGoalsT[league][i];
                                        mygoals = "(" + myGoalsT[league][i] + ")";
                                    }
                                    else
                                    {
                                        // Other teams' rows get status 0 in weeks that have user
                                        // goals.
                                        status = 0; // incorrect
                                        t2name = internationalTeams[t2].Country;
                                        mygoals = string.Empty;
                                    }
                                }
                                else
                                {
                                    mygoals = string.Empty;
                                }
                            }
                            else
                            {
                                score = string.Empty;
                                mygoals = string.Empty;
                                wdlresult = 3;
                                status = 0;
                            }
                            guiVenue.Add(venue);
                            guiOpponent.Add(t2name);
                            guiResult.Add(score);
                            guiMyGoals.Add(mygoals);
                            guiISO.Add(internationalTeams[t2].ISO);
                            guiKitId.Add(internationalTeams[t2].kitIndex);
                            guiWDL.Add(wdlresult); // 0=w 1=l 2=d 3=noresult
                            guiStatus.Add(status);
                        }
                    }
                }
            }
            if (tmpmygoals > 0)
            {
                guiVenue.Add(string.Empty);
                guiOpponent.Add(string.Empty);
                guiResult.Add(string.Empty);
                guiMyGoals.Add("(" + tmpmygoals + ")");
                guiKitId.Add(0);
                guiWDL.Add(3);
                guiStatus.Add(0); // dont know, but doesnt matter
            }
        }

        //
        // last results
        //
        /// <summary>
        /// Prints the results of the m y qual ICR esults.
        /// </summary>
        /// <param name="intTeams">Int teams.</param>
        /// <param name="myTeamID">My team I.</param>
        /// <param name="proLicense">Pro license.</param>
        public void PrintMyQualICResults(System.Collections.Generic.List<International> intTeams, int myTeamID, ProLicense proLicense)
        {
            // Finds the latest qualifying week with a result for group 0, slot 0, scanning
            // backwards, and lists that week's results in the SSEngine gui lists. All pairings of
            // group 0 are listed; other groups show only pairings with myTeamID unless there is a
            // pro license. Only the first such week is listed.
            SSEngine.guiTeam1.Clear();
            SSEngine.guiTeam2.Clear();
            SSEngine.guiResult.Clear();
            SSEngine.guiCompetitionName = tournamentNameQ;
            for (int scoredCtr = scoredQ[0][0].Length - 1; scoredCtr >= 0; scoredCtr--)
            {
                if (scoredQ[0][0][scoredCtr] > -1)
                {
                    for (int league = 0; league < numberOfLeaguesLengthQ; league++)
                    {
                        int n = numberOfTeamsInLeagueLengthQ[league];
                        int last = n - 1;
                        n = n / 2;
                        int a = 0;
                        for (int i = 0; i < n; i++)
                        {
                            int t1 = fixturesQ[league][scoredCtr][a];
                            int t2 = fixturesQ[league][scoredCtr][last];
                            int t1_id = teamsQ[league][t1];
                            int t2_id = teamsQ[league][t2];
                            // Group 0 pairings always pass, and a pro license opens every group.
                            if (league == 0 || ((league > 0 && (t1_id == myTeamID || t2_id == myTeamID)) || proLicense.hasProLicense))
                            {
                                // Odd weeks swap the home and away columns, matching the venue
                                // parity of GetNextQualifyingGameInformation.
                                if (scoredCtr % 2 == 0)
                                {
                                    SSEngine.guiTeam1.Add(intTeams[t1_id].Country);
                                    SSEngine.guiTeam2.Add(intTeams[t2_id].Country);
                                    // The result text takes each team's scored value, so 2-1 means
                                    // the team listed first scored 2.
                                    SSEngine.guiResult.Add(scoredQ[league][t1][scoredCtr].ToString() + "-" + scoredQ[league][t2][scoredCtr].ToString());
                                }
                                else
                                {
                                    SSEngine.guiTeam2.Add(intTeams[t1_id].Country);
                                    SSEngine.guiTeam1.Add(intTeams[t2_id].Country);
                                    SSEngine.guiResult.Add(scoredQ[league][t2][scoredCtr].ToString() + "-" + scoredQ[league][t1][scoredCtr].ToString());
                                }
                            }
                            a++;
                            last--;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Same listing restricted to the user's confederation groups from groupLimits[myconf]. The
        /// first group of that range plays the part that group 0 plays in PrintMyQualICResults.
        /// myconf must be 0 to 5.
        /// </summary>
        public void PrintMyQualWCResults(System.Collections.Generic.List<International> intTeams, int myTeamID, ProLicense proLicense, int myconf)
        {
            SSEngine.guiTeam1.Clear();
            SSEngine.guiTeam2.Clear();
            SSEngine.guiResult.Clear();
            SSEngine.guiCompetitionName = tournamentNameQ;
            int groupBegin = groupLimits[myconf, 0];
            int groupEnd = groupLimits[myconf, 1];
            for (int scoredCtr = scoredQ[groupBegin][0].Length - 1; scoredCtr >= 0; scoredCtr--)
            {
                if (scoredQ[groupBegin][0][scoredCtr] > -1)
                {
                    for (int league = groupBegin; league <= groupEnd; league++)
                    {
                        int n = numberOfTeamsInLeagueLengthQ[league];
                        int last = n - 1;
                        n = n / 2;
                        int a = 0;
                        for (int i = 0; i < n; i++)
                        {
                            int t1 = fixturesQ[league][scoredCtr][a];
                            int t2 = fixturesQ[league][scoredCtr][last];
                            int t1_id = teamsQ[league][t1];
                            int t2_id = teamsQ[league][t2];
                            if (league == groupBegin || ((league > groupBegin && (t1_id == myTeamID || t2_id == myTeamID)) || proLicense.hasProLicense))
                            {
                                if (scoredCtr % 2 == 0)
                                {
                                    SSEngine.guiTeam1.Add(intTeams[t1_id].Country);
                                    SSEngine.guiTeam2.Add(intTeams[t2_id].Country);
                                    SSEngine.guiResult.Add(scoredQ[league][t1][scoredCtr].ToString() + "-" + scoredQ[league][t2][scoredCtr].ToString());
                                }
                                else
                                {
                                    SSEngine.guiTeam2.Add(intTeams[t1_id].Country);
                                    SSEngine.guiTeam1.Add(intTeams[t2_id].Country);
                                    SSEngine.guiResult.Add(scoredQ[league][t2][scoredCtr].ToString() + "-" + scoredQ[league][t1][scoredCtr].ToString());
                                }
                            }
                            a++;
                            last--;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Tournament group version; each group's pairing loop stops at the first -1 fixture.
        /// </summary>
        public void PrintMyTournResults(System.Collections.Generic.List<International> intTeams, int myTeamID, ProLicense proLicense)
        {
            SSEngine.guiTeam1.Clear();
            SSEngine.guiTeam2.Clear();
            SSEngine.guiResult.Clear();
            SSEngine.guiCompetitionName = tournamentNameT;
            for (int scoredCtr = scoredT[0][0].Length - 1; scoredCtr >= 0; scoredCtr--)
            {
                if (scoredT[0][0][scoredCtr] > -1)
                {
                    for (int league = 0; league < numberOfLeaguesLengthT; league++)
                    {
                        int n = numberOfTeamsInLeagueLengthT;
                        int last = n - 1;
                        n = n / 2;
                        int a = 0;
                        for (int i = 0; i < n && fixturesT[league][scoredCtr][a] != -1; i++)
                        {
                            int t1 = fixturesT[league][scoredCtr][a];
                            int t2 = fixturesT[league][scoredCtr][last];
                            int t1_id = teamsT[league][t1];
                            int t2_id = teamsT[league][t2];
                            if (league == 0 || ((league > 0 && (t1_id == myTeamID || t2_id == myTeamID)) || proLicense.hasProLicense))
                            {
                                if (scoredCtr % 2 == 0)
                                {
                                    SSEngine.guiTeam1.Add(intTeams[t1_id].Country);
                                    SSEngine.guiTeam2.Add(intTeams[t2_id].Country);
                                    SSEngine.guiResult.Add(scoredT[league][t1][scoredCtr].ToString() + "-" + scoredT[league][t2][scoredCtr].ToString());
                                }
                                else
                                {
                                    SSEngine.guiTeam2.Add(intTeams[t1_id].Country);
                                    SSEngine.guiTeam1.Add(intTeams[t2_id].Country);
                                    SSEngine.guiResult.Add(scoredT[league][t2][scoredCtr].ToString() + "-" + scoredT[league][t1][scoredCtr].ToString());
                                }
                            }
                            a++;
                            last--;
                        }
                    }
                    break;
                }
            }
        }

        //
        public void PrintMyKOResults(System.Collections.Generic.List<International> intTeams, int searchid, ProLicense proLicense)
        {
            // Finds the latest round and leg with a result at slot 0, searching rounds and legs
            // from last to first. It appends that leg's localized round name to the heading and
            // lists the ties involving searchid, or all ties with a pro license, then returns. Odd
            // legs swap the team columns.
            SSEngine.guiTeam1.Clear();
            SSEngine.guiTeam2.Clear();
            SSEngine.guiResult.Clear();
            SSEngine.guiCompetitionName = knockoutTournamentName;
            for (int scoredCtr = numberOfKnockoutRounds - 1; scoredCtr >= 0; scoredCtr--)
            {
                for (int i = koScored[scoredCtr][0].Length - 1; i >= 0; i--) // need [0], legs
                {
                    if (koScored[scoredCtr][0][i] > -1)
                    {
                        SSEngine.guiCompetitionName = SSEngine.guiCompetitionName + " " + Localization.Get(koRoundNames[scoredCtr][i]);
                        int n = numberOfKOTeams[scoredCtr];
                        int last = n - 1;
                        n = n / 2;
                        int a = 0;
                        for (int j = 0; j < n; j++)
                        {
                            int t1 = koFixtures[scoredCtr][a];
                            int t2 = koFixtures[scoredCtr][last];
                            int t1_id = koTeams[scoredCtr][t1];
                            int t2_id = koTeams[scoredCtr][t2];
                            if (t1_id == searchid || t2_id == searchid || proLicense.hasProLicense)
                            {
                                if (i % 2 == 0)
                                {
                                    SSEngine.guiTeam1.Add(intTeams[t1_id].Country);
                                    SSEngine.guiTeam2.Add(intTeams[t2_id].Country);
                                    SSEngine.guiResult.Add(koScored[scoredCtr][t1][i].ToString() + "-" + koScored[scoredCtr][t2][i].ToString());
                                }
                                else
                                {
                                    SSEngine.guiTeam1.Add(intTeams[t2_id].Country);
                                    SSEngine.guiTeam2.Add(intTeams[t1_id].Country);
                                    SSEngine.guiResult.Add(koScored[scoredCtr][t2][i].ToString() + "-" + koScored[scoredCtr][t1][i].ToString());
                                }
                            }
                            a++;
                            last--;
                        }
                        return;
                    }
                }
            }
        }
        //
        //
        // knock out results
        //
        //
        /// <summary>
        /// Prints the k os.
        /// </summary>
        /// <param name="internationalTeams">International teams.</param>
        /// <param name="myIntID">My int I.</param>
        /// <param name="proLicense">Pro license.</param>
        public void PrintKOResults(System.Collections.Generic.List<International> internationalTeams, int myIntID, ProLicense proLicense)
        {
            // Fills the knockout gui lists for every round, from last to first, with one row per
            // tie whose first team index is above 0. The scores shown are leg 0 values, and
            // penalties are shown when the leg 0 scores are level.
            guiKOTournamentName = knockoutTournamentName;
            guiKOGames.Clear();
            guiKOTeam1Id.Clear();
            guiKOTeam2Id.Clear();
            guiKORoundName.Clear();
            guiKOTeam1.Clear();
            guiKOTeam2.Clear();
            guiKOISO1.Clear();
            guiKOISO2.Clear();
            guiKOAggResult.Clear();
            guiKOPens.Clear();
            guiKOPenalties.Clear();
            guiKOMyGoals.Clear();
            guiKOLegs.Clear();
            guiStatus.Clear();
            guiKOWDL.Clear();
            guiKOPensWDL.Clear();
            guiKOTotalgoals.Clear();
            //
            int index1 = 0;
            int index2 = 0;
            int legsProcessed = 0;
            int tmpmygoals = 0;
            //
            // reversed gui display for legs, but rounds by arrays
            //
            for (int i = (numberOfKnockoutRounds - 1); i >= 0; i--)
            {
                // Slots are cleared to 0, so this test admits every round; the check below skips
                // ties without a team.
                if (koTeams[i][0] >= 0)
                {
                    guiKORoundName.Add(Localization.Get(koRoundNames[i][0]));
                    int n = numberOfKOTeams[i];
                    int last = n - 1;
                    n = n / 2;
                    int firstIdx = 0;
                    int ctr = 0;
                    // guiKOLegs and guiKOGames hold one entry per listed round.
                    guiKOLegs.Add(numberOfLegs[i]);
                    for (int j = firstIdx; j < n; j++)
                    {
                        legsProcessed = 0;
                        index1 = koFixtures[i][j];
                        index2 = koFixtures[i][last];
                        // A slot value of 0 counts as empty, so a tie is listed only when its
                        // first team index is above 0.
                        if (koTeams[i][index1] > 0)
                        {
                            ctr++;
                            guiKOTeam1Id.Add(koTeams[i][index1]);
                            guiKOTeam2Id.Add(koTeams[i][index2]);
                            int team1 = koTeams[i][index1]; // team in Tournament Index
                            int team2 = koTeams[i][index2];
                            guiKOTeam1.Add(internationalTeams[team1].Country);
                            guiKOTeam2.Add(internationalTeams[team2].Country);
                            //
                            if (koScored[i][index1][0] != -1)
                            {
                                // A leg 0 value of -1 means unplayed, and the row then shows v
                                // with WDL 3.
                                guiKOAggResult.Add(koScored[i][index1][0].ToString() + "-" + koScored[i][index2][0].ToString());
                                if (koScored[i][index1][0] > koScored[i][index2][0])
                                {
                                    guiKOWDL.Add(0);
                                }
                                else if (koScored[i][index1][0] < koScored[i][index2][0])
                                {
                                    guiKOWDL.Add(1);
                                }
                                else
                                {
                                    guiKOWDL.Add(2);
                                }
                                // User goals and status are taken only when the user is the tie's
                                // first team.
                                if (koTeams[i][index1] == myIntID)
                                {
                                    legsProcessed = legsProcessed + myKOGoals[i][0];
                                    guiStatus.Add(koStatus[i][0]);
                                    tmpmygoals = tmpmygoals + myKOGoals[i][0];
                                }
                                else
                                {
                                    guiStatus.Add(0);
                                }
                                //
                                if (legsProcessed > 0)
                                {
                                    guiKOMyGoals.Add("(" + legsProcessed + ")");
                                }
                                else
                                {
                                    guiKOMyGoals.Add(string.Empty);
                                }
                                //
                                if (koScored[i][index1][0] == koScored[i][index2][0])
                                {
                                    // Level leg 0 scores show the shoot-out result, with its own
                                    // WDL code.
                                    guiKOPens.Add(koPenalties[i][index1] + "-" + koPenalties[i][index2]);
                                    guiKOPenalties.Add(string.Empty);
                                    if (koPenalties[i][index1] > koPenalties[i][index2])
                                    {
                                        guiKOPensWDL.Add(0);
                                    }
                                    else if (koPenalties[i][index1] < koPenalties[i][index2])
                                    {
                                        guiKOPensWDL.Add(1);
                                    }
                                    else
                                    {
                                        guiKOPensWDL.Add(2);
                                    }
                                }
                                else
                                {
                                    guiKOPens.Add(string.Empty);
                                    guiKOPenalties.Add(string.Empty);
                                    guiKOPensWDL.Add(3);
                                }
                            }
                            else
                            {
                                guiKOAggResult.Add("v");
                                guiKOPenalties.Add(string.Empty);
                                guiKOPens.Add(string.Empty);
                                guiKOMyGoals.Add(string.Empty);
                                guiStatus.Add(0);
                                guiKOWDL.Add(3);
                                guiKOPensWDL.Add(3);
                            }
                        }
                        last--;
                    }
                    guiKOGames.Add(ctr);
                }
            }
            // Total user goals over the listed rounds, shown only when above 0.
            if (tmpmygoals > 0)
            {
                guiKOTotalgoals.Add("(" + tmpmygoals + ")");
            }
        }

        //
        // show my goal scoring performance so far
        //
        ///
        /// <summary>Prints the qualifiers top scorers.</summary>
        /// <param name="internationalTeams">INT teams. For outputting a list of country names.</param>
        public int PrintQualifiersTopScorers(System.Collections.Generic.List<International> internationalTeams, Career myCareer)
        {
            // Builds the qualifying top scorer list and returns the user's 1-based rank in it, or
            // 999 when the user has no entry. The user's entry carries their name and total goals
            // over every qualifying group and week. Each other entry is a team's striker with the
            // goals credited by ProcessLeagueQualifying.
            int sortyou = 999;
            //
            guiTopScorerClub.Clear();
            guiTopScorerGoals.Clear();
            guiTopScorerStriker.Clear();
            guiTopScorerKitId.Clear();
            guiTopScorerISO.Clear();
            guiTopScorerMe.Clear();
            guiTopScorerStyle.Clear();
            //
            guiTopScorerCompetitionName = tournamentNameQ;
            System.Collections.Generic.List<TopScorer> topGoalScorers = new System.Collections.Generic.List<TopScorer>();
            int highlightme = 0;
            //
            // team before
            //
            int tot = 0;
            for (int i = 0; i < myGoalsQ.GetLength(0); i++)
            {
                for (int j = 0; j < myGoalsQ[i].GetLength(0); j++)
                {
                    tot = tot + myGoalsQ[i][j];
                }
            }
            int leagueStart = 0;
            // Without a confederation match below, every group is in range.
            int leagueEnd = topGoalScorersQ.GetLength(0) - 1;
            //
            // generate confed goals - disable if required
            //
            try
            {
                // For WC competitions, the PlayerPrefs key ICViewLeagueQ picks a group, and the
                // groupLimits row containing it limits the scorers to that confederation and
                // prefixes its name. If no row matches, all groups stay in range.
                if (tournamentType == "WC")
                {
                    // highlite country players
                    int viewconf = PlayerPrefs.GetInt("ICViewLeagueQ");
                    for (int i = 0; i < groupLimits.GetLength(0); i++)
                    {
                        if (viewconf >= groupLimits[i, 0] && viewconf <= groupLimits[i, 1])
                        {
                            leagueStart = groupLimits[i, 0];
                            leagueEnd = groupLimits[i, 1];
                            guiTopScorerCompetitionName = confeds[i] + " " + tournamentNameQ;
                        }
                    }
                    // The user's entry joins only when they have goals and their group lies inside
                    // the viewed range.
                    if (tot > 0 && myLeagueQualifying >= leagueStart && myLeagueQualifying <= leagueEnd)
                    {
                        TopScorer tu = new TopScorer();
                        tu.International(myCareer.MyInternationalID(), internationalTeams[myCareer.MyInternationalID()].Country,
                                                         tot, myCareer.MyName, internationalTeams[myCareer.MyInternationalID()].kitIndex,
                                                         internationalTeams[myCareer.MyInternationalID()].ISO, 2);
                        topGoalScorers.Add(tu);
                    }
                }
                else
                {
                    // Outside WC the user's entry is always added; entries with 0 goals are
                    // dropped when the gui lists are filled.
                    TopScorer tu = new TopScorer();
                    tu.International(myCareer.MyInternationalID(), internationalTeams[myCareer.MyInternationalID()].Country,
                                                     tot, myCareer.MyName, internationalTeams[myCareer.MyInternationalID()].kitIndex,
                                                     internationalTeams[myCareer.MyInternationalID()].ISO, 2);
                    topGoalScorers.Add(tu);
                }
                //
                // gather scorers, matching conf
                //
                for (int i = leagueStart; i <= leagueEnd; i++)
                {
                    // Strikers with at least one goal are added; the one from the user's team gets
                    // style 1.
                    for (int j = 0; j < topGoalScorersQ[i].GetLength(0); j++)
                    {
                        if (topGoalScorersQ[i][j] > 0)
                        {
                            int teamIdx = teamsQ[i][j];
                            TopScorer tu = new TopScorer();
                            if (internationalTeams[teamIdx].internationalID == myCareer.MyInternationalID())
                            {
                                highlightme = 1;
                            }
                            else
                            {
                                highlightme = 0;
                            }
                            tu.International(teamIdx, internationalTeams[teamIdx].Country,
                                                             topGoalScorersQ[i][j], internationalTeams[teamIdx].strikerName,
                                                             internationalTeams[teamIdx].kitIndex,
                                                             internationalTeams[teamIdx].ISO, highlightme);
                            topGoalScorers.Add(tu);
                        }
                    }
                }
                // The order comes from TopScorerDelegate.Compare.
                topGoalScorers.Sort(TopScorerDelegate.Compare);
                for (int i = 0; i < topGoalScorers.Count; i++)
                {
                    if (topGoalScorers[i].goals > 0)
                    {
                        guiTopScorerClub.Add(topGoalScorers[i].clubname);
                        guiTopScorerGoals.Add(topGoalScorers[i].goals);
                        guiTopScorerStriker.Add(topGoalScorers[i].strikername);
                        guiTopScorerKitId.Add(topGoalScorers[i].kitId);
                        guiTopScorerISO.Add(topGoalScorers[i].ISO);
                        guiTopScorerStyle.Add(topGoalScorers[i].style);
                        // The user's own entry has style 2, and its 1-based index in the sorted
                        // list becomes the return value.
                        if (topGoalScorers[i].style == 2)
                        {
                            sortyou = i + 1;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                D.error(e.ToString());
            }
            return sortyou;
        }

        //
        //
        /// <summary>Prints the tournament top scorers.</summary>
        /// <param name="internationalTeams">INT teams. For outputting a list of country names.</param>
        public int PrintTournamentTopScorers(System.Collections.Generic.List<International> internationalTeams, Career myCareer)
        {
            // Tournament version: striker goals from the groups and the knockout rounds are merged
            // per team, and the user's entry totals their group and knockout goals. The return
            // value is the user's 1-based rank, or 999.
            int sortyou = 999;
            //
            guiTopScorerClub.Clear();
            guiTopScorerGoals.Clear();
            guiTopScorerStriker.Clear();
            guiTopScorerKitId.Clear();
            guiTopScorerISO.Clear();
            guiTopScorerStyle.Clear();
            //
            System.Collections.Generic.List<TopScorer> topGoalScorers = new System.Collections.Generic.List<TopScorer>();
            int highlightme = 0;
            //
            // team before
            //
            int tot = 0;
            // The user's total covers every group week and every knockout leg.
            for (int i = 0; i < myGoalsT.GetLength(0); i++)
            {
                for (int j = 0; j < myGoalsT[i].GetLength(0); j++)
                {
                    tot = tot + myGoalsT[i][j];
                }
            }
            for (int i = 0; i < myKOGoals.GetLength(0); i++)
            {
                for (int j = 0; j < myKOGoals[i].GetLength(0); j++)
                {
                    tot = tot + myKOGoals[i][j];
                }
            }
            //
            // generate confed goals - disable if required
            //
            try
            {
                // gather scorers
                for (int i = 0; i < topGoalScorersT.GetLength(0); i++)
                {
                    for (int j = 0; j < topGoalScorersT[i].GetLength(0); j++)
                    {
                        if (topGoalScorersT[i][j] > 0)
                        {
                            int teamIdx = teamsT[i][j];
                            TopScorer tu = new TopScorer();
                            if (internationalTeams[teamIdx].internationalID == myCareer.MyInternationalID())
                            {
                                highlightme = 1;
                            }
                            else
                            {
                                highlightme = 0;
                            }
                            tu.International(teamIdx, internationalTeams[teamIdx].Country,
                                                             topGoalScorersT[i][j], internationalTeams[teamIdx].strikerName,
                                                             internationalTeams[teamIdx].kitIndex,
                                                             internationalTeams[teamIdx].ISO, highlightme);
                            topGoalScorers.Add(tu);
                        }
                    }
                }
                // assume in KO rounds it only gets printed when I am know playing and hence counted

                for (int i = 0; i < koTeams.GetLength(0); i++) // round
                {
                    for (int j = 0; j < koTeams[i].GetLength(0); j++) // team number
                    {
                        // Knockout striker goals are added to the first entry with the same team
                        // index, or form a new entry. Slots holding 0 are skipped as byes.
                        if (koTopGoalScorers[i][j] > 0 && koTeams[i][j] > 0) // if is not a bye
                        {
                            int teamIdx = koTeams[i][j];
                            bool found = false;
                            int foundidx = 0;
                            for (int k = 0; k < topGoalScorers.Count; k++)
                            {
                                if (teamIdx == topGoalScorers[k].teamId)
                                {
                                    found = true;
                                    foundidx = k;
                                    break;
                                }
                            }
                            if (found == true)
                            {
                                topGoalScorers[foundidx].goals = topGoalScorers[foundidx].goals + koTopGoalScorers[i][j];
                            }
                            else
                            {
                                TopScorer tu = new TopScorer();
                                if (internationalTeams[teamIdx].internationalID == myCareer.MyInternationalID())
                                {
                                    highlightme = 1;
                                }
                                else
                                {
                                    highlightme = 0;
                                }
                                tu.International(teamIdx, internationalTeams[teamIdx].Country,
                                                                 koTopGoalScorers[i][j], internationalTeams[teamIdx].strikerName,
                                                                 internationalTeams[teamIdx].kitIndex,
                                                                 internationalTeams[teamIdx].ISO, highlightme);
                                topGoalScorers.Add(tu);
                            }
                        }
                    }
                }
                // add my results up-to-now if team is relevant - sort within
                if (tot > 0)
                {
                    // The user's entry is added after merging, so knockout goals are never folded
                    // into it.
                    TopScorer tu = new TopScorer();
                    tu.International(myCareer.MyInternationalID(), internationalTeams[myCareer.MyInternationalID()].Country,
                                                     tot, myCareer.MyName, internationalTeams[myCareer.MyInternationalID()].kitIndex,
                                                     internationalTeams[myCareer.MyInternationalID()].ISO, 2);
                    topGoalScorers.Add(tu);
                }
                topGoalScorers.Sort(TopScorerDelegate.Compare);
                // The heading is set after sorting and uses the tournament name.
                guiTopScorerCompetitionName = tournamentNameT;
                for (int i = 0; i < topGoalScorers.Count; i++)
                {
                    if (topGoalScorers[i].goals > 0)
                    {
                        guiTopScorerClub.Add(topGoalScorers[i].clubname);
                        guiTopScorerGoals.Add(topGoalScorers[i].goals);
                        guiTopScorerStriker.Add(topGoalScorers[i].strikername);
                        guiTopScorerKitId.Add(topGoalScorers[i].kitId);
                        guiTopScorerISO.Add(topGoalScorers[i].ISO);
                        guiTopScorerStyle.Add(topGoalScorers[i].style);
                        if (topGoalScorers[i].style == 2)
                        {
                            sortyou = i + 1;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                D.error(e.ToString());
            }
            return sortyou;
        }
        /// <summary>
        /// Moves to position [0] the team based on the selected food chain, rearranging the data so that the selected team takes this position.
        /// </summary>
        /// <param name="teamSel">Team sel.</param>
        public void SwapTeamIndex0Qualifying(int leagueSel, int teamSel, int conf)
        {
            // results
            for (int i = 0; i < numberOfTeamsInLeagueLengthQ[leagueSel]; i++)
            {
                // Moves the team at slot teamSel of group leagueSel into slot 0, swapping its
                // results, table row, team ID and striker goals with slot 0's, and zeroes the
                // group's user goals. For WC competitions it then exchanges the group's whole team
                // list with the first group of its groupLimits row and points myLeagueQualifying
                // there; otherwise the exchange is with group 0.
                int temp = scoredQ[leagueSel][0][i];
                scoredQ[leagueSel][0][i] = scoredQ[leagueSel][teamSel][i];
                scoredQ[leagueSel][teamSel][i] = temp;
                temp = concededQ[leagueSel][0][i];
                concededQ[leagueSel][0][i] = concededQ[leagueSel][teamSel][i];
                concededQ[leagueSel][teamSel][i] = temp;
            }
            // league table
            for (int i = 0; i < 7; i++)
            {
                int tmp = leagueTableQ[leagueSel][0][i];
                leagueTableQ[leagueSel][0][i] = leagueTableQ[leagueSel][teamSel][i];
                leagueTableQ[leagueSel][teamSel][i] = tmp;
            }
            // mygoals - all for one needs to be with one on the team.
            for (int i = 0; i < MAX_GROUP_GAMES_QUALIFYING; i++) // ie 10
            {
                // User goals are kept per group and week, so they are reset rather than swapped.
                myGoalsQ[leagueSel][i] = 0; // always zero and this is the highest
            }
            // fixtures
            int tmp2 = teamsQ[leagueSel][0];
            teamsQ[leagueSel][0] = teamsQ[leagueSel][teamSel];
            teamsQ[leagueSel][teamSel] = tmp2;
            // goals
            tmp2 = topGoalScorersQ[leagueSel][0];
            topGoalScorersQ[leagueSel][0] = topGoalScorersQ[leagueSel][teamSel];
            topGoalScorersQ[leagueSel][teamSel] = tmp2;
            // match the fixtures and columns for alignment
            int firstGroup = 0;
            if (tournamentType == "WC")
            {
                for (int i = 0; i < groupLimits.GetLength(0); i++)
                {
                    if (leagueSel >= groupLimits[i, 0] && leagueSel <= groupLimits[i, 1])
                    {
                        firstGroup = groupLimits[i, 0];
                        myLeagueQualifying = firstGroup; // global declaration
                    }
                }
            }
            // Only team IDs move in this exchange; results and tables of the two groups stay where
            // they were.
            for (int i = 0; i < numberOfTeamsInLeagueLengthQ[leagueSel]; i++)
            {
                int tmp = teamsQ[firstGroup][i];
                teamsQ[firstGroup][i] = teamsQ[leagueSel][i];
                teamsQ[leagueSel][i] = tmp;
            }
        }

        //
        //
        public void SwapTeamIndex0Tournament(int leagueSel, int teamSel)
        {
            // results
            for (int i = 0; i < numberOfGroupGamesT; i++)
            {
                // Moves slot teamSel of tournament group leagueSel into slot 0, swapping results
                // for numberOfGroupGamesT weeks, the table row, the team ID and striker goals. It
                // then exchanges the group's team list with group 0 and sets myLeagueTournament to
                // 0.
                int temp = scoredT[leagueSel][0][i];
                scoredT[leagueSel][0][i] = scoredT[leagueSel][teamSel][i];
                scoredT[leagueSel][teamSel][i] = temp;
                temp = concededT[leagueSel][0][i];
                concededT[leagueSel][0][i] = concededT[leagueSel][teamSel][i];
                concededT[leagueSel][teamSel][i] = temp;
            }
            // league table
            for (int i = 0; i < 7; i++)
            {
                int tmp = leagueTableT[leagueSel][0][i];
                leagueTableT[leagueSel][0][i] = leagueTableT[leagueSel][teamSel][i];
                leagueTableT[leagueSel][teamSel][i] = tmp;
            }
            // fixtures
            int tmp2 = teamsT[leagueSel][0];
            teamsT[leagueSel][0] = teamsT[leagueSel][teamSel];
            teamsT[leagueSel][teamSel] = tmp2;
            // goals
            tmp2 = topGoalScorersT[leagueSel][0];
            topGoalScorersT[leagueSel][0] = topGoalScorersT[leagueSel][teamSel];
            topGoalScorersT[leagueSel][teamSel] = tmp2;
            for (int i = 0; i < numberOfTeamsInLeagueLengthT; i++)
            {
                int tmp = teamsT[0][i];
                teamsT[0][i] = teamsT[leagueSel][i];
                teamsT[leagueSel][i] = tmp;
            }
            myLeagueTournament = 0;
        }

        //
        public void SwapTeamIndex0Knockout(Career myCareer)
        {
            // For each round that contains the user, swaps the user's slot with slot 0: per-leg
            // results, penalties, team ID and striker goals. It also zeroes the user's per-leg
            // goals for that round. Rounds without the user are left alone.
            for (int i = 0; i < numberOfKnockoutRounds; i++) // for all Rounds
            {
                for (int j = 0; j < numberOfKOTeams[i]; j++) // for all team in a round
                {
                    if (koTeams[i][j] == myCareer.MyInternationalID())
                    {
                        int temp = 0;
                        // A user already at slot 0 is swapped with itself, but the goal reset
                        // still runs.
                        for (int k = 0; k < numberOfLegs[i]; k++) // swap results and goals
                        {
                            temp = koScored[i][0][k];
                            koScored[i][0][k] = koScored[i][j][k];
                            koScored[i][j][k] = temp;
                            temp = koConceded[i][0][k];
                            koConceded[i][0][k] = koConceded[i][j][k];
                            koConceded[i][j][k] = temp;
                            temp = koVenue[i][k];
                            koVenue[i][k] = koVenue[i][k];
                            koVenue[i][k] = temp;
                            myKOGoals[i][k] = 0;
                        }
                        temp = koPenalties[i][0];
                        koPenalties[i][0] = koPenalties[i][j];
                        koPenalties[i][j] = temp;
                        temp = koTeams[i][0];
                        koTeams[i][0] = koTeams[i][j];
                        koTeams[i][j] = temp;
                        temp = koTopGoalScorers[i][0];
                        koTopGoalScorers[i][0] = koTopGoalScorers[i][j];
                        koTopGoalScorers[i][j] = temp;
                    }
                }
            }
        }

        //
        //
        /// <summary>
        /// Finds the index of the team and moves it to the first position.
        /// </summary>
        /// <param name="myCareer">My career.</param>
        /// <param name="intTeams">Int teams.</param>
        public void FindIntIDQualifying(Career myCareer, System.Collections.Generic.List<International> intTeams)
        {
            // Searches every qualifying group for the user and moves them to slot 0 through
            // SwapTeamIndex0Qualifying. It then posts a news item listing the teams of group
            // myLeagueQualifying.
            bool swap = false;
            for (int i = 0; i < numberOfLeaguesLengthQ; i++)
            {
                for (int j = 0, c = numberOfTeamsInLeagueLengthQ[i]; j < c; j++)
                {
                    if (teamsQ[i][j] == myCareer.MyInternationalID())
                    {
                        SwapTeamIndex0Qualifying(i, j, myLeagueQualifying);
                        swap = true;
                    }
                }
            }
            if (swap)
            {
                string output = tournamentNameQ + " " + tableNamesQ[myLeagueQualifying] + " draw - ";
                string teams = string.Empty;
                string separator = string.Empty;
                for (int i = 0; i < numberOfTeamsInLeagueLengthQ[myLeagueQualifying]; i++)
                {
                    teams = teams + separator + intTeams[teamsQ[myLeagueQualifying][i]].Country;
                    separator = ", ";
                }
                BreakingNews.AddMessage(output + teams);
            }
        }

        //
        //
        /// <summary>Finds the index of the team and moves it to the first position.</summary>
        public void FindIntIDTournament(Career myCareer, System.Collections.Generic.List<International> intTeams)
        {
            // Finds the user's tournament group, moves the user to group 0, slot 0, and posts a
            // news item naming that group and its teams.
            bool swap = false;
            for (int i = 0; i < numberOfLeaguesLengthT; i++)
            {
                for (int j = 0; j < numberOfTeamsInLeagueLengthT; j++)
                {
                    if (teamsT[i][j] == myCareer.MyInternationalID())
                    {
                        myLeagueTournament = i;
                        SwapTeamIndex0Tournament(i, j);
                        swap = true;
                    }
                }
            }
            if (swap)
            {
                string output = tournamentNameT + " " + Localization.Get(tableNamesT[myLeagueTournament]) + " - ";
                string teams = string.Empty;
                string separator = string.Empty;
                for (int i = 0; i < numberOfTeamsInLeagueLengthT; i++)
                {
                    teams = teams + separator + intTeams[teamsT[myLeagueTournament][i]].Country;
                    separator = ", ";
                }
                BreakingNews.AddMessage(output + teams);
            }
        }

        //
        //
        /// <summary>
        /// Finds the index of the team and moves it to the first position.
        /// </summary>
        /// <param name="myCareer">My career.</param>
        /// <param name="intTeams">Int teams.</param> 
        public void FindIntIDKnockout(Career myCareer, System.Collections.Generic.List<International> intTeams)
        {
            // Like SwapTeamIndex0Knockout, but only results and team IDs change places; penalties
            // and striker goals stay in their slots.
            for (int i = 0; i < numberOfKnockoutRounds; i++)
            {
                for (int j = 0; j < numberOfKOTeams[i]; j++)
                {
                    if (koTeams[i][j] == myCareer.MyInternationalID())
                    {
                        int temp = 0;
                        for (int k = 0; k < numberOfLegs[i]; k++)
                        {
                            temp = koScored[i][0][k];
                            koScored[i][0][k] = koScored[i][j][k];
                            koScored[i][j][k] = temp;
                            temp = koConceded[i][0][k];
                            koConceded[i][0][k] = koConceded[i][j][k];
                            koConceded[i][j][k] = temp;
                            temp = koVenue[i][k];
                            koVenue[i][k] = koVenue[i][k];
                            koVenue[i][k] = temp;
                            myKOGoals[i][k] = 0;
                        }
                        temp = koTeams[i][0];
                        koTeams[i][0] = koTeams[i][j];
                        koTeams[i][j] = temp;
                    }
                }
            }
        }

        // check if the tournament has a team list
        /// <summary>
        /// Determines whether the tournament has started is the specified val.
        /// </summary>
        /// <returns><c>true</c> if the tournament has started is the specified val; otherwise, <c>false</c>.</returns>
        public bool TournamentStarted()
        {
            // True once group 0, slot 0 holds an index above 0, which the tournament draw
            // provides.
            if (teamsT[0][0] > 0)
            {
                return true;
            }
            return false;
        }

        // clear the league table data to allow reuse of the results structure
        /// <summary>
        /// Clears the league table data.
        /// </summary>
        public void ClearLeagueTableData()
        {
            // Zeroes the team slots and table rows of both group phases; knockout data is left to
            // ClearResults.
            for (int i = 0; i < numberOfLeaguesLengthQ; i++)
            {
                for (int j = 0; j < numberOfTeamsInLeagueLengthQ[i]; j++)
                {
                    teamsQ[i][j] = 0;
                    for (int k = 0; k < 7; k++)
                    {
                        leagueTableQ[i][j][k] = 0;
                    }
                }
            }
            for (int i = 0; i < numberOfLeaguesLengthT; i++)
            {
                for (int j = 0; j < numberOfTeamsInLeagueLengthT; j++)
                {
                    teamsT[i][j] = 0;
                    for (int k = 0; k < 7; k++)
                    {
                        leagueTableT[i][j][k] = 0;
                    }
                }
            }
        }

        //
        // needs to be called on career restart to reuse the existing teams in comp
        /// <summary>
        /// Clears the results.
        /// </summary>
        public void ClearResults()
        {
            // Resets the counters, group selections and wonCup, sets results to -1, and zeroes
            // scorer totals, user goals and statuses, plus the knockout teams and penalties. Team
            // slots, tables and fixtures of the group phases are not touched here.
            gameWeekQ = 0;//reset
            gameWeekT = 0;
            gameWeekKO = 0;
            myLeagueQualifying = 0;
            myLeagueTournament = 0;
            wonCup = false;
            for (int i = 0; i < numberOfLeaguesLengthQ; i++)
            {
                for (int j = 0; j < numberOfTeamsInLeagueLengthQ[i]; j++)
                {
                    topGoalScorersQ[i][j] = 0;
                    for (int k = 0; k < MAX_GROUP_GAMES_QUALIFYING; k++)
                    {
                        scoredQ[i][j][k] = -1;
                        concededQ[i][j][k] = -1;
                    }
                }
            }
            for (int i = 0; i < numberOfLeaguesLengthQ; i++)
            {
                for (int j = 0; j < MAX_GROUP_GAMES_QUALIFYING; j++)
                {
                    myGoalsQ[i][j] = 0;
                    statusQ[i][j] = 0;
                }
            }
            for (int i = 0; i < numberOfKnockoutRounds; i++)
            {
                for (int j = 0; j < numberOfKOTeams[i]; j++)
                {
                    koTeams[i][j] = 0;
                    koPenalties[i][j] = 0;
                    koTopGoalScorers[i][j] = 0;
                    for (int k = 0; k < numberOfLegs[i]; k++)
                    {
                        koScored[i][j][k] = -1;
                        koConceded[i][j][k] = -1;
                        myKOGoals[i][k] = 0;
                        koStatus[i][k] = 0;
                    }
                }
            }
            for (int i = 0; i < numberOfLeaguesLengthT; i++)
            {
                for (int j = 0; j < numberOfTeamsInLeagueLengthT; j++)
                {
                    topGoalScorersT[i][j] = 0;
                    for (int k = 0; k < MAX_GROUP_GAMES_TOURNAMENT; k++)
                    {
                        scoredT[i][j][k] = -1;
                        concededT[i][j][k] = -1;
                    }
                }
            }
            for (int i = 0; i < numberOfLeaguesLengthT; i++)
            {
                for (int j = 0; j < MAX_GROUP_GAMES_TOURNAMENT; j++)
                {
                    myGoalsT[i][j] = 0;
                    statusT[i][j] = 0;
                }
            }
        }

        //
        // results of successes in tournament
        //
        /// <summary>
        /// Prints the finals.
        /// </summary>
        /// <param name="intTeams">Int teams.</param>
        public void PrintFinals(System.Collections.Generic.List<International> intTeams)
        {
        }

        // all time striker shown in processing order... 
        /// <summary>
        /// Prints the alltime strikers.
        /// </summary>
        /// <param name="intTeams">Int teams.</param>
        public void PrintAlltimeStrikers(System.Collections.Generic.List<International> intTeams)
        {
        }

        // getters for params defined in teamPlay
        /// <summary>
        /// Gets the quality XP.
        /// </summary>
        /// <returns>The quality XP.</returns>
        public int GetQualXP()
        {
            return qXP;
        }

        /// <summary>
        /// Gets the table XP.
        /// </summary>
        /// <returns>The table XP.</returns>
        public int GetTableXP()
        {
            return tableXP;
        }

        public int GetKOXP()
        {
            // Past the last round, the last round's XP is returned instead of reading beyond the
            // array.
            if (gameWeekKO >= numberOfKnockoutRounds)
            {
                return koXP[numberOfKnockoutRounds - 1];
            }
            return koXP[gameWeekKO];
        }

        // save 'just the results' data
        public void SaveData(string path)
        {
            // Writes one value per line in a fixed order that LoadData reads back the same way, so
            // the two methods must change together. FileMode.Create replaces an existing file.
            path = path + this.saveFilename;
            FileStream fs = new FileStream(path, FileMode.Create);
            if (fs.CanWrite == true)
            {
                // Create an instance of buffered StreamWriter class
                StreamWriter file = new StreamWriter(fs);
                file.WriteLine(gameWeekQ);
                file.WriteLine(myLeagueQualifying);
                file.WriteLine(myLeagueTournament);
                // The bool is written as True or False, which bool.Parse accepts.
                file.WriteLine(wonCup);
                // save data for qualifying
                for (int i = 0; i < numberOfLeaguesLengthQ; i++)
                {
                    for (int j = 0; j < numberOfTeamsInLeagueLengthQ[i]; j++)
                    {
                        file.WriteLine(teamsQ[i][j]);
                        file.WriteLine(topGoalScorersQ[i][j]);
                        // User goals and status are per group and week but are written once per
                        // team, so each value repeats n times; LoadData reads them back the same
                        // number of times.
                        for (int k = 0; k < MAX_GROUP_GAMES_QUALIFYING; k++) // always possible, draw phase holds this
                        {
                            file.WriteLine(scoredQ[i][j][k]);
                            file.WriteLine(concededQ[i][j][k]);
                            file.WriteLine(myGoalsQ[i][k]);
                            file.WriteLine(statusQ[i][k]);
                        }
                        for (int k = 0; k < 7; k++)
                        {
                            file.WriteLine(leagueTableQ[i][j][k]);
                        }
                    }
                }
                // save data for group stage
                file.WriteLine(gameWeekT);
                for (int i = 0; i < numberOfLeaguesLengthT; i++)
                {
                    for (int j = 0; j < numberOfTeamsInLeagueLengthT; j++)
                    {
                        file.WriteLine(teamsT[i][j]);
                        file.WriteLine(topGoalScorersT[i][j]);
                        for (int k = 0; k < MAX_GROUP_GAMES_TOURNAMENT; k++) // always possible
                        {
                            file.WriteLine(scoredT[i][j][k]);
                            file.WriteLine(concededT[i][j][k]);
                            file.WriteLine(myGoalsT[i][k]);
                            file.WriteLine(statusT[i][k]);
                        }
                        for (int k = 0; k < 7; k++)
                        {
                            file.WriteLine(leagueTableT[i][j][k]);
                        }
                    }
                }
                // save data for knockout
                file.WriteLine(gameWeekKO);
                file.WriteLine(currentLeg);
                for (int i = 0; i < numberOfKnockoutRounds; i++)
                {
                    for (int j = 0; j < numberOfKOTeams[i]; j++)
                    {
                        file.WriteLine(koFixtures[i][j]);
                        file.WriteLine(koTeams[i][j]);
                        file.WriteLine(koPenalties[i][j]);
                        file.WriteLine(koTopGoalScorers[i][j]);
                        // The leg count is written per team and read back into numberOfLegs before
                        // that team's leg values.
                        file.WriteLine(numberOfLegs[i]);
                        for (int k = 0; k < numberOfLegs[i]; k++)
                        {   // due to shifting of numberegs and venue variables, these need variable representation
                            file.WriteLine(koScored[i][j][k]);
                            file.WriteLine(koConceded[i][j][k]);
                            file.WriteLine(myKOGoals[i][k]);
                            file.WriteLine(koStatus[i][k]);
                        }
                    }
                }
                // Venues follow the knockout block, one line per round and leg.
                for (int i = 0; i < koVenue.GetLength(0); i++)
                {
                    for (int j = 0; j < koVenue[i].GetLength(0); j++)
                    {
                        file.WriteLine(koVenue[i][j]);
                    }
                }
                // save completed competition results
                file.WriteLine(finals.Count);
                // Finals follow as a count and then one semicolon-joined line each.
                for (int i = 0; i < finals.Count; i++)
                {
                    string str = finals[i].winintid + ";" + finals[i].rupintid + ";" + finals[i].score + ";" + finals[i].pens;
                    file.WriteLine(str);
                }
                // Closing the writer flushes it; fs.Close below runs in both cases.
                file.Close();
            }
            fs.Close();
        }

        //
        public void LoadData(string path)
        {
            // Reads the file SaveData wrote, in the same order, into arrays sized by Initialise;
            // with no file nothing changes. A parse error is logged and leaves the values read so
            // far in place.
            path = path + this.saveFilename;
            if (!File.Exists(path))
            {
                return;
            }
            FileStream fs = new FileStream(path, FileMode.Open);
            if (fs.CanRead == true)
            {
                StreamReader file = new StreamReader(fs);
                //
                try
                {
                    gameWeekQ = System.Convert.ToInt32(file.ReadLine());
                    myLeagueQualifying = System.Convert.ToInt32(file.ReadLine());
                    myLeagueTournament = System.Convert.ToInt32(file.ReadLine());
                    wonCup = bool.Parse(file.ReadLine());
                    // load data for qualifying
                    for (int i = 0; i < numberOfLeaguesLengthQ; i++)
                    {
                        for (int j = 0; j < numberOfTeamsInLeagueLengthQ[i]; j++)
                        {
                            teamsQ[i][j] = System.Convert.ToInt32(file.ReadLine());
                            topGoalScorersQ[i][j] = System.Convert.ToInt32(file.ReadLine());
                            for (int k = 0; k < MAX_GROUP_GAMES_QUALIFYING; k++) // always possible, draw phase holds this
                            {
                                scoredQ[i][j][k] = System.Convert.ToInt32(file.ReadLine());
                                concededQ[i][j][k] = System.Convert.ToInt32(file.ReadLine());
                                myGoalsQ[i][k] = System.Convert.ToInt32(file.ReadLine());
                                statusQ[i][k] = int.Parse(file.ReadLine());
                            }
                            for (int k = 0; k < 7; k++)
                            {
                                leagueTableQ[i][j][k] = System.Convert.ToInt32(file.ReadLine());
                            }
                        }
                    }
                    // load data for group stage
                    gameWeekT = System.Convert.ToInt32(file.ReadLine());
                    for (int i = 0; i < numberOfLeaguesLengthT; i++)
                    {
                        for (int j = 0; j < numberOfTeamsInLeagueLengthT; j++)
                        {
                            teamsT[i][j] = System.Convert.ToInt32(file.ReadLine());
                            topGoalScorersT[i][j] = System.Convert.ToInt32(file.ReadLine());
                            for (int k = 0; k < MAX_GROUP_GAMES_TOURNAMENT; k++) // always possible
                            {
                                scoredT[i][j][k] = System.Convert.ToInt32(file.ReadLine());
                                concededT[i][j][k] = System.Convert.ToInt32(file.ReadLine());
                                myGoalsT[i][k] = System.Convert.ToInt32(file.ReadLine());
                                statusT[i][k] = int.Parse(file.ReadLine());
                            }
                            for (int k = 0; k < 7; k++)
                            {
                                leagueTableT[i][j][k] = System.Convert.ToInt32(file.ReadLine());
                            }
                        }
                    }
                    // load data for knockout
                    gameWeekKO = System.Convert.ToInt32(file.ReadLine());
                    currentLeg = System.Convert.ToInt32(file.ReadLine());
                    for (int i = 0; i < numberOfKnockoutRounds; i++)
                    {
                        for (int j = 0; j < numberOfKOTeams[i]; j++)
                        {
                            koFixtures[i][j] = System.Convert.ToInt32(file.ReadLine());
                            koTeams[i][j] = System.Convert.ToInt32(file.ReadLine());
                            koPenalties[i][j] = System.Convert.ToInt32(file.ReadLine());
                            koTopGoalScorers[i][j] = System.Convert.ToInt32(file.ReadLine());
                            // The saved leg count replaces the one from Initialise, and the loop
                            // below uses it. A count larger than the allocated arrays throws, and
                            // the error is logged.
                            numberOfLegs[i] = System.Convert.ToInt32(file.ReadLine());
                            for (int k = 0; k < numberOfLegs[i]; k++)
                            {
                                koScored[i][j][k] = System.Convert.ToInt32(file.ReadLine());
                                koConceded[i][j][k] = System.Convert.ToInt32(file.ReadLine());
                                myKOGoals[i][k] = System.Convert.ToInt32(file.ReadLine());
                                koStatus[i][k] = int.Parse(file.ReadLine());
                            }
                        }
                    }
                    for (int i = 0; i < koVenue.GetLength(0); i++)
                    {
                        for (int j = 0; j < koVenue[i].GetLength(0); j++)
                        {
                            koVenue[i][j] = int.Parse(file.ReadLine());
                        }
                    }
                    //
                    // load in any completed competition results (For example, winning the World Cup)
                    //
                    int n = int.Parse(file.ReadLine());
                    // finals is replaced by the saved list; prevFinals keeps what Initialise read.
                    finals.Clear();
                    for (int i = 0; i < n; i++)
                    {
                        string[] fns = file.ReadLine().Split(';');
                        FinalDef fd = new FinalDef(int.Parse(fns[0]), int.Parse(fns[1]), fns[2], fns[3]);
                        finals.Add(fd);
                    }
                }
                catch (System.Exception e)
                {
                    D.error(e.ToString() + "Competition load error");
                }
                file.Close();
            }
            //
            fs.Close();
        }
    }
}
