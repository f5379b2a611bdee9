/*
 * Sets up a stadium with a spawned goal, a penalty spot and a per-match crowd, and answers the
 * Stadium base class's pitch queries against a far line at z 55.45. PopulateCrowd retextures the
 * stands by venue and sizes a two-section spectator grid from the screen aspect ratio. It fills
 * seats at random under a crowd-parent object and may give flares to up to ten spectators.
 * TurnOffDynamicCrowd hides that parent, so it needs PopulateCrowd to have run first.
 * PopulateCrowdStatic and the texture scrolling in Update act on this object's own renderer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SoccerStrikerEngine;
using Object = UnityEngine.Object;

public class Stadium3 : Stadium
{
	/// <summary>
	/// IsInPlay, IsInPenaltyArea and IsInSixYardBox all use this far line and accept a ball lying
	/// exactly on it.
	/// </summary>
	float baseline = 55.45f;
	
	/// <summary>
	/// Indexed by the venue passed to PopulateCrowd, so this array needs an entry for every venue
	/// value used.
	/// </summary>
	public Texture[] gradas;
	public bool animateCrowd;
	/// <summary>
	/// Update scrolls the texture by scrollSpeed/10 per second, which is 0.5 at this default.
	/// </summary>
	float scrollSpeed = 5;
	float offset;
	
	GameObject goal;
	GameObject[][][] crowd;
	GameObject crowdParent;
	
	void Start()
	{
		goal = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/Goal"));
		goal.name = "Goal";
		goal.transform.position = new Vector3(-3.75f, 0, 55.25f);
		
		// Stored in the inherited field that PenaltySpot returns, so calls made before Start has
		// run do not see this value.
		penaltySpot = new Vector3(0,0.1f,43.9f);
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
		// Renderer.materials returns this renderer's own material instances, so swapping the stand
		// texture affects only this stadium.
		Material[] mats = GetComponent<Renderer>().materials;
		for (int i=0; i<mats.Length; i++) {
			if (mats[i].name.Contains("gradas")) {
				mats[i].mainTexture = gradas[venue];
			}
		}
		
		int NO_SECTIONS = 2;
		int NO_ROWS_PER_SECTION = 9;
		int NO_SEATS_PER_ROW = 20;
			
		// Grid size comes from the aspect ratio. A 1920x1080 screen gives 1.778 and 8 rows of 28
		// seats. A 3:2 or 16:10 screen falls in the 1.49 band with 6 rows of 15. A 1024x768 screen
		// gives 1.333 and 8 rows of 19.
		double ratio = (double)Screen.width/(double)Screen.height;
		if (ratio >= 1.777) {

			NO_ROWS_PER_SECTION = 8;
			NO_SEATS_PER_ROW = 28;
		}
		else if (ratio >= 1.774) {

			NO_ROWS_PER_SECTION = 6;
			NO_SEATS_PER_ROW = 18;
		}
		else if (ratio >= 1.49) {
			
			NO_ROWS_PER_SECTION = 6;
			NO_SEATS_PER_ROW = 15;
		}
		else {
			
			NO_ROWS_PER_SECTION = 8;
			NO_SEATS_PER_ROW = 19;
		}
		
		//parent object
		crowdParent = (GameObject)Object.Instantiate(Resources.Load("Prefabs/PlayMatch/Striker"));
		crowdParent.transform.position = new Vector3(0, 1.6f, 73);
		crowdParent.name = "Crowd";
		
		// The array is indexed as section, row, seat. Section 0 is the left stand and section 1
		// the right, and both have the same row and seat counts.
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
		
		// These are offsets from crowdParent at (0, 1.6, 73). posy and posz carry over from row to
		// row, so each row sits 0.7 higher and 1.5 further along z. They are reset only between
		// the two stands.
		float posx = 0;
		float posy = 0;
		float posz = 0;
		float rot = 0;
		
		//left stand
		if (crowd.GetLength(0) > 0) {
			for (int i=0; i<1; i++) {
				for (int j=0; j<crowd[i].GetLength(0); j++) {
					posx = -0.5f;
					rot = 0;
					for (int k=0; k<crowd[i][j].GetLength(0); k++) {
						// A seat is filled when a roll of 0 to 99 is at most attendance.
						// Attendance 50 fills about 51% of seats, and 99 or more fills all of
						// them. Unfilled seats stay null, which the flare step checks for.
						int attend = UnityEngine.Random.Range(0, 100);
						if (attend <= attendance) {
							int crowdKitA = 0;
							int crowdKitB = 0;
							// With venue 1 the crowd wears the opponent's supporter kits,
							// otherwise the player's. Both columns of Helper.supporters are
							// indices into Helper.supporterPrefabs.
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
							// Every supporter prefab must carry a Spectator2D component, which
							// receives the seat's world position and its section, row and seat
							// indices.
							crowd[i][j][k].GetComponent<Spectator2D>().StartPosition = crowdParent.transform.position + new Vector3(posx, posy, posz);
							crowd[i][j][k].GetComponent<Spectator2D>().Section = i;
							crowd[i][j][k].GetComponent<Spectator2D>().Row = j;
							crowd[i][j][k].GetComponent<Spectator2D>().Seat = k;
						}
						else {
							crowd[i][j][k] = null;
						}
						// The left stand steps one unit toward negative x per seat. After seat 4
						// the next seat jumps to x -7: seat 4 sits at -4.5 and seat 5 at -7, which
						// leaves a gap.
						posx--;
						if (k == 4) {
							posx = -7;
							rot -= 0.5f;
						}
					}
					posy += 0.7f;
					posz += 1.5f;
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
					rot = 0;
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
						// The right stand steps toward positive x starting from 1. Seat 6 sits at
						// x 7, and the reset puts seat 7 at 9, skipping one position.
						posx++;
						if (k == 6) {
							rot += 0.5f;
							posx = 9;
						}
					}
					posy += 0.7f;
					posz += 1.5f;
				}
			}
		}
		
		// Errors while handing out flares are caught and reported through D.error, so the crowd
		// already built stays in place.
		try {
			if (flares) {
				List<string> chosenOnes = new List<string>();
				int chosen = 0;
				int checkTime = 0;
				// Each draw picks a section, a row from the lower half and one of the first ten
				// seats; with 8 rows, for example, only rows 0 to 3 are drawn. The loop stops
				// after ten carriers or 100 draws, so a sparse crowd can end up with fewer than
				// ten flares.
				do {
					int first = UnityEngine.Random.Range(0, crowd.GetLength(0));
					int second = UnityEngine.Random.Range(0, crowd[first].GetLength(0)/2);
					int third = UnityEngine.Random.Range(0, 10);
					if (crowd[first][second][third] != null) {	//only chose non-null spectators to carry flares
						// The section;row;seat string key stops the same spectator from being
						// chosen twice.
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
	
	public override void PopulateCrowdStatic()
	{
		string textureid = "Textures/textura_estadio";
		// Replaces this renderer's main texture with one fixed crowd texture, whatever the
		// attendance.
		GetComponent<Renderer>().material.mainTexture = Resources.Load(textureid) as Texture;
	}
	
	public override bool IsInPlay(Vector3 ballPos)
	{
		if (ballPos.x > -37.5f && ballPos.x < 37.5f && ballPos.z > 0 && ballPos.z <= baseline && ballPos.y > 0) {
			return true;
		}
		return false;
	}
	
	public override bool IsInPenaltyArea(Vector3 ballPos)
	{
		// Height is not tested here or in the six-yard box check, so a ball in the air above the
		// box still counts.
		if (ballPos.x > -20.0f && ballPos.x < 20.0f && ballPos.z > 38.7f && ballPos.z <= baseline) {
			return true;
		}
		return false;
	}
	
	public override bool IsInSixYardBox(Vector3 ballPos)
	{
        if (ballPos.x > -9.0f && ballPos.x < 9.0f && ballPos.z > 49.5f && ballPos.z <= baseline) {
			return true;
		}
		return false;
	}
	
	public override bool IsOutsidePenaltyArea(Vector3 ballPos)
	{
		// A ball wide of x ±20 with z at 38.7 or more is neither inside nor outside the penalty
		// area.
		if (IsInPlay(ballPos) && ballPos.z < 38.7f) {
			return true;
		}
		return false;
	}
	
	public override void TurnOffDynamicCrowd() {
		// crowdParent is created only in PopulateCrowd, so calling this before it throws a
		// NullReferenceException.
		crowdParent.SetActive(false);
	}
	
	private void Update() {
		if (animateCrowd) {
			// With scrollSpeed 5 the offset grows by 0.5 per second, which is half the texture's
			// width in UV space.
			offset += Time.deltaTime * scrollSpeed/10;
			
			// Apply offset to offset texture property
			GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(offset,0));
		}
	}
}
