/*
 * Animates a simpler crowd quad by swapping textures from frames in response to PlayMatch and
 * GoalkeeperAI events. Each handler resets seq and its own timer, shows the first frame of its
 * list and changes state; Update then steps through that list at a fixed rate. Goal loops for 3.5
 * s, close miss plays its list once, clap loops until another event, and idle shows frames[0]. The
 * lists use indices up to 6, so frames needs at least seven textures.
 */
using UnityEngine;

public class SpectatorQuad : MonoBehaviour {
    private enum SpectatorStates { idle, goal, closemiss, clap };
    private SpectatorStates state = SpectatorStates.idle;
    public Texture[] frames;
    private int seq = 0;
    private int[] goalSequence = {0,1,5,6};
    private int[] closeSequence = {0,1,5,6};
    private int[] clapSequence = {3,4};
    private float goalTimer = 0;
    /// <summary>
    /// Seconds per goal frame; four frames make one loop of about 0.36 s.
    /// </summary>
    private float goalThreshold = 0.09f;

    private float cheerGoalThreshold = 3.5f;
    /// <summary>
    /// This starting value is replaced by 0 in HandleOnGoalIScored before the goal state reads it.
    /// </summary>
    private float cheerGoalTimer = 0.1f;
    private float closeTimer = 0;
    private float closeThreshold = 0.1f;

    private float clapTimer = 0;
    private float clapThreshold = 0.15f;
	// Use this for initialization
	void Start () {
        // Sets the idle frame before any event arrives.
        HandleOnStandIdle();
	}
    void OnEnable() {
        PlayMatch.OnGoalIScored += new PlayMatch.GoalIScored(HandleOnGoalIScored);
        PlayMatch.OnStandIdle += new PlayMatch.StandIdle(HandleOnStandIdle);
        PlayMatch.OnCloseMiss += new PlayMatch.CloseMiss(HandleOnCloseMiss);
        GoalkeeperAI.OnCloseMiss += new GoalkeeperAI.CloseMiss(HandleOnCloseMiss);
        PlayMatch.OnClapTeam += new PlayMatch.ClapTeam(HandleOnClapTeam);
    }

    void OnDisable() {
        PlayMatch.OnGoalIScored -= HandleOnGoalIScored;
        PlayMatch.OnStandIdle -= HandleOnStandIdle;
        PlayMatch.OnCloseMiss -= HandleOnCloseMiss;
        GoalkeeperAI.OnCloseMiss -= HandleOnCloseMiss;
        PlayMatch.OnClapTeam -= HandleOnClapTeam;
    }

    void HandleOnStandIdle() {
        seq = 0;
        GetComponent<Renderer>().material.mainTexture = frames[0];
        state = SpectatorStates.idle;
    }

    void HandleOnGoalIScored() {
        seq = 0;
        goalTimer = 0;
        cheerGoalTimer = 0;
        GetComponent<Renderer>().material.mainTexture = frames[goalSequence[seq]];
        state = SpectatorStates.goal;
    }

    /// <summary>
    /// Plays closeSequence once at 0.1 s per frame, about 0.4 s in all, then returns to idle.
    /// </summary>
    void HandleOnCloseMiss() {
        seq = 0;
        closeTimer = 0;
        GetComponent<Renderer>().material.mainTexture = frames[closeSequence[seq]];
        state = SpectatorStates.closemiss;
    }

    void HandleOnClapTeam() {
        seq = 0;
        clapTimer = 0;
        GetComponent<Renderer>().material.mainTexture = frames[clapSequence[seq]];
        state = SpectatorStates.clap;
    }
	
	// Update is called once per frame
	void Update () {
	    switch (state) {
            case SpectatorStates.idle:
                // The idle frame is set again every frame.
                GetComponent<Renderer>().material.mainTexture = frames[0];
                break;
            case SpectatorStates.goal:
                goalTimer += Time.deltaTime;
                cheerGoalTimer += Time.deltaTime;
                if (goalTimer > goalThreshold) {
                    seq++;
                    if (seq >= goalSequence.GetLength(0)) {
                        seq = 0;
                    }
                    goalTimer = 0;
                }
                GetComponent<Renderer>().material.mainTexture = frames[goalSequence[seq]];
                // Goal cheering stops after 3.5 s and goes back to idle.
                if (cheerGoalTimer > cheerGoalThreshold) {
                    HandleOnStandIdle();
                }
                break;
            case SpectatorStates.closemiss:
                closeTimer += Time.deltaTime;
                if (closeTimer > closeThreshold) {
                    seq++;
                    if (seq >= closeSequence.GetLength(0)) {
                        // HandleOnStandIdle resets seq to 0, so the texture assignment below stays
                        // in range and shows frames[0], the idle frame.
                        HandleOnStandIdle();
                    }
                    closeTimer = 0f;
                }
                GetComponent<Renderer>().material.mainTexture = frames[closeSequence[seq]];
                break;
            case SpectatorStates.clap:
                clapTimer += Time.deltaTime;
                if (clapTimer > clapThreshold) {
                    seq++;
                    // Clap alternates its two frames every 0.15 s with no end time.
                    if (seq >= clapSequence.GetLength(0)) {
                        seq = 0;
                    }
                    clapTimer = 0;
                }
                GetComponent<Renderer>().material.mainTexture = frames[clapSequence[seq]];
                break;
            default:
                D.error("SpecQuad, no state!");
                break;
        }
	}
}
