using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using SoccerStrikerEngine;

/// <summary>
/// The career engine: one object named "SSEngine", made from Data/SSEngine and kept across scenes.
/// Awake builds the world from the data files, then loads the saved career if there is one.
/// </summary>
public partial class SSEngine : MonoBehaviour
{
	public static bool automatic = true;

	public Career myCareer = new Career();
	public WorldLeagues worldLeagues = new WorldLeagues();
	public List<International> internationalTeams = new List<International>();
	public List<Club> clubs = new List<Club>();
	public Transfers xfers = new Transfers();
	public Contract contracts = new Contract();
	public StrikerSkills mySkills = new StrikerSkills();
	public MatchStatus matchStatus = new MatchStatus();
	public XPBrain xpBrain = new XPBrain();
	public Honours myHonours = new Honours();
	public Alltime allTime = new Alltime();
	public Coins myCoins;
	public ProLicense proLicense;

	const string careerFilename = "/career.dat";

	// The season (domestic league, cup, calendar) and the competitions (cl, interContinental,
	// intFriendly) live in their own parts of SSEngine.
	partial void CreateCompetitions();
	partial void InitialiseSeason();
	partial void ClubChanged();
	partial void SaveSeason(string path);
	partial void LoadSeason(string path);
	partial void SaveCompetitions(string path);
	partial void LoadCompetitions(string path);

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		myCoins = new Coins();
		proLicense = new ProLicense();
		worldLeagues.Load(Resources.Load("Data/world") as TextAsset, Resources.Load("Data/clubs") as TextAsset, internationalTeams, clubs);
		CreateCompetitions();
		LoadGameData();
	}

	/// <summary>
	/// Offers from clubs near the player's reputation, and from his own club when he has one.
	/// </summary>
	public void GenerateTransferOffers()
	{
		xfers.offers.Clear();
		contracts.ClearAll();

		if (myCareer.HasAClub())
		{
			AddOffer(clubs[myCareer.teamID[0]]);
		}

		List<Club> candidates = new List<Club>();
		for (int i = 1; i < clubs.Count; i++)
		{
			if (Mathf.Abs(clubs[i].Strength - myCareer.reputation) <= 3 && (!myCareer.HasAClub() || i != myCareer.teamID[0]))
			{
				candidates.Add(clubs[i]);
			}
		}

		// One offer from a club of his own country comes first when there is one.
		for (int i = 0; i < candidates.Count; i++)
		{
			if (candidates[i].confID == myCareer.myConfederation && candidates[i].countryID == myCareer.myCountry)
			{
				AddOffer(candidates[i]);
				candidates.RemoveAt(i);
				break;
			}
		}

		while (xfers.offers.Count < Transfers.maxOffers && candidates.Count > 0)
		{
			int pick = UnityEngine.Random.Range(0, candidates.Count);
			AddOffer(candidates[pick]);
			candidates.RemoveAt(pick);
		}
		PlayerPrefs.SetInt("OfferID", 0);
	}

	void AddOffer(Club club)
	{
		Offer offer = new Offer();
		offer.Make(club, worldLeagues, myCareer.reputation, myCareer.HasAClub() && club.clubID != myCareer.teamID[0]);
		int entry = worldLeagues.Qualification(club.confID, club.countryID, club.lastLeagueIndex, club.lastLeaguePos, worldLeagues.numberOfTeamsInLeagueLength[club.confID][club.countryID][club.lastLeagueIndex]);
		offer.inCLS = entry == WorldLeagues.CLS;
		offer.inCLQ = entry == WorldLeagues.CLQ;
		offer.inEL = entry == WorldLeagues.EL;
		xfers.offers.Add(offer);
		contracts.AddDictionaryEntry(club.clubID, offer);
	}

	/// <summary>
	/// A new career at the club of the chosen offer.
	/// </summary>
	public void InitialiseNewGame(int iConf, int iCountry, int iLeague, int offerId, int goalbonusOfferIndex)
	{
		Offer offer = xfers.offers[offerId];
		myCareer.NewCareer();
		myHonours.Clear();
		matchStatus = new MatchStatus();
		xpBrain = new XPBrain();
		mySkills = new StrikerSkills();
		JoinClub(iConf, iCountry, iLeague, offer, 0, goalbonusOfferIndex);
		InitialiseSeason();
		SaveGameData(automatic);
	}

	/// <summary>
	/// A move to the club of the chosen offer; the old club stays in the history.
	/// </summary>
	public void Sign(int iConf, int iCountry, int internationalID, int iLeague, int offerId, int goalbonusOfferIndex)
	{
		Offer offer = xfers.offers[offerId];
		JoinClub(iConf, iCountry, iLeague, offer, offer.transferFee, goalbonusOfferIndex);
		ClubChanged();
		SaveGameData(automatic);
	}

	void JoinClub(int iConf, int iCountry, int iLeague, Offer offer, int fee, int goalbonusOfferIndex)
	{
		myCareer.JoinClub(iConf, iCountry, iLeague, offer.teamID, fee);
		myCareer.ReSign(offer.wageOffer, offer.goalbonusGamble[goalbonusOfferIndex], offer.winbonus, offer.contract);
		myCoins.CollectSignFee(offer.signingFee);
		xfers.offers.Clear();
		contracts.ClearAll();
	}

	public void SaveGameData(bool automatic)
	{
		string path = Application.persistentDataPath;
		FileStream fileStream = new FileStream(path + careerFilename, FileMode.Create);
		StreamWriter writer = new StreamWriter(fileStream);
		myCareer.SaveData(writer);
		xfers.SaveData(writer);
		writer.Close();
		fileStream.Close();

		myHonours.SaveData(path);
		allTime.SaveData();
		myCoins.SaveData();
		SaveSeason(path);
		SaveCompetitions(path);
	}

	/// <summary>
	/// Loads the saved career, if any; with none the engine waits for a new career.
	/// </summary>
	void LoadGameData()
	{
		string path = Application.persistentDataPath;
		if (File.Exists(path + careerFilename))
		{
			FileStream fileStream = new FileStream(path + careerFilename, FileMode.Open);
			StreamReader reader = new StreamReader(fileStream);
			try
			{
				myCareer.LoadData(reader);
				LoadSeason(path);
				xfers.LoadData(reader, clubs, worldLeagues, myCareer);
				for (int i = 0; i < xfers.offers.Count; i++)
				{
					contracts.AddDictionaryEntry(xfers.offers[i].teamID, xfers.offers[i]);
				}
			}
			catch (Exception e)
			{
				D.error(e + " Career load error");
			}
			reader.Close();
			fileStream.Close();

			myHonours.LoadData(path);
			LoadCompetitions(path);
		}
		allTime.LoadData(myCareer);
	}
}
