/*
 * Sets up a stadium with a spawned goal and penalty spot and answers the Stadium base class's
 * pitch queries against a far line at z 55.5. It offers several ways to show spectators.
 * PopulateCrowd builds a two-section grid of random spectators under a crowd-parent object and may
 * give up to ten of them flares. PopulateCrowdBudget spawns one prefab chosen by attendance. The
 * two PopulateCrowdStatic overloads and SetVenue swap this object's own texture, and
 * TurnOffDynamicCrowd hides the crowd parent when it exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SoccerStrikerEngine;
using Object = UnityEngine.Object;

public class Stadium4 : Stadium
{
	/// <summary>
	/// Every pitch query here uses this far line as a strict upper bound on z.
	/// </summary>
	float baseline = 55.5f;
	/// <summary>
	/// Indexed by the venue passed to SetVenue, so only venues 0 and 1 are valid.
	/// </summary>
	string[] pitch = {"Soccer field 4", "Soccer field"};
	
	GameObject goal;
	GameObject stadium;
	GameObject[][][] crowd;
	GameObject flare;
	
	GameObject quad;
	
	GameObject crowdParent;
	
	void Start()
	{
		goal = (GameObject)Object.Instantiate(Resources.Load("Prefabs/PlayMatch/Goal"));
		goal.name = "Goal";
		goal.transform.position = new Vector3(-3.75f, 0, 55.25f);
		
		penaltySpot = new Vector3(0,0.27f,43.9f);
	}
	
	public override Vector3 PenaltySpot()
	{
		return penaltySpot;
	}
	
	public override bool isGoal(Vector3 pos)
	{
		return false;
	}
	
	public override void PopulateCrowd(int attendance, int venue, int mykitId, int oppkitId, bool flares)
	{
		int NO_SECTIONS = 2;
		int NO_ROWS_PER_SECTION = 10;
		int NO_SEATS_PER_ROW = 25;
		
		// Grid size comes from the aspect ratio. A 1920x1080 screen gives 1.778 and 9 rows of 23
		// seats. A 3:2 or 16:10 screen gets 6 rows of 16. A 1024x768 screen gives 1.333 and 9 rows
		// of 19.
		double ratio = (double)Screen.width/(double)Screen.height;
		if (ratio >= 1.777) {
			NO_ROWS_PER_SECTION = 9;
			NO_SEATS_PER_ROW = 23;
		}
		else if (ratio >= 1.774) {
			NO_ROWS_PER_SECTION = 6;
			NO_SEATS_PER_ROW = 17;
		}
		else if (ratio >= 1.49) {
			NO_ROWS_PER_SECTION = 6;
			NO_SEATS_PER_ROW = 16;
		}
		else {
			NO_ROWS_PER_SECTION = 9;
			NO_SEATS_PER_ROW = 19;
		}
		
		//parent object
		crowdParent = (GameObject)Object.Instantiate(Resources.Load("Prefabs/PlayMatch/Striker"));
		crowdParent.transform.position = new Vector3(0, 1.35f, 63.5f);
		crowdParent.name = "Crowd";
		
		// This replaces the row count chosen above but keeps the seat count. A 1920x1080 screen
		// therefore ends with 20 rows of 23 seats, up to 920 spectators over both stands.
		if (Screen.height > 700) {	//hires tablet
			NO_ROWS_PER_SECTION = 20;
		}
		
		// The array is indexed as section, row, seat. Section 0 is the left stand and section 1
		// the right, and both are sized alike.
		crowd = new GameObject[NO_SECTIONS][][];
		if (crowd.GetLength(0) > 0) {
			crowd[0] = new GameObject[NO_ROWS_PER_SECTION][];
			for (int i=0; i<crowd[0].GetLength(0); i++) {
				crowd[0][i] = new GameObject[NO_SEATS_PER_ROW];
			}
		}
		if (crowd.GetLength(0) > 0) {
			crowd[1] = new GameObject[NO_ROWS_PER_SECTION][];
			for (int i=0; i<crowd[1].GetLength(0); i++) {
				crowd[1][i] = new GameObject[NO_SEATS_PER_ROW];
			}
		}
		
		// These are offsets from crowdParent at (0, 1.35, 63.5). Each row sits 0.7 higher and 0.7
		// further along z. posy and posz carry across rows and reset only between the stands.
		float posx = 0;
		float posy = 0;
		float posz = 0;
		
		//left stand
		if (crowd.GetLength(0) > 0) {
			for (int i=0; i<1; i++) {
				for (int j=0; j<crowd[i].GetLength(0); j++) {
					posx = -0.5f;
					for (int k=0; k<crowd[i][j].GetLength(0); k++) {
						// A seat is filled when a roll of 0 to 99 is at most attendance, so
						// attendance 30 fills about 31% of seats. Unfilled seats stay null so the
						// flare step can skip them.
						int attend = UnityEngine.Random.Range(0, 100);
						if (attend <= attendance) {
							int crowdKitA = 0;
							int crowdKitB = 0;
							// Venue 1 dresses the crowd in the opponent's supporter kits and any
							// other venue in the player's. The two columns of Helper.supporters
							// index Helper.supporterPrefabs.
							if (venue == 1) {
								crowdKitA = Helper.supporters[oppkitId, 0];
								crowdKitB = Helper.supporters[oppkitId, 1];
							}
							else {
								crowdKitA = Helper.supporters[mykitId, 0];
								crowdKitB = Helper.supporters[mykitId, 1];
							}
							int specType = UnityEngine.Random.Range(0, 100);
							if (specType < 50) {	//50% fans of team
								crowd[i][j][k] = (GameObject) Object.Instantiate(Resources.Load(Helper.supporterPrefabs[crowdKitA]));
							}
							else if (specType < 80) {	//30% neutral local
								crowd[i][j][k] = (GameObject) Object.Instantiate(Resources.Load(Helper.supporterPrefabs[crowdKitB]));
							}
							else {									//20% random fans
								crowd[i][j][k] = (GameObject) Object.Instantiate(Resources.Load(Helper.supporterPrefabs[UnityEngine.Random.Range(0, Helper.supporterPrefabs.Length)]));
							}
							crowd[i][j][k].transform.parent = crowdParent.transform;
							// Every supporter prefab needs a Spectator2D component, which receives
							// the seat's world position and its section, row and seat indices.
							crowd[i][j][k].GetComponent<Spectator2D>().StartPosition = crowdParent.transform.position + new Vector3(posx, posy, posz);
							crowd[i][j][k].GetComponent<Spectator2D>().Section = i;
							crowd[i][j][k].GetComponent<Spectator2D>().Row = j;
							crowd[i][j][k].GetComponent<Spectator2D>().Seat = k;
						}
						else {
							crowd[i][j][k] = null;
						}
						// Seats step one unit toward negative x. After seat 14 an extra unit opens
						// an aisle, so seat 14 sits at -14.5 and seat 15 at -16.5.
						posx--;
						if (k == 14 || k == 28) {
							posx += -1;
						}
					}
					posy += 0.7f;
					posz += 0.7f;
				}
			}
		}
		
		posx = 0;
		posy = 0;
		posz = 0;
		
		//right stand
		if (crowd.GetLength(0) > 0) {
			for (int i=1; i<2; i++) {
				for (int j=0; j<crowd[i].GetLength(0); j++) {
					posx = 1;
					for (int k=0; k<crowd[i][j].GetLength(0); k++) {
						int attend = UnityEngine.Random.Range(0, 100);
						if (attend <= attendance) {
							int crowdKitA = 0;
							int crowdKitB = 0;
							if (venue == 1) {
								crowdKitA = Helper.supporters[oppkitId, 0];
								crowdKitB = Helper.supporters[oppkitId, 1];
							}
							else {
								crowdKitA = Helper.supporters[mykitId, 0];
								crowdKitB = Helper.supporters[mykitId, 1];
							}
							int specType = UnityEngine.Random.Range(0, 100);
							if (specType < 50) {	//50% fans of team
								crowd[i][j][k] = (GameObject) Object.Instantiate(Resources.Load(Helper.supporterPrefabs[crowdKitA]));
							}
							else if (specType < 80) {	//30% neutral local
								crowd[i][j][k] = (GameObject) Object.Instantiate(Resources.Load(Helper.supporterPrefabs[crowdKitB]));
							}
							else {									//20% random fans
								crowd[i][j][k] = (GameObject) Object.Instantiate(Resources.Load(Helper.supporterPrefabs[UnityEngine.Random.Range(0, Helper.supporterPrefabs.Length)]));
							}
							crowd[i][j][k].transform.parent = crowdParent.transform;
							crowd[i][j][k].GetComponent<Spectator2D>().StartPosition = crowdParent.transform.position + new Vector3(posx, posy, posz);
							crowd[i][j][k].GetComponent<Spectator2D>().Section = i;
							crowd[i][j][k].GetComponent<Spectator2D>().Row = j;
							crowd[i][j][k].GetComponent<Spectator2D>().Seat = k;
						}
						else {
							crowd[i][j][k] = null;
						}
						// This mirrors the left stand toward positive x starting from 1. Seat 14
						// sits at x 15, and the aisle puts seat 15 at 17.
						posx++;
						if (k == 14 || k == 28) {
							posx++;
						}
					}
					posy += 0.7f;
					posz += 0.7f;
				}
			}
		}
		
		// Any error while choosing flare carriers is caught and reported through D.error, leaving
		// the built crowd as it is.
		try {
			if (flares) {
				
				List<string> chosenOnes = new List<string>();
				int chosen = 0;
				int checkTime = 0;
				// Each draw picks a section, a row from the lower half and one of the first ten
				// seats. Empty seats and repeats, matched by the section;row;seat key, are
				// skipped. The loop ends after ten carriers or 100 draws, so a thin crowd may get
				// fewer flares.
				do {
					int first = UnityEngine.Random.Range(0, crowd.GetLength(0));
					int second = UnityEngine.Random.Range(0, crowd[first].GetLength(0)/2);
					int third = UnityEngine.Random.Range(0, 10);
					if (crowd[first][second][third] != null) {	//only chose non-null spectators to carry flares
						if (!chosenOnes.Contains(first+";"+second+";"+third)) {
							crowd[first][second][third].GetComponent<Spectator2D>().FlareCarrier(crowdParent.transform);
							chosenOnes.Add(first+";"+second+";"+third);
							chosen++;
						}
					}
					checkTime++;
				}
				while (chosen<10 && checkTime< 100);
			}
		}
		catch (Exception e) {
			D.error("Flare error "+e);
		}
	}
	
	/// <summary>
	/// One prefab is chosen per attendance band, with inclusive upper limits: 20 gives Quad20, 21
	/// gives Quad40, and anything above 80 gives Quad100.
	/// </summary>
	public override void PopulateCrowdBudget(int attendance)
	{
		if (attendance <= 20) {
			quad = (GameObject) Object.Instantiate(Resources.Load("SpectatorQuad/Quad20"));
		}
		else if (attendance <= 40) {
			quad = (GameObject) Object.Instantiate(Resources.Load("SpectatorQuad/Quad40"));
		}
		else if (attendance <= 60) {
			quad = (GameObject) Object.Instantiate(Resources.Load("SpectatorQuad/Quad60"));
		}
		else if (attendance <= 80) {
			quad = (GameObject) Object.Instantiate(Resources.Load("SpectatorQuad/Quad80"));
		}
		else {
			quad = (GameObject) Object.Instantiate(Resources.Load("SpectatorQuad/Quad100"));
		}
		
		// Unity's Object-to-bool conversion is false for a missing or destroyed object, so this
		// logs when no quad is held.
		if (!quad) {
			D.error("No quad gen'd");
		}
	}
	
	public override void PopulateCrowdStatic()
	{
		// Uses one fixed crowd texture regardless of attendance, replacing this renderer's main
		// texture.
		string textureid = "Soccer field_Crowd_static";
		GetComponent<Renderer>().material.mainTexture = Resources.Load(textureid) as Texture;
	}
	
	public override void PopulateCrowdStatic(int attendance)
	{
		string[] textures = {"Soccer_field_Crowd_20",
			"Soccer_field_Crowd_40",
			"Soccer_field_Crowd_60",
			"Soccer_field_Crowd_80",
			"Soccer_field_Crowd_100"};
		// These bands have exclusive upper limits, unlike PopulateCrowdBudget: attendance 20 picks
		// the 40 texture, and 80 or more picks the 100 texture.
		if (attendance < 20) {
			GetComponent<Renderer>().material.mainTexture = Resources.Load(textures[0]) as Texture;
		}
		else if (attendance < 40) {
			GetComponent<Renderer>().material.mainTexture =  Resources.Load(textures[1]) as Texture;
		}
		else if (attendance < 60) {
			GetComponent<Renderer>().material.mainTexture = Resources.Load(textures[2]) as Texture;
		}
		else if (attendance < 80) {
			GetComponent<Renderer>().material.mainTexture = Resources.Load(textures[3]) as Texture;
		}
		else {
			GetComponent<Renderer>().material.mainTexture = Resources.Load(textures[4]) as Texture;
		}
	}
	
	public void SetVenue(int venue)
	{
		// Resources.Load with an as cast yields null when the asset is missing or is not a
		// Texture, and the check below reports that. A venue other than 0 or 1 throws before
		// reaching it.
		GetComponent<Renderer>().material.mainTexture = Resources.Load(pitch[venue]) as Texture;
		if (GetComponent<Renderer>().material.mainTexture == null) {
			D.error("Stadium4 not loaded texture!");
		}
	}
	
	public override bool IsInPlay(Vector3 ballPos)
	{
		// Every bound is strict, so a ball exactly on the far line at z 55.5 or resting at y 0 is
		// out.
		if (ballPos.x > -36.5f && ballPos.x < 36.5f && ballPos.z > 0 && ballPos.z < baseline && ballPos.y > 0) {
			return true;
		}
		return false;
	}
	
	public override bool IsInPenaltyArea(Vector3 ballPos)
	{
        // Height is not checked, so a ball in the air over the box still counts.
        if (ballPos.x > -21.7f && ballPos.x < 21.7f && ballPos.z > 37.75f && ballPos.z < baseline) {
			return true;
		}
		return false;
	}
	
	public override bool IsInSixYardBox(Vector3 ballPos)
	{
        if (ballPos.x > -9.5f && ballPos.x < 9.5f && ballPos.z > 49.5f && ballPos.z < baseline) {
			return true;
		}
		return false;
	}
	
	public override bool IsOutsidePenaltyArea(Vector3 ballPos)
	{
        // Only z is compared with the box front, so a ball at x 30 and z 40 is in play yet neither
        // inside nor outside the penalty area.
        if (IsInPlay(ballPos) && ballPos.z < 37.75f) {
			return true;
		}
		return false;
	}

	public override void TurnOffDynamicCrowd() {
		try {
			// crowdParent exists only after PopulateCrowd has run, so before that this does
			// nothing.
			if (crowdParent != null) {
				crowdParent.SetActive(false);
			}
		}
		catch (Exception e) {
			Debug.LogError(e);
		}
	}
}
