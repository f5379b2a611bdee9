/*
 * Drives one 2D crowd member drawn as a textured quad: static events from PlayMatch and
 * GoalkeeperAI switch a private state, and Update plays that state's frame list from images, moves
 * the quad relative to StartPosition and turns it toward the main camera every frame. Each handler
 * resets currentImageIndex and imageSwapTimer before changing state, because every animated state
 * shares those two fields. FlareCarrier starts a flare mode that ignores close-miss, idle and
 * bounce events until the flare's random life runs out; Update then restores shader, color and the
 * bounce subscription and returns to idle. Frame lists hold indices up to 10, so images needs at
 * least 11 textures.
 */
using UnityEngine;

public class Spectator2D : MonoBehaviour {
    private GameObject cam;
    private SpectatorStates state = SpectatorStates.idle;
    /// <summary>
    /// Seat coordinates, set through Section, Row and Seat; in this class they are used to build
    /// the flare object's name.
    /// </summary>
    private int section, row, seat;
    private GameObject flare;
    private Shader flare2D;
    private Shader defaultShader;
    /// <summary>
    /// Seconds spent in bounce state since the last reset; at 8 seconds deltatime goes back to
    /// resetDelta. HandleOnBounce does not clear it, so the first reset after a new bounce event
    /// can come sooner than 8 seconds.
    /// </summary>
    private float tm = 0;
    /// <summary>
    /// Flare lifetime of 10 to 15 seconds, compared in Update against flareTimer.
    /// </summary>
    private float life;
    private float flareTimer;
    /// <summary>
    /// Frame textures; every sequence below stores indices into this array rather than textures.
    /// </summary>
    public Texture[] images;
    /// <summary>
    /// Ripple timing in seconds since the ripple event: the chosen frame appears after rippleStart
    /// and idle returns after rippleEnd.
    /// </summary>
    private float rippleStart;
    private float rippleEnd;
    private float rippleTimer;
    private int rippleImage;
    /// <summary>
    /// Test mode state: seconds on the current frame, position in sequence, and the seven-frame
    /// list chosen by SetQuadSequence.
    /// </summary>
    private float testTimer;
    private int testseq = 0;
    private int[] sequence;
    private int[] hand2Sequence = {0,1,2,9,10};
    private int[] rightHandSequence = {0,1,2,7,8};
    private int[] leftHandSequence = {0,1,2,5,6};
    private int[] clapSequence = {3,4};
    private int[] idleSequence = {0};
    private int[] bounceSequence = {0,1,2,1};
    private int[] flareSequence = {8};
    /// <summary>
    /// Height added on each test frame above index 4, picked between 0.1 and 0.25.
    /// </summary>
    private float yincrease;
    /// <summary>
    /// Bounce curve input: deltatime runs from startdelta to maxDelta and wraps, and resetDelta
    /// keeps its random starting value.
    /// </summary>
    private float maxDelta;
    private float startdelta;
    private float deltatime = 0f;
    private float resetDelta;

    private Vector3 startPos = new Vector3();
    /// <summary>
    /// bounceThreshold is the bob amplitude used with Mathf.PingPong; bounceTimerThreshold is how
    /// long a hand reaction bobs before it may end.
    /// </summary>
    private float bounceThreshold = 0, bounceTimer = 0, bounceTimerThreshold = 0;
    private float imageSwapTimer = 0, imageSwapThreshold = 0;
    private int currentImageIndex = 0;
    private float teamgoalTimer = 0, teamgoalThreshold = 0;

    private enum SpectatorStates { idle, hands2, lefthand, righthand, clap, closemiss, teamgoal, bounce, flare, flarethrow, ripple, test };

    /// <summary>
    /// Both shaders are looked up once here; FlareCarrier and the flare expiry in Update swap
    /// between them and change _Color between red and white.
    /// </summary>
    void Awake() {
        defaultShader = Shader.Find("Mobile/Transparent/Vertex Color");
        if (!defaultShader)
            D.error("No shader!");
        flare2D = Shader.Find("Mobile/Transparent/Vertex Color");
        if (!flare2D)
            D.error("No shader!");
        GetComponent<Renderer>().material.shader = defaultShader;
        GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
    }
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Looks the camera up by name only when the cached reference is missing; Unity's null test on
    /// GameObject also treats a destroyed camera as missing, so it is found again.
    /// </summary>
    private GameObject GetCamera {
        get {
            if (!cam)
                cam = GameObject.Find("Main Camera");
            return cam;
        }
    }

    void OnEnable() {
        PlayMatch.OnGoalIScored += new PlayMatch.GoalIScored(HandleOnGoalIScored);
        PlayMatch.OnClapTeam += new PlayMatch.ClapTeam(HandleOnClapTeam);
        PlayMatch.OnStandIdle += new PlayMatch.StandIdle(HandleOnStandIdle);
        PlayMatch.OnCloseMiss += new PlayMatch.CloseMiss(HandleOnCloseMiss);
        // A spectator re-enabled while still holding a flare stays off the bounce event, matching
        // the unsubscribe in FlareCarrier.
        if (flare == null)
            PlayMatch.OnBounce += new PlayMatch.Bounce(HandleOnBounce);
        GoalkeeperAI.OnCloseMiss += new GoalkeeperAI.CloseMiss(HandleOnCloseMiss);
        PlayMatch.OnRipple += new PlayMatch.Ripple(HandleOnRipple);
    }

    void OnDisable() {
        PlayMatch.OnGoalIScored -= HandleOnGoalIScored;
        PlayMatch.OnClapTeam -= HandleOnClapTeam;
        PlayMatch.OnStandIdle -= HandleOnStandIdle;
        PlayMatch.OnCloseMiss -= HandleOnCloseMiss;
        // Removing a handler that was never added leaves a C# delegate unchanged, so this is fine
        // for flare carriers too.
        PlayMatch.OnBounce -= HandleOnBounce;
        GoalkeeperAI.OnCloseMiss -= HandleOnCloseMiss;
        PlayMatch.OnRipple -= HandleOnRipple;
    }

    /// <summary>
    /// Schedules a delayed single-frame flash. For example, rippleStart 0.2 plus an extra 0.3 gives
    /// rippleEnd 0.5, so the random frame shows from 0.2 s to 0.5 s and the previous texture stays
    /// before that. The integer Random.Range excludes its upper bound, so any index of images can
    /// be picked. There is no flare check here, so this also replaces flare state.
    /// </summary>
    void HandleOnRipple() {
        rippleTimer = 0;
        rippleStart = Random.Range(0.1f,0.25f);
        rippleEnd = rippleStart + Random.Range(0.2f,0.5f);
        state = SpectatorStates.ripple;
        rippleImage = Random.Range(0, images.GetLength(0));

    }

    /// <summary>
    /// Starts test mode: picks one of three seven-frame lists that share frames 0 to 4 and end in
    /// 5-6, 7-8 or 9-10, and shows images[0]. Update steps one frame every 5 seconds and raises the
    /// quad by yincrease on each frame above 4; nothing in this state lowers it, so every pass
    /// through the list lifts the quad by two steps.
    /// </summary>
    public void SetQuadSequence() {
        yincrease = Random.Range(0.1f, 0.25f);
        int seq = Random.Range(0, 3);
        if (seq == 0) {
            sequence = new int[]{0,1,2,3,4,5,6};
            GetComponent<Renderer>().material.mainTexture = images[0];
        } else if (seq == 1) {
            sequence = new int[]{0,1,2,3,4,7,8};
            GetComponent<Renderer>().material.mainTexture = images[0];
        } else if (seq == 2) {
            sequence = new int[]{0,1,2,3,4,9,10};
            GetComponent<Renderer>().material.mainTexture = images[0];
        }
        testseq = 0;
        state = SpectatorStates.test;
        testTimer = 0;
    }

    /// <summary>
    /// Short reaction: Update keeps it for at least 0.1 s, without using bounceTimerThreshold, and
    /// ends it at the next point where the bob is near the bottom. It is ignored while holding a
    /// flare so the flare pose stays.
    /// </summary>
    void HandleOnCloseMiss() {
        if (state == SpectatorStates.flare)
            return;

        bounceThreshold = Random.Range(0.25f, 0.5f);
        bounceTimer = 0;

        imageSwapTimer = 0;
        // Frame time between 0.1 and 0.2 s; the 0 is taken as a float, so the float overload of
        // Random.Range is used.
        imageSwapThreshold = 0.1f + Random.Range(0, 0.1f);
        currentImageIndex = 0;
        state = SpectatorStates.closemiss;
        GetComponent<Renderer>().material.mainTexture = images[hand2Sequence[currentImageIndex]];
    }

    /// <summary>
    /// Loops the two clap frames with no timeout; clap lasts until another event changes state.
    /// Unlike close-miss and idle, it does not check for flare state.
    /// </summary>
    void HandleOnClapTeam() {
        imageSwapTimer = 0;
        imageSwapThreshold = 0.1f + Random.Range(0, 0.1f);
        currentImageIndex = 0;
        state = SpectatorStates.clap;
        GetComponent<Renderer>().material.mainTexture = images[clapSequence[currentImageIndex]];
        Billboard();
    }

    void HandleOnGoalIScored() {
        // Integer Random.Range(0, 3) yields 0, 1 or 2, so exactly one of the three reactions
        // starts, each with equal odds.
        int seq = Random.Range(0, 3);
        if (seq == 0) {
            Hands2();
        } else if (seq == 1) {
            LeftHand();
        } else if (seq == 2) {
            RightHand();
        }

    }

    /// <summary>
    /// Sets up the bounce state. deltatime starts at a random 0.58 to 0.64, and resetDelta keeps
    /// that start so Update can return to it every 8 seconds; in between Update cycles it between
    /// startdelta 0.58 and maxDelta 0.73 as the input to FlickHelper.Bounce.
    /// </summary>
    void HandleOnBounce() {
        startdelta = 0.58f;
        maxDelta = 0.73f;
        deltatime = Random.Range(58f, 64f) / 100f;
        resetDelta = deltatime;

        bounceTimer = 0;
        imageSwapTimer = 0;
        // Frame time between 0.25 and 1.75 s, much slower than the 0.1 s used by the hand
        // reactions.
        imageSwapThreshold = (25f + Random.Range(0f, 150f)) / 100f;
        currentImageIndex = 0;
        // Five equally likely frame lists; the bounceSequence field is replaced, so its
        // initializer only applies until the first bounce event.
        int seq = Random.Range(0,5);
        if (seq == 0) {
            bounceSequence = new int[]{7,8};
        } else if (seq == 1) {
            bounceSequence = new int[]{9,10};
        } else if (seq == 2) {
            bounceSequence = new int[]{5, 6};
        } else if (seq == 3) {
            bounceSequence = new int[]{0, 1, 2, 5, 6, 5, 7, 8, 7, 9, 10, 9, 2, 1};
        } else {
            bounceSequence = new int[]{0, 1, 2, 1};
        }
        state = SpectatorStates.bounce;
        // An index outside images here is caught, so Billboard still runs and the state stays
        // bounce.
        try {
            GetComponent<Renderer>().material.mainTexture = images[bounceSequence[currentImageIndex]];
        } catch (System.Exception e) {
            D.error(e.ToString());
        }
        Billboard();
    }

    /// <summary>
    /// Returns to the resting pose and snaps back to StartPosition, undoing any offset from
    /// bobbing, bounce or test. While in flare state it does nothing, which is why the flare expiry
    /// in Update sets state to idle before calling it.
    /// </summary>
    void HandleOnStandIdle() {
        if (state == SpectatorStates.flare)
            return;

        transform.position = StartPosition;
        imageSwapTimer = 0;
        imageSwapThreshold = 0.1f;
        currentImageIndex = 0;
        state = SpectatorStates.idle;
        GetComponent<Renderer>().material.mainTexture = images[idleSequence[currentImageIndex]];
        Billboard();
    }

    /// <summary>
    /// Makes this spectator carry a flare: bounce events are unsubscribed so they cannot replace
    /// flare state, and the Flare prefab is loaded from Resources and named from the seat, so
    /// section 2, row 5, seat 11 gives "Flare2;5;11". It is parented to crowdParent and placed 0.4
    /// left and 0.6 up from the spectator. The quad is tinted red and given a 10 to 15 second life
    /// that Update counts down.
    /// </summary>
    public void FlareCarrier(Transform crowdParent) {
        PlayMatch.OnBounce -= HandleOnBounce;
        state = SpectatorStates.flare;
        flare = (GameObject)Instantiate(Resources.Load("Prefabs/PlayMatch/Flare"));
        flare.name = "Flare" + section + ";" + row + ";" + seat;
        flare.transform.parent = crowdParent;
        flare.transform.position = transform.position + new Vector3(-0.4f, 0.6f, 0);

        GetComponent<Renderer>().material.shader = flare2D;
        GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 0f, 0f, 1f));
        life = Random.Range(10.0f, 15.0f);
        flareTimer = 0;
        Billboard();

    }

    public void NearFlare() {
    }

    /// <summary>
    /// flare must already be set by FlareCarrier. Clearing isKinematic hands the flare to physics,
    /// and the force (0, 250, -250) in the default force mode pushes it up and toward negative z.
    /// The flare reference is kept, so Update still counts its life, destroys it and restores
    /// shader, color and bounce subscription.
    /// </summary>
    public void FlareThrow() {
        state = SpectatorStates.idle;
        flare.GetComponent<Rigidbody>().isKinematic = false;
        flare.GetComponent<Rigidbody>().AddForce(new Vector3(0, 1, -1) * 250f);
        flare.GetComponent<ParticleSystem>().Stop();
    }

    /// <summary>
    /// Starts a bobbing two-hands reaction: amplitude 0.25 to 0.5, run time 4 to 6 s, one frame
    /// every 0.1 s. LeftHand and RightHand differ only in their 3 to 5 s run time and frame lists.
    /// </summary>
    void Hands2() {
        bounceThreshold = Random.Range(0.25f,0.5f);
        bounceTimer = 0;
        bounceTimerThreshold = Random.Range(4.0f, 6.0f);

        imageSwapTimer = 0;
        imageSwapThreshold = 0.1f;
        currentImageIndex = 0;
        state = SpectatorStates.hands2;
        GetComponent<Renderer>().material.mainTexture = images[hand2Sequence[currentImageIndex]];
        Billboard();
    }

    /// <summary>
    /// Turns the quad about the vertical axis only: the camera position is taken at the quad's or
    /// parent's own height, so diff is horizontal. With a parent, forward points from the camera
    /// toward the parent, away from the camera, and all children share the parent's facing; without
    /// a parent the direction is negated so forward points at the camera.
    /// </summary>
    void Billboard() {
        if (transform.parent != null) {
            Vector3 diff = transform.parent.position - new Vector3(GetCamera.transform.position.x, transform.parent.position.y, GetCamera.transform.position.z);
            diff.Normalize();

            transform.forward = diff;
        } else {
            Vector3 diff = transform.position - new Vector3(GetCamera.transform.position.x, transform.position.y, GetCamera.transform.position.z);
            diff.Normalize();
            
            transform.forward = (diff) * -1.0f;
        }
    }

    void LeftHand() {
        bounceThreshold = Random.Range(0.25f,0.5f);
        bounceTimer = 0;
        bounceTimerThreshold = Random.Range(3.0f, 5.0f);

        imageSwapTimer = 0;
        imageSwapThreshold = 0.1f;
        currentImageIndex = 0;
        state = SpectatorStates.lefthand;
        GetComponent<Renderer>().material.mainTexture = images[leftHandSequence[currentImageIndex]];
        Billboard();
    }

    void RightHand() {
        bounceThreshold = Random.Range(0.25f,0.5f);
        bounceTimer = 0;
        bounceTimerThreshold = Random.Range(3.0f, 5.0f);

        imageSwapTimer = 0;
        imageSwapThreshold = 0.1f;
        currentImageIndex = 0;
        state = SpectatorStates.righthand;
        GetComponent<Renderer>().material.mainTexture = images[rightHandSequence[currentImageIndex]];
        Billboard();
    }

    /// <summary>
    /// Resting position that every vertical offset is added to; setting it also moves the transform
    /// at once.
    /// </summary>
    public Vector3 StartPosition {
        get { return startPos; }
        set {
            transform.position = value;
            startPos = value;
        }
    }

    public int Section { get { return section; } set { section = value; } }
    public int Row { get { return row; } set { row = value; } }
    public int Seat { get { return seat; } set { seat = value; } }

	// Update is called once per frame
	void Update () {
        if (GetComponent<Renderer>().isVisible) {
            gameObject.SetActive(GetComponent<Renderer>().isVisible);
        } else {
            gameObject.SetActive(true);
        }
        // Runs every frame so the quad keeps facing a moving camera.
        Billboard();
        
        // Runs whenever a flare object exists, whatever the state, so the life countdown continues
        // after FlareThrow has set state to idle.
        if (flare != null) {
            flareTimer += Time.deltaTime;
            // Order matters: state must be idle before HandleOnStandIdle, or its flare check
            // returns early. Destroy with zero delay removes the flare after this frame's updates,
            // and Unity's null test then makes flare compare equal to null, ending this block.
            if (flareTimer > life) {
                Destroy(flare, 0f);
                state = SpectatorStates.idle;
                GetComponent<Renderer>().material.shader = defaultShader;
                GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
                PlayMatch.OnBounce += new PlayMatch.Bounce(HandleOnBounce);
                HandleOnStandIdle();
            }
            // flareSequence has a single entry, so the index always wraps to 0 and frame 8 is
            // applied again.
            imageSwapTimer += Time.deltaTime;
            if (imageSwapTimer > imageSwapThreshold) {
                currentImageIndex++;
                if (currentImageIndex >= flareSequence.GetLength(0)) {
                    currentImageIndex = 0;
                }
                imageSwapTimer = 0;
                GetComponent<Renderer>().material.mainTexture = images[flareSequence[currentImageIndex]];
            }
        }

        switch (state) {
            case SpectatorStates.idle:
                imageSwapTimer += Time.deltaTime;
                if (imageSwapTimer > imageSwapThreshold) {
                    currentImageIndex++;
                    if (currentImageIndex >= idleSequence.GetLength(0)) {
                        currentImageIndex = 0;
                    }
                    imageSwapTimer = 0;
                    GetComponent<Renderer>().material.mainTexture = images[idleSequence[currentImageIndex]];
                }
                break;
            case SpectatorStates.clap:
                imageSwapTimer += Time.deltaTime;
                if (imageSwapTimer > imageSwapThreshold) {
                    currentImageIndex++;
                    if (currentImageIndex >= clapSequence.GetLength(0)) {
                        currentImageIndex = 0;
                    }
                    imageSwapTimer = 0;
                    GetComponent<Renderer>().material.mainTexture = images[clapSequence[currentImageIndex]];
                }
                break;
            // Bob height comes from Mathf.PingPong on global Time.time, so it is not restarted on
            // entry. After bounceTimerThreshold the reaction ends only when the offset is under
            // 0.05, keeping the snap to StartPosition small. For example, amplitude 0.4 at
            // Time.time 1.5: PingPong(3.0, 0.4) is 0.8 minus (3.0 mod 0.8 = 0.6), which is 0.2, so
            // bobbing continues.
            case SpectatorStates.righthand:
                transform.position = new Vector3(transform.position.x, StartPosition.y + Mathf.PingPong(Time.time * 2, bounceThreshold), transform.position.z);
                bounceTimer += Time.deltaTime;
                if (bounceTimer > bounceTimerThreshold) {
                    float d = Mathf.PingPong(Time.time * 2,bounceThreshold);
                    if (d < 0.05f) {
                        HandleOnStandIdle();
                    }
                }
                imageSwapTimer += Time.deltaTime;
                if (imageSwapTimer > imageSwapThreshold) {
                    currentImageIndex++;
                    if (currentImageIndex >= rightHandSequence.GetLength(0)) {
                        currentImageIndex = 0;
                    }
                    imageSwapTimer = 0;
                    GetComponent<Renderer>().material.mainTexture = images[rightHandSequence[currentImageIndex]];
                }
                break;
            case SpectatorStates.lefthand:
                transform.position = new Vector3(transform.position.x, StartPosition.y + Mathf.PingPong(Time.time * 2, bounceThreshold), transform.position.z);
                bounceTimer += Time.deltaTime;
                if (bounceTimer > bounceTimerThreshold) {
                    float d = Mathf.PingPong(Time.time * 2,bounceThreshold);
                    if (d < 0.05f) {
                        HandleOnStandIdle();
                    }
                }
                imageSwapTimer += Time.deltaTime;
                if (imageSwapTimer > imageSwapThreshold) {
                    currentImageIndex++;
                    if (currentImageIndex >= leftHandSequence.GetLength(0)) {
                        currentImageIndex = 0;
                    }
                    imageSwapTimer = 0;
                    GetComponent<Renderer>().material.mainTexture = images[leftHandSequence[currentImageIndex]];
                }
                break;
            // Same bob and exit rule as righthand, with the longer 4 to 6 s run time set by
            // Hands2.
            case SpectatorStates.hands2:
                transform.position = new Vector3(transform.position.x, StartPosition.y + Mathf.PingPong(Time.time * 2, bounceThreshold), transform.position.z);
                bounceTimer += Time.deltaTime;
                if (bounceTimer > bounceTimerThreshold) {
                    float d = Mathf.PingPong(Time.time * 2,bounceThreshold);
                    if (d < 0.05f) {
                        HandleOnStandIdle();
                    }
                }
                imageSwapTimer += Time.deltaTime;
                if (imageSwapTimer > imageSwapThreshold) {
                    currentImageIndex++;
                    if (currentImageIndex >= hand2Sequence.GetLength(0)) {
                        currentImageIndex = 0;
                    }
                    imageSwapTimer = 0;
                    GetComponent<Renderer>().material.mainTexture = images[hand2Sequence[currentImageIndex]];
                }
                break;
            // Uses a fixed 0.1 s instead of bounceTimerThreshold. Because Time.time is doubled,
            // one full bob of amplitude A takes A seconds, so the reaction lasts at most about 0.1
            // + A seconds, for example 0.5 s at amplitude 0.4.
            case SpectatorStates.closemiss:
                transform.position = new Vector3(transform.position.x, StartPosition.y + Mathf.PingPong(Time.time * 2, bounceThreshold), transform.position.z);
                bounceTimer += Time.deltaTime;
                if (bounceTimer > 0.1f) {
                    float d = Mathf.PingPong(Time.time * 2,bounceThreshold);
                    if (d < 0.05f) {
                        HandleOnStandIdle();
                    }
                }
                imageSwapTimer += Time.deltaTime;
                if (imageSwapTimer > imageSwapThreshold) {
                    currentImageIndex++;
                    if (currentImageIndex >= hand2Sequence.GetLength(0)) {
                        currentImageIndex = 0;
                    }
                    imageSwapTimer = 0;
                    GetComponent<Renderer>().material.mainTexture = images[hand2Sequence[currentImageIndex]];
                }
                break;
            case SpectatorStates.teamgoal:
                teamgoalTimer += Time.deltaTime;
                if (teamgoalTimer > teamgoalThreshold) {
                    HandleOnStandIdle();
                }
                imageSwapTimer += Time.deltaTime;
                if (imageSwapTimer > imageSwapThreshold) {
                    currentImageIndex++;
                    if (currentImageIndex >= clapSequence.GetLength(0)) {
                        currentImageIndex = 0;
                    }
                    imageSwapTimer = 0;
                    GetComponent<Renderer>().material.mainTexture = images[clapSequence[currentImageIndex]];
                }
                break;
            // deltatime climbs at a third of real time and wraps from 0.73 to 0.58; from a start
            // of 0.61 it reaches 0.73 after 0.36 s. The FlickHelper.Bounce result is added to
            // StartPosition's height, so this state sets the whole position, not just y.
            case SpectatorStates.bounce:
                tm += Time.deltaTime;
                deltatime += Time.deltaTime / 3.0f;
                if (deltatime > maxDelta) {
                    deltatime = startdelta;
                }
                float bounce = FlickHelper.Bounce(deltatime, 6.28f);
                if (tm > 8.0f) {
                    tm = 0f;
                    deltatime = resetDelta;
                }
                transform.position = StartPosition + new Vector3(0, bounce, 0);
                imageSwapTimer += Time.deltaTime;
                if (imageSwapTimer > imageSwapThreshold) {
                    currentImageIndex++;
                    if (currentImageIndex >= bounceSequence.GetLength(0)) {
                        currentImageIndex = 0;
                    }

                    imageSwapTimer = 0;
                    GetComponent<Renderer>().material.mainTexture = images[bounceSequence[currentImageIndex]];
                }
                break;
            case SpectatorStates.flarethrow:
                break;
            case SpectatorStates.ripple:
                rippleTimer += Time.deltaTime;
                if (rippleTimer > rippleStart) {
                    GetComponent<Renderer>().material.mainTexture = images[rippleImage];
                }
                if (rippleTimer > rippleEnd) {
                    HandleOnStandIdle();
                }
                break;
            // Holds frame 8 for as long as the state is flare.
            case SpectatorStates.flare:
                GetComponent<Renderer>().material.mainTexture = images[flareSequence[0]];
                break;
            case SpectatorStates.test:
                testTimer += Time.deltaTime;
                if (testTimer > 5) {
                    testseq++;
                    // After the last frame testseq wraps to 0 and images[0] shows again, with no
                    // height removed.
                    if (testseq >= sequence.GetLength(0)) {
                        testseq = 0;
                    }
                    GetComponent<Renderer>().material.mainTexture = images[sequence[testseq]];
                    testTimer = 0;
                    if (sequence[testseq] > 4) {
                        transform.position += new Vector3(0, yincrease, 0);
                    }
                }
                break;
            default:
                D.error("Spectator2D, unknown state!");
                break;
        }
	}
}
