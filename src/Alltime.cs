/*
 * Keeps running totals of games, goals and shots, plus a count of completed careers, across every
 * career played, and persists them as four text lines in the app's persistent data folder. Update
 * adds each played match, and EndOfSeason counts a career once the final season is reached. Check
 * raises each total to at least the current career's own total. LoadData either reads the saved
 * file or, when there is none, seeds the totals from the career through Check. SaveData and
 * LoadData must agree on the line order: games, goals, shots, careers.
 */
#define DEBUG_LEVEL_ERROR

using UnityEngine;
using System.IO;
using SoccerStrikerEngine;

public class Alltime
{
    int allTimeGoals;

    int allTimeGames;

    public int careers;

    int allTimeShots;

    string saveFilename = "/alltime.dat";

    public Alltime()
    {
        allTimeGames = 0;
        allTimeGoals = 0;
        careers = 0;
    }

    public int AllTimeGoals { get { return allTimeGoals; } }

    public int AllTimeGames { get { return allTimeGames; } }

    public int AllTimeShots { get { return allTimeShots; } }

    /// <summary>
    /// Goals as a truncated percentage of shots, e.g. 10 goals from 40 shots gives 2.5 * 10 = 25,
    /// so "25%", and 1 from 3 gives 33.3, so "33%"; with no shots or no goals it returns "(0)"
    /// without a percent sign.
    /// </summary>
    public string ShotAccuracy
    { get {
            string accuracy = "(0)";
            if (allTimeShots == 0 || allTimeGoals == 0)
            {
                accuracy = "(0)";
            }
            else
            {
                float ratio = (100.0f / (float)allTimeShots) * (float)allTimeGoals;
                accuracy = ((int)ratio).ToString() + "%";
            }
            return accuracy;
        }
    }

    /// <summary>
    /// Matches the player did not take part in leave every total unchanged.
    /// </summary>
    public void Update(MatchStatus status, int goals, int shots)
    {
        if (status.didPlay)
        {
            allTimeGames++;
            allTimeGoals += goals;
            allTimeShots += shots;
        }
    }

    /// <summary>
    /// Counts a career as finished when the season number reaches the limit, e.g. season 10 of 10.
    /// </summary>
    public void EndOfSeason(int season, int maxSeasons)
    {
        if (season >= maxSeasons)
        {
            careers++;
        }
    }

    /// <summary>
    /// Shows the number of the career in progress, so with 2 finished careers it reads "#3"; N0
    /// adds group separators in the current culture.
    /// </summary>
    public string NumberOfCareers
    {
        get { return "#" +  (careers + 1).ToString("N0"); }
    }

    /// <summary>
    /// Each total only ever rises here, to the career's own figure when that is higher, so totals
    /// from earlier careers are not lost.
    /// </summary>
    public void Check(Career myCareer)
    {
        if (myCareer.TotalCareerGames() > allTimeGames)
        {
            allTimeGames = myCareer.TotalCareerGames();
        }
        if (myCareer.TotalCareerGoals() > allTimeGoals)
        {
            allTimeGoals = myCareer.TotalCareerGoals();
        }
        if (myCareer.TotalCareerShotsInt() > allTimeShots)
        {
            allTimeShots = myCareer.TotalCareerShotsInt();
        }
    }

    public void SaveData()
    {
        string path = Application.persistentDataPath + saveFilename;
        FileStream fs = new FileStream(path, FileMode.Create);

        if (fs.CanWrite)
        {
			StreamWriter writer = new StreamWriter(fs);

			writer.WriteLine(allTimeGames);
			writer.WriteLine(allTimeGoals);
			writer.WriteLine(allTimeShots);
			writer.WriteLine(careers);

            writer.Close();
        }
        fs.Close();
    }

    public void LoadData(Career myCareer)
    {
        string path = Application.persistentDataPath + saveFilename;
		// Without a saved file, the totals come from the current career instead.
		if (!File.Exists(path))
		{
			Check(myCareer);
			return;
		}

		FileStream fs = new FileStream(path, FileMode.Open);
        if (fs.CanRead)
        {
			StreamReader reader = new StreamReader(fs);

			// A line that is missing or not a number stops parsing; fields read before it keep
			// their new values and the rest keep their old ones.
			try
			{
				allTimeGames = int.Parse(reader.ReadLine());
				allTimeGoals = int.Parse(reader.ReadLine());
				allTimeShots = int.Parse(reader.ReadLine());
				careers = int.Parse(reader.ReadLine());
			}
			catch (System.Exception t)
			{
				D.error(t.ToString());
			}
			reader.Close();
        }
        fs.Close();
    }
}
