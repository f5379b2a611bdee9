/*
 * Turns a single-finger swipe into a ball kick. ShotInput reads the first touch's phase: a touch
 * start clears and seeds the touchPoints list, movement adds a point whenever the finger has
 * travelled more than 15% of the screen height from the last stored point, and release adds a
 * final point and calls Shoot if any movement was seen. Shoot derives segment headings and bend
 * values, classifies the path as straight, straight-then-curve or curve, and turns swipe duration,
 * start height and turn angle into a KickData. That KickData goes to Ball.Kick and to OnPlayerShot
 * subscribers, and then the points are cleared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Shooting
{
	/// <summary>
	/// Signature for OnPlayerShot handlers; the event is static, so subscribers receive every shot
	/// from any Shooting instance, with the same KickData the ball was kicked with.
	/// </summary>
	public delegate void PlayerShot(KickData kd);
	public static event PlayerShot OnPlayerShot;
	public static KickData kickData;
	
	/// <summary>
	/// Shot categories; in Shoot the shot is only ever set to reverse or left undefined, based on
	/// the count of downward steps.
	/// </summary>
	public enum ShotType
	{
		undefined,
		reverse,
		sidefoot,
		laces,
		volley,
		riser,
		curve
	};

	/// <summary>
	/// Classification Shoot gives the swipe path: Straight kicks get no curve, while
	/// StraightWithCurve and CurveOnly switch to the bottom shot power and a curve offset derived
	/// from the accumulated turn angle.
	/// </summary>
	public enum GestureType
	{
		Undefined,
		Straight,
		StraightWithCurve,
		CurveOnly
	};

	/// <summary>
	/// Touch start and release times; their difference, clamped to 66-275 ms, sets shot power in
	/// Shoot.
	/// </summary>
	private DateTime swipeStart = DateTime.Now;
	private DateTime swipeEnd   = DateTime.Now;

	private GameObject playmatch;
	private List<TouchPointData> touchPoints;

	/// <summary>
	/// Phase flags for the current touch; all three reset once no finger is down, and a release
	/// only shoots when touchesMade was set by a Moved phase.
	/// </summary>
	public bool touchesStart = false;
	public bool touchesMade  = false;
	public bool touchesEnd   = false;

	private GameObject cam     = null;
	/// <summary>
	/// Stroke state shared by ShotInput and AddTouchPoint: currentPoint is the last stored point
	/// that movement distance is measured from, and lastCurrentPoint becomes the next segment's
	/// start.
	/// </summary>
	private Vector2 previousPoint;
	private Vector2 currentPoint;
	private Vector2 lastPreviousPoint;
	private Vector2 lastCurrentPoint;
	/// <summary>
	/// lineLengthSoFar2 sums every stored segment since the touch began; lineLengthSoFar is set by
	/// Shoot from the points it picks.
	/// </summary>
	private float lineLengthSoFar;
	private float lineLengthSoFar2;


	
    private GameObject ball = null;
	private GameObject ssEngine = null;
	
	/// <summary>
	/// Finds the GameObject named SSEngine on first use and caches it; later calls only do the
	/// component lookup.
	/// </summary>
	private SSEngine GetEngine
	{
		get
		{
			if (!ssEngine)
			{
				ssEngine = GameObject.Find("SSEngine");
			}
			return ssEngine.GetComponent<SSEngine>();
		}
	}
	
	/// <summary>
	/// Lazily finds and caches the object named soccer_ball; the setter ignores the assigned value
	/// and repeats the name lookup.
	/// </summary>
	private GameObject GetBall
	{
		get
		{
			if (!ball)
			{
				ball = GameObject.Find("soccer_ball");
			}
			return ball;
		}
		set
		{
			ball = GameObject.Find("soccer_ball");
		}
	}


    /// <summary>
    /// Looks up the match, engine and ball objects by name; a missing one only leads to a D.error
    /// call and leaves that field null, and GetEngine and GetBall retry the lookup later.
    /// </summary>
    public Shooting()
    {
		touchPoints = new List<TouchPointData>();
		
		playmatch = GameObject.Find("_PlayMatch");
		
		if(!playmatch)
		{
			D.error("FlickGesture, no playmatch object!");
		}

		ssEngine = GameObject.Find("SSEngine");
		
        if (!ssEngine)
        {
            D.error("No SSengine");
        }

		ball = GameObject.Find("soccer_ball");
		
		if(!ball)
		{
			D.error("FlickGesture, no ball!");
        }
	}

	/// <summary>
	/// Snapshot of one stored touch point. The constructor fills position, neighbouring points,
	/// step length, step directions and the Touch magnitudes; vec, dp and atanV1 stay zero until
	/// Shoot fills them, and point 0 keeps zero vec and atanV1.
	/// </summary>
	public struct TouchPointData
	{
		public Vector2 touchPoint;
		public Vector2 previousPoint;
		public Vector2 lastPreviousPoint;
		public Vector2 lastCurrentPoint;
		public float length;
		public float angle;
		public Direction dir;
		public Vertical vrt;
		public float angle2;
		public float change;
		public float dp;
		public float dp2;
		public Vector2 vec;
		public float atanV1;
		public float atanV2;
		
		public float dtmagnitude;
		public float dtsqrMag;
		public float magnitude;
		public float sqrMag;
		
		public TouchPointData(Vector2 tp, Vector2 prevPt, Vector2 lastPrevPt, Vector2 lastCurPt, float len, float a, float a2, Direction d, Vertical v, float dtmag, float dtsqr, float mag, float sqr)
		{
			this.touchPoint = tp;
			this.previousPoint = prevPt;
			this.lastPreviousPoint = lastPrevPt;
			this.lastCurrentPoint = lastCurPt;
			this.length     = len;
			this.angle      = a;
			this.angle2     = a2;
			this.dir        = d;
			this.change     = 0;
			this.dp         = 0;
			this.dp2        = 0;
			this.vec        = new Vector2();
			this.atanV1     = 0;
			this.atanV2     = 0;
			this.vrt        = v;
			
			this.dtmagnitude = dtmag;
			this.dtsqrMag    = dtsqr;
			this.magnitude   = mag;
			this.sqrMag      = sqr;
		}
	};
	
	/// <summary>
	/// Horizontal step relative to the previous point: RIGHT (-1) when x grew, LEFT (1) when it
	/// shrank; START and END take 2 and 3 by implicit numbering.
	/// </summary>
	public enum Direction
	{
		RIGHT = -1,
		NOCHANGE = 0,
		LEFT = 1,
		START,
		END
	};
	
	
	
	/// <summary>
	/// Touch y grows upward on screen, so UP means y increased since the previous point.
	/// </summary>
	public enum Vertical
	{
		UP,
		DOWN,
		NOCHANGE
	};
	
	/// <summary>
	/// Appends a point at the floored touch position. The segment starts at lastCurrentPoint, so
	/// the order matters: previousPoint is loaded first, the point is built, then lastCurrentPoint
	/// moves to the new position for the next call.
	/// </summary>
	private void AddTouchPoint(Touch t)
	{
		previousPoint = lastCurrentPoint;
		Vector2 tp = new Vector2( Mathf.FloorToInt(t.position.x), Mathf.FloorToInt(t.position.y));

		currentPoint = tp;

		float len = Vector2.Distance(currentPoint, previousPoint);
		float a = 0.0f;
		float a2 = 0.0f;
		Direction d = Direction.NOCHANGE;
		// Equal x keeps NOCHANGE; a step from (100,200) to (140,260) yields RIGHT and UP.
		if (tp.x > previousPoint.x)
		{
			d = Direction.RIGHT;
		}
		else if (tp.x < previousPoint.x)
		{
			d = Direction.LEFT;
		}

		Vertical v = Vertical.NOCHANGE;
		if (tp.y > previousPoint.y)
		{
			v = Vertical.UP;
		}
		else if (tp.y < previousPoint.y)
		{
			v = Vertical.DOWN;
		}
		
		TouchPointData tpd = new TouchPointData(tp, previousPoint, lastPreviousPoint, lastCurrentPoint, len, a, a2, d, v,
		                                        t.deltaPosition.magnitude, t.deltaPosition.sqrMagnitude, t.position.magnitude, t.position.sqrMagnitude);
		touchPoints.Add(tpd);
		lineLengthSoFar2 += Vector2.Distance(previousPoint, currentPoint);
		
		lastPreviousPoint = previousPoint;
		lastCurrentPoint  = currentPoint;
	}

	public void ClearTouchPoints()
	{
		if (touchPoints != null)
		{
			touchPoints.Clear();
		}
	}

	/// <summary>
	/// Touch handler for finger 0. The threshold scales with the display: on a 1080-pixel-high
	/// screen a point is stored only after moving more than 162 pixels from the last stored one.
	/// </summary>
	public void ShotInput()
	{
        float MinTouchDistance = Screen.height * (0.15f); //15% of the screen height

		if (Input.touchCount > 0)
		{
			Touch t = Input.touches[0];  //only detect touches on Touch[0]

			// Began resets the stroke: old points are cleared, the path length and swipe timer
			// restart, and the first point is stored with zero length and no direction.
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				touchesStart = true;
				touchPoints.Clear();											   
																											   
				Vector2 tp = new Vector2( Mathf.FloorToInt(t.position.x), Mathf.FloorToInt(t.position.y));
				
				lineLengthSoFar2 = 0.0f;

				swipeStart = DateTime.Now;
				
				
				// This local hides the previousPoint field; the field needs no reset since
				// AddTouchPoint reloads it from lastCurrentPoint.
				Vector2 previousPoint = tp;
				lastPreviousPoint = tp;
				lastCurrentPoint = tp;
				currentPoint = tp;
				
				float len = 0.0f;
				float a = 0.0f;
				float a2 = 0.0f;
				Direction d = Direction.NOCHANGE;
				Vertical v = Vertical.NOCHANGE;
				
				TouchPointData tpd = new TouchPointData(tp, previousPoint, lastPreviousPoint, lastCurrentPoint, len, a, a2, d, v,
				                                        t.deltaPosition.magnitude, t.deltaPosition.sqrMagnitude, t.position.magnitude, t.position.sqrMagnitude);
				touchPoints.Add(tpd);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// Floored to whole pixels so the position compares exactly with stored points in
				// the duplicate check.
				float Xpos = t.position.x;
				float Ypos = t.position.y;
		
				int origXpos = Mathf.FloorToInt(Xpos);
				int origYpos = Mathf.FloorToInt(Ypos);

				Vector2 thisPos = new Vector2((float)origXpos, (float)origYpos);

				// If no Began phase was seen for this touch, the timer starts here instead.
				if (!touchesStart)
				{
					touchesStart = true;
					swipeStart = DateTime.Now;
				}

				if (Vector2.Distance(thisPos,currentPoint) > MinTouchDistance)
				{
					bool isDupe = false;
					// Rejects a point whose floored coordinates match any stored point, not just
					// the last one.
					foreach (TouchPointData coord in touchPoints)
					{
						if ((Mathf.FloorToInt(coord.touchPoint.x) == origXpos) && (Mathf.FloorToInt(coord.touchPoint.y) == origYpos))
						{
							isDupe = true;
						}
					}

					if (!isDupe)
					{
						AddTouchPoint(t);
						
						if (!touchesStart)
						{
							swipeStart = DateTime.Now;
						}
						touchesMade = true;
					}
				}
				// Set on every Moved phase, even when no point was stored, so a short drag still
				// lets the release call Shoot.
				touchesMade = true;
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// The release point is stored only if it also clears the distance threshold;
				// otherwise the last Moved point ends the path.
				if (!touchesStart)
				{
					touchesStart = true;
					swipeStart = DateTime.Now;
				}
				touchesEnd = true;

				Vector2 tp = new Vector2( Mathf.FloorToInt(t.position.x), Mathf.FloorToInt(t.position.y));

                if (Vector2.Distance(tp, currentPoint) > MinTouchDistance)
                {
                    AddTouchPoint(t);
                }

				swipeEnd = DateTime.Now;
				
				// A tap with no Moved phase never reaches Shoot.
				if (touchesMade)
				{
					Shoot();
				}
				
			}
		}
		else
		{
			// With no touches at all the flags reset, so the next touch starts clean.
			touchesStart = false;
			touchesMade  = false;
			touchesEnd   = false;
		}
	}

	/// <summary>
	/// Lazily finds the object named Main Camera; the setter ignores the assigned value, repeats
	/// the lookup and calls D.error if it fails.
	/// </summary>
	public GameObject Cam
	{
		get
		{
			if (!cam)
			{
				cam = GameObject.Find("Main Camera");;
			}
			return cam;
		}
		set
		{
			cam = GameObject.Find("Main Camera");
			if (!cam)
			{
				D.error("TWP,no camera!");
			}
		}
	}


	/// <summary>
	/// Analyses the stored path and kicks the ball. Early returns leave touchPoints intact until
	/// the next Began clears them. Otherwise steps run in order: segment vectors, bends and
	/// headings, left/right reversal detection with truncation, classification by point count into
	/// a flick direction, turn angle and reverse flag, then power from swipe time and lift from the
	/// start height.
	/// </summary>
	private void Shoot()
	{
		TimeSpan swipeSpan = swipeEnd - swipeStart;


		if ( (!touchesMade) && ((!touchesStart) || (!touchesEnd )))
		{
			return;
		}

        // Two points are needed for any segment; Began plus one stored Moved or Ended point
        // supplies them.
        if (touchPoints.Count < 2)
        {
			//too few points
			return;
		}

		if (Player.inPossession)
		{
			return;
		}

        //ignore input while the ball is above volley range
        if (GetBall.transform.position.y > GetEngine.mySkills.VolleyRange)
        {
			return;
		}




		// Stores each segment's unit direction on its end point. TouchPointData is a struct, so
		// each edit is made on a copy that is written back into the list.
		for (int i = 1; i < touchPoints.Count; i++)
		{
			Vector2 vec = touchPoints[i].touchPoint - touchPoints[i - 1].touchPoint;
			vec.Normalize();

			TouchPointData temp = touchPoints[i];
			temp.vec = vec;
			touchPoints[i] = temp;
		}

		//Get highest point...
		float highest = 0;
		foreach(TouchPointData temp in touchPoints)
		{
			if (temp.touchPoint.y > highest)
			{
				highest = temp.touchPoint.y;
			}
		}






		
		// dp at inner point i is the dot product of unit vectors pointing back to i-1 and forward
		// to i+1: a straight continuation gives -1, a right-angle turn 0 and a full reversal +1.
		// The end points keep dp 0.
		for (int i = 1; i < touchPoints.Count - 1; i++)
		{
			Vector2 vec1 = touchPoints[i].touchPoint       - touchPoints[i - 1].touchPoint;
			Vector2 vec2 = touchPoints[i].touchPoint       - touchPoints[i + 1].touchPoint;

			vec1.Normalize();
			vec2.Normalize();
			float val = Vector2.Dot(vec1, vec2);

			TouchPointData temp = touchPoints[i];
			temp.dp = val;
			touchPoints[i] = temp;
		}


		// atanV1 is the heading of the segment ending at point i, in degrees from screen up toward
		// +x: straight up is 0, right 90, left -90. Point 0 keeps 0.
		for (int i = 1; i < touchPoints.Count; i++)
		{
			Vector2 vec1 = touchPoints[i].touchPoint       - touchPoints[i - 1].touchPoint;
			float change = Mathf.Atan2(vec1.x, vec1.y) * Mathf.Rad2Deg;
			
			TouchPointData temp = touchPoints[i];
			temp.atanV1 = change;
			touchPoints[i] = temp;
		}
		
		
		
		
		float totalMag = 0f;
		float totalSqrMag = 0f;
		float totaldtMag = 0f;
		float totaldtSqrMag = 0f;
		
		foreach (TouchPointData temp in touchPoints)
		{
			totaldtMag   += temp.dtmagnitude;
			totaldtSqrMag   += temp.dtsqrMag;
			totalMag   += temp.magnitude;
			totalSqrMag   += temp.sqrMag;
		}

			
		int timeMS = (int)swipeSpan.TotalMilliseconds;
		
		// Finds horizontal reversals. lastdir2 is the previous point's direction, and lastdir only
		// takes a direction after two consecutive steps agree. The first flip away from lastdir
		// records pchanges = 1 and the index before the flip; a second flip sets appliedStart and
		// stops with m there. With dirs R,R,L,L,R at points 1-5, lastdir becomes R at 2, the flip
		// at 3 records index 2, lastdir becomes L at 4, and the flip at 5 stops with m = 5.
		int lastUpDownChange = 0;
		int pchanges = 0;

		Direction lastdir = Direction.NOCHANGE;
		Direction lastdir2 = Direction.NOCHANGE;

		
		bool appliedStart = false;
		
		int m = 1;
		for (; m < touchPoints.Count; m++)
		{
			if ( touchPoints[m].dir == Direction.RIGHT)
			{
				if (lastdir2 == Direction.RIGHT)
				{
					lastdir = Direction.RIGHT;
				}
				else if (lastdir == Direction.LEFT)
				{
					if (pchanges == 0)
					{
						pchanges++;
						lastUpDownChange = m - 1;
					}
					else
					{
						appliedStart = true;
						break;
					}
				}
			}
			else if ( touchPoints[m].dir == Direction.LEFT)
		    {
				if (lastdir2 == Direction.LEFT)
				{
					lastdir = Direction.LEFT;
				}
				else if (lastdir == Direction.RIGHT)
				{
					if (pchanges == 0)
					{
						pchanges++;
						lastUpDownChange = m - 1;
					}
					else
					{
						appliedStart = true;
						break;
					}
				}
			}
			lastdir2 = touchPoints[m].dir;
		}
		


		
		// With no reversal found, point 1's horizontal direction must not recur later: every later
		// point needs NOCHANGE or the opposite direction. Only then is the first step treated as a
		// turn, kept as the curve pivot if it spans more than 35 pixels and dropped otherwise.
		if (pchanges == 0)
		{
			//hasn't changed direction left and right at the end
			//now check up and down...
			
			Direction updowndir = touchPoints[1].dir;
			bool applied = true;
			for (int i = 2; i < touchPoints.Count; i++)
			{
				if ( touchPoints[i].dir != Direction.NOCHANGE)
				{
					if (touchPoints[i].dir == updowndir)
					{
						applied = false;
						break;
					}
				}
			}
			
			if (applied)
			{
				//if the first point was a change make sure it's over a minimum distance
				if (touchPoints[1].dir != Direction.NOCHANGE)
				{
					if (Vector2.Distance(touchPoints[1].touchPoint, (touchPoints[0].touchPoint)) > 35.0f)
					{
						//minimum achieved - use the change to calculate the curve
						pchanges = 1;
						lastUpDownChange = 1;
					}
					else
					{
						//minimum not achieved - remove the change on the first point to indicate a straight shot
						touchPoints.RemoveAt(1);
					}
				}
			}
		}
		
		
		
		
		// Removes the point that caused the second reversal and everything after it, so later
		// steps see only the path up to there.
		if (appliedStart)
		{
			//truncate touchpoints so that it finishes on the maximum change point
			touchPoints.RemoveRange(m, touchPoints.Count - m);
		}

		
		
		// Largest heading change per step, in degrees, that still counts as continuing straight in
		// the five-or-more-point analysis.
		float AngleThreshold = 10;
		
		Vector2 flick;
		flick = new Vector2();
		
		Vector3 vectorOffset = new Vector3(0,0,0);
		Vector3 offsetDir    = new Vector3(0,0,0);
		float vertical = 0.0f;
		// A dp below -0.96 means the path bends by less than about 16 degrees at that point (acos
		// 0.96 ≈ 16.3°); a reversal gives +1.
		float shotCurve = 0.96f;
		bool reverseCurve = false;
		float  realPower =0f; 
		float verticlePower =0f;  
		
		
		Shooting.GestureType gestureType = Shooting.GestureType.Undefined;

		// Two points give a plain straight kick from start to end.
		if (touchPoints.Count == 2)
		{
			//straight line movement (or close enough for this to become a straight forward ball)
			flick = touchPoints[1].touchPoint - touchPoints[0].touchPoint;
			
			lineLengthSoFar = Vector2.Distance(touchPoints[1].touchPoint, touchPoints[0].touchPoint);
			
			vertical    = 0;
			gestureType = Shooting.GestureType.Straight;
		}
		else if (touchPoints.Count == 3)
		{
			//straight to sidefoot
			vertical = 0.0f;

			float additionalAngle = 0f;
			for (int i = 2; i < 3; i++)
			{
				vertical += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				additionalAngle += touchPoints[i].atanV1 - touchPoints[i - 1].atanV1;
			}
			
			lineLengthSoFar = Vector2.Distance(touchPoints[2].touchPoint, touchPoints[0].touchPoint);
			
			// Headings of 0° then 30° give a middle dp of about -0.87, not below -0.96, so the
			// kick aims along the first segment with vertical = 30 and no reverse curve; a bend
			// under about 16° aims start-to-end as Straight.
			if (touchPoints[1].dp < -shotCurve)
			{
				flick       = touchPoints[2].touchPoint - touchPoints[0].touchPoint;
				vertical    = 0.0f;
				gestureType = Shooting.GestureType.Straight;
			}
			else
			{
				flick       = touchPoints[1].touchPoint - touchPoints[0].touchPoint;
				vertical    = Mathf.Abs(touchPoints[2].atanV1 - touchPoints[1].atanV1);
				gestureType = Shooting.GestureType.StraightWithCurve;
				if (additionalAngle < 0.0f)
				{
					reverseCurve = true;
				}
			}
		}
		else if (touchPoints.Count == 4)
		{
			vertical = 0.0f;

			float additionalAngle = 0f;
			for (int i = 2; i < 4; i++)
			{
				vertical += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				additionalAngle += touchPoints[i].atanV1 - touchPoints[i - 1].atanV1;
			}
			
			lineLengthSoFar = Vector2.Distance(touchPoints[3].touchPoint, touchPoints[0].touchPoint);
			
			
			// |dp| above 0.96 at both inner points, each nearly straight or nearly reversed, gives
			// a start-to-end straight kick. When only one inner point bends, the kick aims at that
			// bending point, or at lastUpDownChange when a reversal was recorded.
			if ((Mathf.Abs(touchPoints[1].dp) > shotCurve) &&
			    (Mathf.Abs(touchPoints[2].dp) > shotCurve))
			{
				flick       = touchPoints[3].touchPoint - touchPoints[0].touchPoint;
				vertical    = 0.0f;
				gestureType = Shooting.GestureType.Straight;
			}
			else if ((Mathf.Abs(touchPoints[1].dp) > shotCurve) &&
			         (Mathf.Abs(touchPoints[2].dp) < shotCurve))
			{
				//check if 3rd touchpoint is duff...
				if (pchanges == 0)
				{
					flick = touchPoints[2].touchPoint - touchPoints[0].touchPoint;
				}
				else
				{
					flick = touchPoints[lastUpDownChange].touchPoint - touchPoints[0].touchPoint;
				}
				gestureType = Shooting.GestureType.StraightWithCurve;
				if (additionalAngle < 0.0f)
				{
					reverseCurve = true;
				}
			}
			else if ((Mathf.Abs(touchPoints[1].dp) < shotCurve) &&
			         (Mathf.Abs(touchPoints[2].dp) > shotCurve))
			{
				if (pchanges == 0)
				{
					flick = touchPoints[1].touchPoint - touchPoints[0].touchPoint;
				}
				else
				{
					flick = touchPoints[lastUpDownChange].touchPoint - touchPoints[0].touchPoint;
				}
				
				gestureType = Shooting.GestureType.StraightWithCurve;
				if (additionalAngle < 0.0f)
				{
					reverseCurve = true;
				}
			}
			
			else
			{
				//mixed horizontal move
				if (pchanges == 0)
				{
					// Neither inner point is straight: aim at the point where the heading turns
					// most. Point 0's atanV1 is 0, so at i = 0 the comparison uses the first
					// segment's own heading, and choosing i = 0 gives a zero flick.
					float largest = 0.0f;
					m = 0;
					for (int i = 0; i < touchPoints.Count - 1; i++)
					{
						if (Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i + 1].atanV1) > largest )
						{
							largest = Mathf.Abs(touchPoints[i].atanV1- touchPoints[i + 1].atanV1);
							m = i;
						}
					}
					flick = touchPoints[m].touchPoint - touchPoints[0].touchPoint;
				}
				else
				{
					flick = touchPoints[lastUpDownChange].touchPoint - touchPoints[0].touchPoint;
				}
				gestureType = Shooting.GestureType.CurveOnly;
				if (additionalAngle < 0.0f)
				{
					reverseCurve = true;
				}
			}
		}
		else  //complex movements generally...
		{
			// p1..p2 marks a run of points whose heading changes by at most 10° per step. The
			// first pass extends a run from point 2; only if that is empty does the second pass
			// find the first later run, with p1 one point before it. Runs spanning fewer than two
			// steps are discarded. Headings 0, 5, 8, 40 at points 1-4 give p1 = 0, p2 = 3.
			int p1 = 0;
			int p2 = 0;
			
			for(int i = 2; i < touchPoints.Count; i++)
			{
				if (Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1) <= AngleThreshold )
				{
					p2 = i;
				}
				else
				{
					break;
				}
			}
			for (int i = 1; i < Mathf.Min(5, touchPoints.Count); i++) {
				lineLengthSoFar += Vector2.Distance(touchPoints[i].touchPoint, touchPoints[i - 1].touchPoint);
			}
			
			
			if (p2 == 0)
			{
				for (int i = 2; i < touchPoints.Count; i++)
				{
					if (Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1) <= AngleThreshold )
					{
						p1 = i - 1;
						p2 = i - 1;
						for (int k = i + 1; k < touchPoints.Count; k++)
						{
							if (Mathf.Abs(touchPoints[k].atanV1 - touchPoints[k - 1].atanV1) <= AngleThreshold)
							{
								p2 = k;
							}
							else
							{
								break;
							}
						}
						break;
					}
				}
			}
				
			if(p2 - p1 < 2)
			{
				p1 = 0;
				p2 = 0;
			}
			
			// Measures a steady counter-clockwise turn (non-increasing heading; equal headings
			// count for both directions) from the start and from the end of the path. A total
			// under 15° discards the run by zeroing its bounds, and an empty backward run leaves
			// m1down2 above m2down2 so its sum loop does nothing.
			int m1down = 0;
			int m2down = -1;
			float vertical1down = 0.0f;
			float coef1down = 15f;
			for(int i = 3; i < touchPoints.Count; i++)
			{
				if (touchPoints[i].atanV1 <= touchPoints[i - 1].atanV1)
				{
					m2down = i;
					vertical1down += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				}
				else
				{
					break;
				}
			}
			
			int m1down2 = touchPoints.Count;
			int m2down2 = touchPoints.Count - 1;
			float vertical1down2 = 0.0f;
			for(int i = touchPoints.Count - 1; i >= 3; i--)
			{
				if(touchPoints[i].atanV1 <= touchPoints[i - 1].atanV1)
				{
					m1down2 = i - 1;
					vertical1down2  += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				}
				else
				{
					break;
				}
			}
			
			if (Mathf.Abs(vertical1down) < coef1down)
			{
				m1down = 0;
				m2down = 0;
			}
			
			if (Mathf.Abs(vertical1down2) < coef1down)
			{
				m1down2 = 0;
				m2down2 = 0;
			}
			
			// Same scans for a clockwise turn, using non-decreasing headings.
			int m1up = 0;
			int m2up = -1;
			float vertical1up = 0.0f;
			for(int i = 3; i < touchPoints.Count; i++)
			{
				if (touchPoints[i].atanV1 >= touchPoints[i - 1].atanV1)
				{
					m2up = i;
					vertical1up +=  Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				}
				else
				{
					break;
				}
			}
			
			int m1up2 = touchPoints.Count;
			int m2up2 = touchPoints.Count - 1;
			float vertical1up2 = 0.0f;
			for(int i = touchPoints.Count - 1; i >= 3; i--)
			{
				if (touchPoints[i].atanV1 >= touchPoints[i - 1].atanV1)
				{
					m1up2 = i - 1;
					vertical1up2 += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				}
				else
				{
					break;
				}
			}
			
			
			if (Mathf.Abs(vertical1up) < coef1down)
			{
				m1up = 0;
				m2up = 0;
			}
			
			if (Mathf.Abs(vertical1up2) < coef1down)
			{
				m1up2 = 0;
				m2up2 = 0;
			}
			
			// The counter-clockwise turn takes precedence: if either of its runs survived, the
			// clockwise totals stay 0. Because m1down stays 0, the forward sum starts at i = 1 and
			// so also adds the first segment's heading and the change at point 2.
			float downTotal = 0f;
			float upTotal = 0f;
			float upTotal2 = 0f;
			float downTotal2 = 0f;
			if(((m1down < m2down) && (m2down > 0)) || ((m1down2 < m2down2) && (m2down2 > 0)))
			{
				for (int i = m1down + 1; i <= m2down; i++)
				{
					downTotal += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				}
				for (int i = m1down2 + 1; i <= m2down2; i++)
				{
					downTotal2 += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				}
			}
			else if(((m1up < m2up) && (m2up > 0)) || ((m1up2 < m2up2) && (m2up2 > 0)))
			{
				for (int i = m1up + 1; i <= m2up; i++)
				{
					upTotal += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				}
				for (int i = m1up2 + 1; i <= m2up2; i++)
				{
					upTotal2 += Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i - 1].atanV1);
				}
			}
			
			vertical = 0;
			// A straight start aims at the end of its run; a clockwise total over 1° makes it
			// StraightWithCurve, a counter-clockwise one the same with reverseCurve, and neither a
			// plain Straight kick.
			if ((p1 == 0) && (p2 > 0))
			{
				flick = touchPoints[p2].touchPoint - touchPoints[0].touchPoint;
				if ((upTotal > 1.0f) || (upTotal2 > 1.0f))
				{
					vertical = Mathf.Max(upTotal, upTotal2);
					gestureType = Shooting.GestureType.StraightWithCurve;
				}
				else if ((downTotal2 > 1.0f) || (downTotal > 1.0f))
				{
					vertical = Mathf.Max(downTotal2, downTotal);
					reverseCurve = true;
					gestureType = Shooting.GestureType.StraightWithCurve;
				}
				else
				{
					gestureType = Shooting.GestureType.Straight;
				}
			}
			else if ((upTotal > 1.0f) || (upTotal2 > 1.0f))
			{
				vertical = Mathf.Max(upTotal, upTotal2);
				if (pchanges == 0)
				{
					float subBig = 0f;
					m=0;
					for (int i = 0; i < touchPoints.Count - 1; i++)
					{
						if (Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i + 1].atanV1) > subBig)
						{
							subBig = Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i + 1].atanV1);
							m = i;
						}
					}
					flick = touchPoints[m].touchPoint - touchPoints[0].touchPoint;
					gestureType = Shooting.GestureType.CurveOnly;
				}
				else
				{
					flick = touchPoints[lastUpDownChange].touchPoint - touchPoints[0].touchPoint;
					gestureType = Shooting.GestureType.CurveOnly;
				}
			}
			else if ((downTotal > 1.0f) || (downTotal2 > 1.0f))
			{
				vertical = Mathf.Max(downTotal, downTotal2);
				if (pchanges == 0)
				{
					float subBig = 0f;
					m=0;
					for (int i = 0; i < touchPoints.Count - 1; i++)
					{
						if (Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i + 1].atanV1) > subBig)
						{
							subBig = Mathf.Abs(touchPoints[i].atanV1 - touchPoints[i + 1].atanV1);
							m = i;
						}
					}
					flick = touchPoints[m].touchPoint - touchPoints[0].touchPoint;
					gestureType = Shooting.GestureType.CurveOnly;
				}
				else
				{
					flick = touchPoints[lastUpDownChange].touchPoint - touchPoints[0].touchPoint;
					gestureType = Shooting.GestureType.CurveOnly;
				}
				reverseCurve = true;
			}
			else
			{
                // No straight run and no qualifying turn: kick along the whole start-to-end line
                // as Undefined, which gets no curve.
                D.error("FlickGesture, undefined state - #points=" + touchPoints.Count);
                flick = touchPoints[touchPoints.Count - 1].touchPoint - touchPoints[0].touchPoint;
                gestureType = Shooting.GestureType.Undefined;
            }
		}
		// Normalizing then halving x turns (0.6, 0.8) into (0.3, 0.8), narrowing the sideways aim.
		// A unit flick keeps a magnitude of at least 0.5 after this, so only a zero flick trips
		// the check below.
		flick.Normalize();
		
		
		
		
		float flickX = flick.x;
		flickX *= 0.5f;
		
		flick.x = flick.x - flickX;





		
		
		// The shot becomes reverse when downward steps exceed the point count minus two for up to
		// four points, or exceed 3 for five or more.
		ShotType shot = ShotType.undefined;
		int dpdown = 0;
		int dpup = 0;
		foreach(TouchPointData tpd in touchPoints)
		{
			if (tpd.vrt == Vertical.UP)
			{
				dpup++;
			}
			else if (tpd.vrt == Vertical.DOWN)
			{
				dpdown++;
			}
		}
		
		if (touchPoints.Count <= 2)
		{
			if (dpdown > 0)
			{
				shot = ShotType.reverse;
			}
		}
		else if (touchPoints.Count <= 3)
		{
			if (dpdown > 1)
			{
				shot = ShotType.reverse;
			}
		}
		else if (touchPoints.Count <= 4)
		{
			if (dpdown > 2)
			{
				shot = ShotType.reverse;
			}
		}
		else
		{
			if (dpdown > 3)
			{
				shot = ShotType.reverse;
			}
		}
		
		// A zero flick, such as from choosing point 0 as the aim point, falls back to the raw
		// start-to-end vector, which is neither normalized nor narrowed.
		if (flick.magnitude < 0.1f)
		{
            D.error("*** error with Flick ***flick =" + flick + ", mag =" + flick.magnitude + "TP# " + touchPoints.Count);
            Vector2 st = touchPoints[0].touchPoint;
            Vector2 en = touchPoints[touchPoints.Count - 1].touchPoint;
            flick = en - st;
        }
		
		
		
		//calculate shot values from the touchpoints...
		
		Vector3 KickBallFlickDir;
		KickBallFlickDir = new Vector3();

		// Swipe duration is clamped to 66-275 ms, so a 400 ms swipe counts as 275 and a 30 ms one
		// as 66, before the range value feeds Quadratic between the skill's minimum and full shot
		// power.
		int minSwipePower = 66;
		int maxSwipePower = minSwipePower + 209;

		timeMS = Mathf.Min(maxSwipePower,timeMS);
		timeMS = Mathf.Max(minSwipePower,timeMS);
		
		verticlePower = FlickHelper.CalculateRangeValue(maxSwipePower, minSwipePower, 0.0f, 1.0f, timeMS);
		realPower = FlickHelper.Quadratic(GetEngine.mySkills.fShotPowerMin, GetEngine.mySkills.fShotPower, verticlePower);
		
		// The height band runs from 0 to 55% of the screen height, 594 pixels on a 1080-high
		// screen; the start y is clamped into it, passed with minHeight and maxShotHeight to
		// CalculateRangeValue, and the result floored at minHeight.
		float shotHeight = (float)Screen.height * 0.0f;
		float shotHeightWidth = (float)Screen.height * 0.55f + shotHeight;
		
		float maxShotHeight = FlickHelper.CalculateRangeValue( GetEngine.mySkills.shotPowerBottom, GetEngine.mySkills.shotPowerTop, GetEngine.mySkills.maxHeight, GetEngine.mySkills.minMaxHeight, GetEngine.mySkills.fShotPower);
		//we assume touchPoints[0] will be the starting point of the screen tap...
		float screenTouchY = Mathf.Max( touchPoints[0].touchPoint.y, shotHeight);
		screenTouchY = Mathf.Min(screenTouchY, shotHeightWidth);
		
		float heightPowerCalc = FlickHelper.CalculateRangeValue(shotHeightWidth, shotHeight, GetEngine.mySkills.minHeight, maxShotHeight, screenTouchY);
		heightPowerCalc = Mathf.Max(GetEngine.mySkills.minHeight,heightPowerCalc);
		
		// Start position as fractions of the full screen, passed on in KickData.
		float touchHeightRatio = FlickHelper.CalculateRangeValue(shotHeight, Screen.height, 0.0f, 1.0f, touchPoints[0].touchPoint.y);
		float touchWidthRatio  = FlickHelper.CalculateRangeValue(0.0f, Screen.width, 0.0f, 1.0f, touchPoints[0].touchPoint.x);

		//Curve calculations...
		float curveAmount = 0f;
		float coefCurve = 10f;
		float coefCurveAngle = 150f;
		float coefCurveStr = 10f;

		// Curved gestures replace the timed power with the bottom power, keep at least 0.1 lift,
		// cap the turn angle at 150° before CalculateRangeValue over 0..150 onto 0..10, then cap
		// the result by FinesseMatch and by 10.
		if ((gestureType == GestureType.CurveOnly) || (gestureType == GestureType.StraightWithCurve)) 
		{
			realPower = GetEngine.mySkills.fShotPowerBottom;
			heightPowerCalc = Mathf.Max(0.1f,heightPowerCalc);
			vertical = Mathf.Min(vertical, coefCurveAngle);
			curveAmount = FlickHelper.CalculateRangeValue(0f,coefCurveAngle,0f, coefCurveStr, vertical); 
			curveAmount = Mathf.Min(curveAmount, Mathf.Min(GetEngine.mySkills.FinesseMatch, coefCurve));
		}
		else
		{
			curveAmount = 0;
		}
		
	
		// Screen x and y become world x and z with the lift as the upward part: flick (0, 1) with
		// lift 1 normalizes to about (0, 0.71, 0.71).
		KickBallFlickDir = new Vector3(flick.x, heightPowerCalc, flick.y);
		KickBallFlickDir.Normalize();
		

		vectorOffset = new Vector3(curveAmount, 0,0);
		vectorOffset.x = curveAmount;
		
		// The offset signs carry the curve direction: reverseCurve flips the x offset and sets
		// offsetDir.y to -1.
		if (reverseCurve == true)
		{
			vectorOffset.x *= -1;
			offsetDir.y = -1;
		}
		else
		{
			offsetDir.y = 1;
		}
		
		// verticlePower is reused here for where the touch began within the height band, not for
		// swipe time.
		verticlePower = FlickHelper.CalculateRangeValue(shotHeight, shotHeightWidth, 0f, 1f, screenTouchY);
		if (verticlePower > 0.99f)  //up in your face kicks...
		{
			if (GetBall.transform.position.y < 0.3)
			{
				// Starting at the top of the band with the ball low caps the power at 19 and kicks it
				// flat, with no curve.
				realPower = Mathf.Min(realPower, 19f);
				heightPowerCalc = 0.0f;
				curveAmount = 0.0f;
				KickBallFlickDir = new Vector3(flick.x, heightPowerCalc, flick.y).normalized;
				vectorOffset.x = curveAmount;
			}
		}

		KickData kd = new KickData(KickBallFlickDir, realPower, vectorOffset, offsetDir, touchHeightRatio, touchWidthRatio, timeMS);

		// Without a Ball component the kick is skipped, but the event below still fires.
		if (GetBall.GetComponent<Ball>())
		{
			GetBall.GetComponent<Ball>().Kick(kd);
		}
		
		
		
		
		//NOTIFY GAMEPLAY THAT A SHOT WAS MADE...
        if (OnPlayerShot != null) {
            OnPlayerShot(kd);
        }

        // The next shot needs a fresh set of points.
        ClearTouchPoints();
		
	}
}
