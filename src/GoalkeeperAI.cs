/*
 * Drives the computer goalkeeper as a per-frame state machine held in the static stateOfGK, so
 * every instance reads and writes the same state. The Chance* and cross/cutback overrides reset
 * per-shot fields, place the keeper at a random spot (closer to goal when skills.TestPositioning
 * passes) and set SIDEPASS. While in SIDEPASS or IDLE, AnglesRight keeps him between the ball and
 * the posts. When a shot is struck, HandleOnPlayerShoots copies the predicted ball positions from
 * SoccerBallGhost into two waypoints. WhichBox and ChooseDive then pick a dive, catch or jump, and
 * each of these sets a countdown state that Update runs down before the animation starts.
 * GKTouchedBall turns any contact into a deflection or into possession, which later states show by
 * pinning the ball to the left hand bone.
 */
using System;
using UnityEngine;

public class GoalkeeperAI : Player
{
    /// <summary>
    /// Listeners subscribed to OnCloseMiss are invoked from GKTouchedBall for each contact that
    /// gets past its early checks, whether the touch ends in a save, a spill or a catch.
    /// </summary>
    public delegate void CloseMiss();
    public static event CloseMiss OnCloseMiss;

    /// <summary>
    /// Most actions come as a pair: a *_COUNTDOWN state that waits for a timer and then cross-fades
    /// the animation, followed by the action state that runs while that animation plays. Update has
    /// a case for most values; the rest fall to its default branch.
    /// </summary>
    public enum GKState { 
        REST = 0,
        IDLE = 1,
        IDLE_READY = 2,
        LOOK_AT_WIDE_MARKER = 3,
        IDLE_WITH_BALL = 4,
        SIDEPASS = 5, 
        INTERCEPT_COUNTDOWN = 6, 
        INTERCEPT = 7, 
        CATCH_SCOOP_COUNTDOWN = 8, 
        CATCH_SCOOP = 9,
        CATCH_HEAD_HEIGHT_COUNTDOWN = 10,
        CATCH_HEAD_HEIGHT = 11, 
        CATCH_HIP_HEIGHT_COUNTDOWN = 12,
        CATCH_HIP_HEIGHT = 13, 
        CATCH_HIGH_HEIGHT_COUNTDOWN = 14,
        CATCH_HIGH_HEIGHT = 15, 
        JUMP_UP_MISS_COUNTDOWN = 16, 
        JUMP_UP_MISS = 17,  
        DIVE_LEFT_LOW_COUNTDOWN = 18, 
        DIVE_LEFT_LOW = 19, 
        DIVE_LEFT_HIGH_COUNTDOWN = 20,
        DIVE_LEFT_HIGH = 21,
        DIVE_RIGHT_LOW_COUNTDOWN = 22, 
        DIVE_RIGHT_LOW = 23, 
        DIVE_RIGHT_HIGH_COUNTDOWN = 24,
        DIVE_RIGHT_HIGH = 25,
        PENALTY = 26,
        REFLEXES = 27,
        KICK_BALL_AWAY = 28,
        JUMP_ON_BALL = 29,
        CATCH_SCOOP_STANDUP = 30,
        JOG_BACKWARDS = 31,
        LEFT_CATCH = 32,
        RIGHT_CATCH = 33,
        TURN = 34
    };

    /// <summary>
    /// This field is static, so one value is shared by every GoalkeeperAI and can be written from
    /// outside the class; it is the only record of which branch Update runs.
    /// </summary>
    public static GKState stateOfGK = GKState.REST;
   
    /// <summary>
    /// WhichBox only ever returns CENTRE, LEFT or RIGHT. ChooseDive starts nothing for NONE or
    /// STATIC_DIVE.
    /// </summary>
    enum Box { NONE = 0, LEFT = 1, CENTRE = 2, STATIC_DIVE = 3, RIGHT = 4 }

    /// <summary>
    /// Heights are compared with ghostInfo.pos1At.y, the predicted height of the ball at the
    /// keeper's waypoint. Below kLowDiveHeight a side ball gets a low dive; the other heights split
    /// a central ball into scoop, hip, head or jump.
    /// </summary>
    private const float kLowDiveHeight = 0.8f;
    private const float kBoxCentral = 1.0f;
    private const float ScoopHeightMax = 0.7f;
    private const float HipHeightMax = 1.3f;
    private const float HeadHeightMax = 1.8f;
    private const float JumpUpMax = 4.0f;
    /// <summary>
    /// The three jump-on-ball limits must all hold at once in CheckBall: distance under 0.7, ball
    /// height under 0.6 and rigidbody speed under 5.
    /// </summary>
    private const float kJumpOnBallRange = 0.7f;
    private const float kJumpOnBallMaxYValue = 0.6f;
    private const float kJumpOnBallVelocityMax = 5f;

    /// <summary>
    /// StrafeToWaypoint treats the keeper as arrived once his xz distance to playerWayPoint is
    /// within this many units.
    /// </summary>
    private const float kWaypointDistance = 0.13f;

    /// <summary>
    /// CheckBall only tries a kick-away inside this range, and only after the jump-on-ball test has
    /// failed.
    /// </summary>
    private const float kickAwayRange = 0.5f;

    private GameObject def;
    private Animator anim;
    /// <summary>
    /// Full-path hashes of Base Layer animator states. Update and GKTouchedBall compare them with
    /// AnimatorStateInfo.fullPathHash to learn which clip is playing, so each string must match the
    /// controller's state path exactly.
    /// </summary>
    protected int idleState = Animator.StringToHash("Base Layer.Idle"),
    idleReadyState = Animator.StringToHash("Base Layer.idle_ready"),
    idleWithBallState = Animator.StringToHash("Base Layer.idle_with_ball"),
    diveLeftLowState = Animator.StringToHash("Base Layer.body_block_parry_l"),
    diveRightLowState = Animator.StringToHash("Base Layer.body_block_parry_r"),
    diveLeftHighState = Animator.StringToHash("Base Layer.goalkeeper_clear_left_up"),
    diveRightHighState = Animator.StringToHash("Base Layer.goalkeeper_clear_right_up"),
    strafeRightState = Animator.StringToHash("Base Layer.strafe_r"),
    strafeLeftState = Animator.StringToHash("Base Layer.strafe_l"),
    penaltyStrafeRightState = Animator.StringToHash("Base Layer.penalty_strafe_r"),
    penaltyStrafeLeftState = Animator.StringToHash("Base Layer.penalty_strafe_l"),
    runForwardState = Animator.StringToHash("Base Layer.Run"),
    staticKickState = Animator.StringToHash("Base Layer.static_kick"),
    catchScoopStandState = Animator.StringToHash("Base Layer.stand_up"),
    catchScoopState = Animator.StringToHash("Base Layer.catch_scoop"),
    catchHipHeightState = Animator.StringToHash("Base Layer.catch_hip_height"),
    catchHeadHeightState = Animator.StringToHash("Base Layer.catch_head_height"),
    missState = Animator.StringToHash("Base Layer.miss"),
    leftCatchState = Animator.StringToHash("Base Layer.left_catch"),
    rightCatchState = Animator.StringToHash("Base Layer.right_catch"),
    turnState = Animator.StringToHash("Base Layer.turn");

    /// <summary>
    /// Post positions on the goal line at z = 55. Only AnglesRight reads them, to measure the
    /// ball-to-post angles.
    /// </summary>
    private Vector3 kRightPost = new Vector3(-3.75f, 0, 55f),
    kLeftPost = new Vector3(3.75f, 0, 55f);

    /// <summary>
    /// Refreshed at the top of Update and again in GKTouchedBall, so the state checks see the
    /// animator's current layer 0 state.
    /// </summary>
    protected AnimatorStateInfo currentBaseState;

    /// <summary>
    /// Filled lazily by NextAction with objects tagged "Defence". REFLEXES only rushes behind the
    /// ball on that condition when the array exists and is empty.
    /// </summary>
    GameObject[] teammates;

    /// <summary>
    /// catchUpThreshold is the number of seconds in a catch state after which Ball.ShotEnded is
    /// called. The countdown timers count down to the start of an animation, and the countup timers
    /// measure time spent in the action. diveMax is the length of the sideways phase of a dive.
    /// </summary>
    private float catchUpThreshold = 5f,
    strafeTimer = 0,
    strafeDir = 0,
    idleWithBallTimer = 0f,
    followBallTimer = 0f,
    jumpCountdownTimer = 0f,
    jumpCountupTimer = 0f,
    catchCountdownTimer = 0,
    catchCountupTimer = 0,
    diveCountdownTimer = 0,
    diveCountupTimer = 0,
    diveMax = 0;

    /// <summary>
    /// wayPointReached latches true in StrafeToWaypoint until ResetShotParameters clears it.
    /// gkTouchedBall records that GKTouchedBall deflected the ball during the current shot.
    /// </summary>
    private bool wayPointReached = false,
    gkTouchedBall = false;

    /// <summary>
    /// lastTimeGKTouchedBall is used to ignore touches less than 150 ms apart. lastLocoJogChange
    /// starts at DateTime.MinValue, so the first gap Locomotion measures is very large.
    /// </summary>
    private DateTime lastTimeGKTouchedBall = DateTime.Now,
    lastLocoJogChange = DateTime.MinValue;

    /// <summary>
    /// Only polygonCenter is read in this class, by DebugDrawPolygon.
    /// </summary>
    public int numberOfSides = 1;
    public float polygonRadius = 0.5f;
    public Vector2 polygonCenter = new Vector2();

    /// <summary>
    /// Subtracted from the dive distance in CalculateLowDive and CalculateHighDive. SetSkills sets
    /// it to 0.
    /// </summary>
    private float kOffsetLow = 0;
    CollisionFlags collFlags;

    /// <summary>
    /// Wall-clock stamps of the last strafe, penalty strafe and idle animation. AnglesRight and
    /// StrafeToWaypoint compare against them so that a clip is not switched again within 150–350
    /// ms.
    /// </summary>
    private DateTime lastTriggerTime;
    private GameObject baselineWayPoint;

    /// <summary>
    /// Each stamp starts at construction time, so the first strafes after spawning are held back
    /// until the gap has passed.
    /// </summary>
    DateTime lastLeftStrafe = DateTime.Now, lastRightStrafe = DateTime.Now, lastPenLeftStrafe = DateTime.Now, lastPenRightStrafe = DateTime.Now, lastIdle = DateTime.Now;

    /// <summary>
    /// Created in Awake and tuned in SetSkills. Its TestAbility and TestPositioning calls decide
    /// most random outcomes in this class.
    /// </summary>
    public GoalkeeperSkills skills;
    private KickData kick;
    private GameObject ghost,
    shadow,
    _playmatch;
    private int allTimeGames = 0, allTimeGoals = 0;
    /// <summary>
    /// Snapshot of the ghost ball's prediction, taken in HandleOnPlayerShoots. ChooseDive, the dive
    /// and catch planners and the distance calculations all read this copy, not live ghost data.
    /// </summary>
    private SoccerBallGhost.GhostInfo ghostInfo;
    /// <summary>
    /// Sideways speed used during the first diveMax seconds of a dive; the Dive* planners set it.
    /// </summary>
    private float diveSpeed;
    /// <summary>
    /// The ball is snapped to left_hand_bone whenever the keeper holds it. right_hand_bone is not
    /// read in this class.
    /// </summary>
    public UnityEngine.Transform right_hand_bone;
	public UnityEngine.Transform left_hand_bone;

    /// <summary>
    /// Sets up component references and waypoints before any chance starts. yPos begins at 0.3 and
    /// maxZ at 54, the far end of the random z range used by the chance placement methods.
    /// </summary>
    void Awake()
    {
        this.anim = this.GetComponent<Animator>();

        // Must exist before SetSkills runs, because SetSkills writes straight into it.
        this.skills = new GoalkeeperSkills();

        // The waypoints are created here, so HandleOnPlayerShoots and StrafeToWaypoint can assume
        // playerWayPoint and baselineWayPoint exist.
        this.LoadWayPoint();

        this.controller = this.GetComponentInChildren<CharacterController>();
        if (this.controller == null)
        {
            D.error("No character controller");
        }

        yPos = 0.3f;
        this.maxZ = 54.0f;

        this._playmatch = GameObject.Find("_PlayMatch");
        if (this._playmatch == null)
        {
            D.error("No playmatch!");
        }
    }

    /// <summary>
    /// Stores the player's career totals, which GKTouchedBall later uses to gate saves and catches,
    /// and sets fixed speeds plus difficulty-scaled dive reach and jump height.
    /// </summary>
    public void SetSkills(int difficulty, int games, int goals)
    {
        this.allTimeGames = games;
        this.allTimeGoals = goals;
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        this.skills.SetAbility(difficulty);
        this.skills.JogSpeed = 3f;
        this.skills.RunSpeed = 6f;
        this.skills.StrafeSpeed = 2f;
        this.skills.TwistSpeed = 5f;
        // The dive reach is 3.5 plus whatever FlickHelper.CalculateRangeValue returns for this
        // difficulty. skills.Vertical below follows the same pattern from a base of 0.7.
        this.skills.DiveDistanceMax = 3.5f + FlickHelper.CalculateRangeValue(0f, 20f, 0f, 0.25f, (float)difficulty);
        this.skills.DiveVelocityMax = 5f;
        this.skills.AngleAccuracy = 0.02f;
        this.skills.StrafePenalty = 1f;
        this.skills.RushRange = 5f;
        this.skills.Vertical = 0.7f + FlickHelper.CalculateRangeValue(0f, 20f, 0f, 0.2f, (float)difficulty);
        this.kOffsetLow = 0f;
        // Fewer than 20 games overrides the difficulty values with a shorter, slower, lower
        // keeper: for example a reach of 2.75 instead of at least 3.5.
        if (this.allTimeGames < 20)
        {
            this.skills.DiveDistanceMax = 2.75f;
            this.skills.DiveVelocityMax = 4f;
            this.skills.Vertical = 0.5f;
        }
        this.skills.Print();
    }

    /// <summary>
    /// Fetches the Animator lazily if it is still null, so callers can use it before Awake has run.
    /// </summary>
    public Animator Anim
    {
        get
        {
            if (this.anim == null)
            {
                this.anim = this.GetComponent<Animator>();
            }
            return this.anim;
        }
        set
        {
            this.anim = value;
        }
    }

    /// <summary>
    /// Each getter finds its scene object by name the first time and caches it. It searches again
    /// only when the cached reference is null.
    /// </summary>
    private GameObject GetShadow
    {
        get
        {
            if (this.shadow == null)
            {
                this.shadow = GameObject.Find("BallBlobShadow");
            }
            return this.shadow;
        }
        // This setter ignores the assigned value and searches the scene by name.
        set
        {
            this.shadow = GameObject.Find("BallBlobShadow");
        }
    }

    private GameObject GetGhost
    {
        get
        {
            if (this.ghost == null)
            {
                this.ghost = GameObject.Find("soccer_ball_ghost");
            }
            return this.ghost;
        }
        set
        {
            this.ghost = value;
        }
    }

    private GameObject GetDEF
    {
        get
        {
            if (this.def == null)
            {
                this.def = GameObject.Find("DEF");
            }
            return this.def;
        }
        set
        {
            this.def = value;
        }
    }

    /// <summary>
    /// Moves the transform itself, not the controller, to (0, 0.5, 3). The REST case in Update then
    /// pins the controller to (0, yPos, 3) every frame.
    /// </summary>
    public void Rest()
    {
        GoalkeeperAI.stateOfGK = GKState.REST;
        this.anim.CrossFade(this.idleState, 1.0f);
        this.transform.position = new Vector3(0, 0.5f, 3);
    }

    /// <summary>
    /// Shared pattern of every chance setup: clear the per-shot fields, then place the keeper by a
    /// positioning roll. On success he stands off the goal line at z 50–maxZ; on failure he is
    /// drawn further out at z 45–50. He then enters SIDEPASS facing the ball. Here a good roll puts
    /// him at x 1–4 and a poor one at x −2 to −1.
    /// </summary>
    public override void ChanceSidePassR2L()
    {
        this.ResetShotParameters();
        // TestPositioning is rolled once per chance, so it decides the starting spot for the whole
        // attack.
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(1f, 4f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-2f, -1f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        // These chance methods set the transform's forward, while the later ones set
        // controller.transform.forward.
        this.transform.forward = this.GetBall.transform.position - transform.position;
    }

    /// <summary>
    /// Mirror of ChanceSidePassR2L: a good roll gives x −4 to −1, a poor one x 1 to 2.
    /// </summary>
    public override void ChanceSidePassL2R()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-4f, -1f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(1f, 2f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.transform.forward = this.GetBall.transform.position - transform.position;
    }

    /// <summary>
    /// Puts the keeper on the centre of the line at z 54.5 facing the ball and enters PENALTY. That
    /// state only keeps his feet down until HandleOnPlayerShoots makes him dive.
    /// </summary>
    public override void ChancePenaltyAwarded()
    {
        this.ResetShotParameters();
        this.controller.transform.position = new Vector3(0f, this.yPos, 54.5f);
        this.controller.transform.forward = this.GetBall.transform.position - transform.position;
        this.anim.CrossFade(this.idleReadyState, 1f);
        GoalkeeperAI.stateOfGK = GKState.PENALTY;
        this.transform.forward = this.GetBall.transform.position - transform.position;
    }

    /// <summary>
    /// Good roll x −4 to 1, poor roll x 1 to 2.
    /// </summary>
    public override void ThruBall_LeftSide()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-4f, 1f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(1f, 2f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.controller.transform.forward = this.GetBall.transform.position - this.controller.transform.position;
    }

    /// <summary>
    /// Good roll x 1 to 4, poor roll x −2 to −1.
    /// </summary>
    public override void ThruBall_RightSide()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(1f, 4f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-2f, -1f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.controller.transform.forward = this.GetBall.transform.position - this.controller.transform.position;
    }

    /// <summary>
    /// Good roll x −2 to 0, poor roll x 1 to 2.
    /// </summary>
    public override void Cutback_L2R()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-2f, 0f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(1f, 2f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.controller.transform.forward = this.GetBall.transform.position - this.controller.transform.position;
    }

    /// <summary>
    /// Good roll x 0 to 2, poor roll x −2 to −1.
    /// </summary>
    public override void Cutback_R2L()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(0f, 2f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-2f, -1f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.controller.transform.forward = this.GetBall.transform.position - this.controller.transform.position;
    }

    /// <summary>
    /// Good roll x −1 to 1 (near central), poor roll x −2 to −1.
    /// </summary>
    public override void Diagonal_L2R()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-1f, 1f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-2f, -1f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.controller.transform.forward = this.GetBall.transform.position - this.controller.transform.position;
    }

    /// <summary>
    /// Good roll x −1 to 1, poor roll x 1 to 2.
    /// </summary>
    public override void Diagonal_R2L()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-1f, 1f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(1f, 2f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.controller.transform.forward = this.GetBall.transform.position - this.controller.transform.position;
    }

    /// <summary>
    /// Good roll x 0 to 2, poor roll x −2 to 0.
    /// </summary>
    public override void Cross_L2R()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(0f, 2f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-2f, 0f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.controller.transform.forward = this.GetBall.transform.position - this.controller.transform.position;
    }

    /// <summary>
    /// Good roll x −2 to 0, poor roll x 0 to 2.
    /// </summary>
    public override void Cross_R2L()
    {
        this.ResetShotParameters();
        if (this.skills.TestPositioning())
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(-2f, 0f), this.yPos, UnityEngine.Random.Range(50f, this.maxZ));
        }
        else
        {
            this.controller.transform.position = new Vector3(UnityEngine.Random.Range(0f, 2f), this.yPos, UnityEngine.Random.Range(45f, 50f));
        }
        GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
        this.controller.transform.forward = this.GetBall.transform.position - this.controller.transform.position;
    }

    /// <summary>
    /// Reads and writes the CharacterController's transform, which the movement code in this class
    /// moves, rather than this object's transform.
    /// </summary>
    public Vector3 PlayerPosition
    {
        set
        {
            this.controller.transform.position = value;
        }
        get
        {
            return this.controller.transform.position;
        }
    }

    public override void HandleOnNewTouchWayPoint(Vector3 pos)
    {

    }

    /// <summary>
    /// Clears per-shot state before a new chance. Restoring anim.speed to 1 and clearing the
    /// waypoint and touch latches keeps one shot from affecting the next.
    /// </summary>
    public override void ResetShotParameters()
    {  
        base.ResetShotParameters();
        this.idleWithBallTimer = 0f;
        this.strafeTimer = 0f;
        this.reflexesTimer = 0;
        this.anim.speed = 1.0f;
        this.wayPointReached = false;
        this.gkTouchedBall = false;
        // Setting the touch stamp to now also makes GKTouchedBall ignore contacts in the first 150
        // ms after a reset.
        this.lastTimeGKTouchedBall = DateTime.Now;
    }

    /// <summary>
    /// Returns the keeper to x 0, z 50 facing −z. That facing makes controller.transform.right
    /// point toward −x.
    /// </summary>
    public void EndOfChance()
    {
        this.controller.transform.position = new Vector3(0f, this.yPos, 50f);
        this.controller.transform.forward = new Vector3(0f, 0f, -1f);
    }

    /// <summary>
    /// Decides what a contact does, based on which animation is playing when the ball arrives.
    /// Dives deflect the ball, catches and the jump either secure it or spill it, and any other
    /// clip leaves the ball alone. A deflection keeps the incoming speed but multiplies it by 0.65,
    /// and sets its direction by the rules below.
    /// </summary>
    public void GKTouchedBall(Vector3 velocity, float magnitude, string tag)
    {
        // While the goals total from SetSkills is 3 or less, every touch is ignored and the method
        // returns before any deflection or catch.
        if (this.allTimeGoals <= 3)
        {
            return;
        }
        if (Player.inPossession)
        {
            return;
        }
        // Contacts less than 150 ms after the last accepted one are dropped, so one collision
        // lasting several frames counts once.
        TimeSpan tsGKHit = DateTime.Now - this.lastTimeGKTouchedBall;
        if (tsGKHit.TotalMilliseconds < 150.0)
        {
            return;
        }
        this.currentBaseState = anim.GetCurrentAnimatorStateInfo(0);
        // The ghost curve is cleared before the goal or out-of-play check below, so it is cleared
        // even when that check returns.
        this.GetBall.GetComponent<SoccerBallGhost>().ClearCurve();
        float power = magnitude;
        float x = velocity.x;
        float y = velocity.y;
        float z = velocity.z;
        Vector3 dir = new Vector3();
        float powerReduction = 0.65f;
        if (Ball.ballState == Ball.BallStates.GOAL || Ball.ballState == Ball.BallStates.OUT_OF_PLAY)
        {
            return;
        }
        if (GoalkeeperAI.OnCloseMiss != null)
        {
            GoalkeeperAI.OnCloseMiss();
        }
        bool hitBall = false;
        // Any of the four dive clips counts as a parry. WoodworkHit is reported to PlayMatch
        // unless Ball.outOfPlay is set.
        if (this.currentBaseState.fullPathHash == this.diveLeftLowState || this.currentBaseState.fullPathHash == this.diveRightLowState || this.currentBaseState.fullPathHash == this.diveLeftHighState || this.currentBaseState.fullPathHash == this.diveRightHighState)
        {
            if (!Ball.outOfPlay) this._playmatch.GetComponent<PlayMatch>().WoodworkHit();
            // On a penalty the parry goes sideways toward the side of the dive with little depth:
            // x = ±1, z = 0.2–0.35, and y kept from the incoming velocity. Normalized, x
            // dominates.
            if (Ball.isPenalty)
            {
                if (this.currentBaseState.fullPathHash == this.diveLeftLowState || this.currentBaseState.fullPathHash == this.diveLeftHighState)
                {
                    x = 1f;
                    z = UnityEngine.Random.Range(0.2f, 0.35f);
                }
                else if (this.currentBaseState.fullPathHash == this.diveRightLowState || this.currentBaseState.fullPathHash == this.diveRightHighState)
                {
                    x = -1f;
                    z = UnityEngine.Random.Range(0.2f, 0.35f);
                }
            }
            else if (this.skills.TestAbility() && this.allTimeGoals >= 10)
            {
                // A stronger keeper aims the parry from the ball toward a random x of 4.2–7 on the
                // dive side at z 55.3. The posts are at x ±3.75, z 55, so the target lies past the
                // post just beyond the goal line. Example: ball at x 3, z 53, target x 6 gives a
                // direction of (3, y, 2.3) before normalizing.
                if (this.currentBaseState.fullPathHash == this.diveLeftLowState || this.currentBaseState.fullPathHash == this.diveLeftHighState)
                {
                    x = UnityEngine.Random.Range(4.2f, 7f) - this.GetBall.transform.position.x;
                    z = 55.3f - this.GetBall.transform.position.z;
                }
                else if (this.currentBaseState.fullPathHash == this.diveRightLowState || this.currentBaseState.fullPathHash == this.diveRightHighState)
                {
                    x = UnityEngine.Random.Range(-7f, -4.2f) - this.GetBall.transform.position.x;
                    z = 55.3f - this.GetBall.transform.position.z;
                }
            }
            else
            {
                // Otherwise only the depth is reversed, so the ball rebounds the way it came.
                z *= -1f;
            }
            dir = new Vector3(x, y, z);
            dir.Normalize();
            // Example: an incoming magnitude of 20 leaves at 13, then is divided by mag2Power
            // before KickData is built.
            power *= powerReduction;
            hitBall = true;
        }
        else if (this.currentBaseState.fullPathHash == this.catchScoopState || this.currentBaseState.fullPathHash == this.catchHipHeightState || this.currentBaseState.fullPathHash == this.catchHeadHeightState)
        {
            // A catch clip secures the ball when skills.TestAbility passes or the ghost reports
            // LowVelocity, but only once at least 10 goals are on record. Setting inPossession is
            // enough, because the catch states in Update then snap the ball to the hand.
            if ((this.skills.TestAbility() || this.GetBall.GetComponent<SoccerBallGhost>().LowVelocity) && this.allTimeGoals >= 10)
            {
                Player.inPossession = true;
            }
            else
            {
                // A failed catch spills the ball with a random scale of −1 to 1 on x and y and the
                // depth reversed. The ball can therefore pop up or down and to either side.
                float xScale = UnityEngine.Random.Range(-1f, 1f);
                float yScale = UnityEngine.Random.Range(-1f, 1f);

                dir = new Vector3(x * xScale, y * yScale, z * -1f);
                dir.Normalize();
                power *= powerReduction;
                hitBall = true;
            }
        }
        else if (this.currentBaseState.fullPathHash == this.missState)
        {
            // Same catch rule as above, applied to the jump-up miss clip.
            if ((this.skills.TestAbility() || this.GetBall.GetComponent<SoccerBallGhost>().LowVelocity) && this.allTimeGoals >= 10)
            {
                Player.inPossession = true;
            }
            else
            {
                float xScale = UnityEngine.Random.Range(-1f, 1f);
                // yScale is always negative, so the vertical direction of the ball is flipped and
                // the spill drops off the jump.
                float yScale = UnityEngine.Random.Range(-1f, -0.5f);

                dir = new Vector3(x * xScale, y * yScale, z * -1f);
                dir.Normalize();
                power *= powerReduction;
                hitBall = true;
            }
        }
        // Reached only for dives and spills. A catch or an unrecognised clip makes no deflection
        // and leaves gkTouchedBall and the touch stamp unchanged.
        if (hitBall)
        {
            this.GetBall.GetComponent<Ball>().BallHitObject();
            Ball.kickTimer = 0.2f;
            // KickData takes power in the ball's own units, so the magnitude is divided by
            // SoccerBallGhost.mag2Power. The two spin vectors are zero.
            this.kick = new KickData(dir, power / this.GetBall.GetComponent<SoccerBallGhost>().mag2Power, default(Vector3), default(Vector3));
            this.GetBall.GetComponent<Ball>().Deflected(this.kick, false);
            this.gkTouchedBall = true;
            this.lastTimeGKTouchedBall = DateTime.Now;
        }
    }

    /// <summary>
    /// Creates two copies of the same waypoint prefab, named after this object. playerWayPoint
    /// marks where the ball is predicted to reach the keeper; baselineWayPoint holds the ghost's
    /// second predicted point.
    /// </summary>
    public override void LoadWayPoint()
    {
        this.playerWayPoint = (Instantiate(Resources.Load("Prefabs/PlayMatch/PlayerWayPoint")) as GameObject);
        this.playerWayPoint.name = base.name + "WayPoint";
        this.baselineWayPoint = (Instantiate(Resources.Load("Prefabs/PlayMatch/PlayerWayPoint")) as GameObject);
        this.baselineWayPoint.name = base.name + "WayPointBaseline";
    }

    /// <summary>
    /// Steps the keeper one frame sideways toward playerWayPoint, comparing x only, at
    /// skills.StrafeSpeed. It returns true once arrived, and stays true until ResetShotParameters.
    /// </summary>
    private bool StrafeToWaypoint()
    {

        // The latch means arrival is checked once; after that the countdown states stop strafing
        // even if the waypoint moves.
        if (this.wayPointReached)
        {
            return true;
        }
        // Once play stops the keeper stands, and the method returns false without latching, so a
        // later call checks again.
        if (Ball.outOfPlay || GoalDetection.goalScored)
        {
            this.StandAnim();
            return false;
        }
        TimeSpan tsLeft = DateTime.Now - this.lastLeftStrafe;
        TimeSpan tsRight = DateTime.Now - this.lastRightStrafe;
        // Distance is measured on the ground plane (x, z), ignoring height.
        float distance = Vector2.Distance(new Vector2(this.controller.transform.position.x, this.controller.transform.position.z), new Vector2(this.playerWayPoint.transform.position.x, this.playerWayPoint.transform.position.z));
        if (!Player.inPossession && distance > kWaypointDistance && !this.wayPointReached)
        {
            // A waypoint at smaller x is reached by moving along +right. This holds while the
            // keeper faces −z, where right points toward −x.
            if (this.playerWayPoint.transform.position.x < this.controller.transform.position.x)
            {
                // A step in one direction waits until 150 ms have passed since the last step the
                // other way; each branch stamps the opposite side's timer.
                if (tsRight.TotalMilliseconds > 150.0)
                {
                    this.controller.transform.position = this.controller.transform.position + this.controller.transform.right * this.skills.StrafeSpeed * Time.deltaTime;
                    this.anim.Play(this.strafeRightState, 0);
                    this.lastLeftStrafe = DateTime.Now;
                }
            }
            else
            {
                if (tsLeft.TotalMilliseconds > 150.0)
                {
                    this.controller.transform.position = this.controller.transform.position - this.controller.transform.right * this.skills.StrafeSpeed * Time.deltaTime;
                    this.anim.Play(this.strafeLeftState, 0);
                    this.lastRightStrafe = DateTime.Now;
                }
            }
        }
        else
        {
            // Reached by arriving within 0.13, or when the keeper already holds the ball, which
            // also counts as arrival.
            this.wayPointReached = true;
            this.lastIdle = DateTime.Now;
        }
        return this.wayPointReached;
    }

    /// <summary>
    /// Runs when a shot is struck. It fixes where and how high the ball will reach the keeper, then
    /// commits to one action through ChooseDive or the penalty dive logic.
    /// </summary>
    public override void HandleOnPlayerShoots()
    {
        if (Ball.isPenalty)
        {
            // On a penalty the keeper first steps 0.5 units straight toward the ball; the
            // normalized vector is halved.
            Vector3 toBall = this.GetBall.transform.position - this.controller.transform.position;
            toBall.Normalize();
            toBall /= 2f;
            this.controller.transform.position += toBall;
        }
        // Information is copied once here. Every later decision for this shot uses this snapshot,
        // so a ball that curves or deflects afterwards does not change the plan.
        this.ghostInfo = this.GetGhost.GetComponent<SoccerBallGhost>().Information;
        if (this.ghostInfo.ok1)
        {
            // The waypoints keep the keeper's current height, so StrafeToWaypoint and WhichBox
            // only use their x and z.
            this.playerWayPoint.transform.position = new Vector3(this.ghostInfo.pos1At.x, transform.position.y, this.ghostInfo.pos1At.z);
        }
        else
        {
            D.error("GKAI, HandleOnPlayerShoots(), ok1 =false");
        }
        if (this.ghostInfo.ok2)
        {
            this.baselineWayPoint.transform.position = new Vector3(this.ghostInfo.pos2At.x, transform.position.y, this.ghostInfo.pos2At.z);
        }
        else
        {
            D.error("GKAI,HandleOnPlayerShoots(),ok2=false");
        }
        // On a penalty a passed ability roll picks a dive from the predicted position, and a
        // failed roll dives the wrong way through PenaltyDiveWrong.
        if (Ball.isPenalty)
        {
            if (this.skills.TestAbility())
            {
                this.ChooseDive(this.WhichBox(this.playerWayPoint.transform.position));
            }
            else
            {
                this.PenaltyDiveWrong();
            }
        }
        else
        {
            // Without a first prediction there is nothing to dive at, so the keeper waits in
            // INTERCEPT_COUNTDOWN until he is aligned or the ball comes within rush range.
            if (!this.ghostInfo.ok1)
            {
                D.error("GKAI, HandleOnPlayerShoots, !ok1 !ok2");
                GoalkeeperAI.stateOfGK = GKState.INTERCEPT_COUNTDOWN;
                this.followBallTimer = 0f;
            }
            else
            {
                this.ChooseDive(this.WhichBox(this.playerWayPoint.transform.position));
            }
        }
    }

    /// <summary>
    /// For a side ball this guesses the height: a coin flip picks low (distance 1 to
    /// DiveDistanceMax) or high (distance 2 to DiveDistanceMax). A CENTRE ball goes to ChooseDive.
    /// Random.Range with ints excludes the maximum, so Range(0, 2) returns 0 or 1.
    /// </summary>
    private void PenaltyDiveRight()
    {
        Box box = this.WhichBox(this.playerWayPoint.transform.position);
        if (box == Box.LEFT)
        {
            int diveAnimation = UnityEngine.Random.Range(0, 2);
            if (diveAnimation == 0)
            {
                this.DiveLowLeft(UnityEngine.Random.Range(1f, this.skills.DiveDistanceMax));
            }
            else
            {
                this.DiveHighLeft(UnityEngine.Random.Range(2f, this.skills.DiveDistanceMax));
            }
        }
        else
        {
            if (box == Box.RIGHT)
            {
                int diveAnimation = UnityEngine.Random.Range(0, 2);
                if (diveAnimation == 0)
                {
                    this.DiveLowRight(UnityEngine.Random.Range(1f, this.skills.DiveDistanceMax));
                }
                else
                {
                    this.DiveHighRight(UnityEngine.Random.Range(2f, this.skills.DiveDistanceMax));
                }
            }
            else
            {
                this.ChooseDive(box);
            }
        }
    }

    /// <summary>
    /// Dives to the opposite side of the predicted box, covering 1–2.5 units, so the save fails on
    /// purpose. A CENTRE ball rolls Range(0, 5), which returns 0–4; cases 0–3 pick one of the four
    /// dives, and 4 matches no case.
    /// </summary>
    private void PenaltyDiveWrong()
    {
        Box box = this.WhichBox(this.playerWayPoint.transform.position);
        if (box == Box.LEFT)
        {
            int diveAnimation = UnityEngine.Random.Range(0, 2);
            if (diveAnimation == 0)
            {
                this.DiveLowRight(UnityEngine.Random.Range(1f, 2.5f));
            }
            else
            {
                this.DiveHighRight(UnityEngine.Random.Range(1f, 2.5f));
            }
        }
        else
        {
            if (box == Box.RIGHT)
            {
                int diveAnimation = UnityEngine.Random.Range(0, 2);
                if (diveAnimation == 0)
                {
                    this.DiveLowLeft(UnityEngine.Random.Range(1f, 2.5f));
                }
                else
                {
                    this.DiveHighLeft(UnityEngine.Random.Range(1f, 2.5f));
                }
            }
            else
            {
                int diveAnimation = UnityEngine.Random.Range(0, 5);
                switch (diveAnimation)
                {
                    case 0:
                        this.DiveLowLeft(UnityEngine.Random.Range(1f, 2.5f));
                        break;
                    case 1:
                        this.DiveHighLeft(UnityEngine.Random.Range(1f, 2.5f));
                        break;
                    case 2:
                        this.DiveLowRight(UnityEngine.Random.Range(1f, 2.5f));
                        break;
                    case 3:
                        this.DiveHighRight(UnityEngine.Random.Range(1f, 2.5f));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Sorts a point by its ground-plane offset from the keeper. Within 1.0 unit it is CENTRE;
    /// otherwise greater x is LEFT and smaller x is RIGHT. Example: keeper at (0, 54), point at
    /// (0.6, 54.5) is 0.78 away, so CENTRE; point at (2, 54.5) is LEFT.
    /// </summary>
    private Box WhichBox(Vector3 check)
    {
        float distance = Vector2.Distance(new Vector2(check.x, check.z), new Vector2(this.controller.transform.position.x, this.controller.transform.position.z));
        Box box = Box.NONE;
        if (distance < 1.0)
        {
            box = Box.CENTRE;
        }
        else
        {
            if (check.x > this.controller.transform.position.x)
            {
                box = Box.LEFT;
            }
            else
            {
                box = Box.RIGHT;
            }
        }
        return box;
    }

    /// <summary>
    /// Turns a box into an action. A slow shot (ghost speed under 20) gets no dive at all and goes
    /// straight to NextAction. A side box dives low or high depending on the predicted height, and
    /// CENTRE picks scoop, hip, head or jump by height bands.
    /// </summary>
    private void ChooseDive(Box box)
    {
        // This reads the live ghost velocity, not the ghostInfo snapshot.
        if (this.GetBall.GetComponent<SoccerBallGhost>().Velocity.magnitude < 20f)
        {
            this.NextAction();
        }
        else
        {
            // Low if the ball arrives below 0.8 units, high otherwise. The distance comes from
            // CalculateLowDive or CalculateHighDive.
            if (box == Box.LEFT)
            {
                if (this.ghostInfo.pos1At.y < kLowDiveHeight)
                {
                    this.DiveLowLeft(this.CalculateLowDive());
                }
                else
                {
                    this.DiveHighLeft(this.CalculateHighDive());
                }
            }
            else
            {
                if (box == Box.RIGHT)
                {
                    if (this.ghostInfo.pos1At.y < kLowDiveHeight)
                    {
                        this.DiveLowRight(this.CalculateLowDive());
                    }
                    else
                    {
                        this.DiveHighRight(this.CalculateHighDive());
                    }
                }
                else
                {
                    // Height bands: below 0.7 scoop, below 1.3 hip, below 1.8 head, and anything
                    // higher gets the jump that reaches but does not catch. Example: pos1At.y of
                    // 1.5 gives CatchHeadHeight.
                    if (box == Box.CENTRE)
                    {
                        if (this.ghostInfo.pos1At.y < ScoopHeightMax)
                        {
                            this.CatchScoop();
                        }
                        else
                        {
                            if (this.ghostInfo.pos1At.y < HipHeightMax)
                            {
                                this.CatchHipHeight();
                            }
                            else
                            {
                                if (this.ghostInfo.pos1At.y < HeadHeightMax)
                                {
                                    this.CatchHeadHeight();
                                }
                                else
                                {
                                    this.JumpUpMiss();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ground distance from the keeper to the predicted point, minus kOffsetLow, clamped to between
    /// 0 and skills.DiveDistanceMax. Example: 4.2 units with a reach of 3.5 returns 3.5.
    /// CalculateHighDive below computes the same value.
    /// </summary>
    private float CalculateLowDive()
    {
        float distance = Vector2.Distance(new Vector2(this.ghostInfo.pos1At.x, this.ghostInfo.pos1At.z), new Vector2(this.controller.transform.position.x, this.controller.transform.position.z));
        distance -= kOffsetLow;
        distance = Mathf.Min(distance, this.skills.DiveDistanceMax);
        distance = Mathf.Max(distance, 0f);
        return distance;
    }

    private float CalculateHighDive()
    {
        float distance = Vector2.Distance(new Vector2(this.ghostInfo.pos1At.x, this.ghostInfo.pos1At.z), new Vector2(this.controller.transform.position.x, this.controller.transform.position.z));
        distance -= kOffsetLow;
        distance = Mathf.Min(distance, this.skills.DiveDistanceMax);
        distance = Mathf.Max(distance, 0f);
        return distance;
    }

    /// <summary>
    /// Plans a dive in three steps. It sets a fixed 0.5 s sideways phase, picks a speed that covers
    /// dist in that time capped at DiveVelocityMax, and starts the clip 0.6 s before the ball
    /// arrives. Example: dist 2 gives 4 u/s; dist 3.5 wants 7 but is capped to 5, covering 2.5. The
    /// other three Dive* methods follow the same steps.
    /// </summary>
    private void DiveLowRight(float dist)
    {
        float leadTime = 0.6f;
        this.diveCountupTimer = 0f;
        this.diveMax = 0.5f;
        this.diveSpeed = dist / this.diveMax;
        float ballArrivalTime = this.ghostInfo.GetCalcTime;
        this.diveSpeed = Mathf.Min(this.diveSpeed, this.skills.DiveVelocityMax);
        // If the ball arrives within the lead time the dive starts this frame. Otherwise Update
        // counts down, for example arrival at 1.0 s gives a 0.4 s countdown.
        if (ballArrivalTime - leadTime > 0f)
        {
            this.diveCountdownTimer = ballArrivalTime - leadTime;
            GoalkeeperAI.stateOfGK = GKState.DIVE_RIGHT_LOW_COUNTDOWN;
        }
        else
        {
            this.anim.CrossFade(this.diveRightLowState, 0f);
            GoalkeeperAI.stateOfGK = GKState.DIVE_RIGHT_LOW;
        }
    }

    private void DiveLowLeft(float dist)
    {
        float leadTime = 0.6f;
        this.diveCountupTimer = 0f;
        this.diveMax = 0.5f;
        this.diveSpeed = dist / this.diveMax;
        float ballArrivalTime = this.ghostInfo.GetCalcTime;
        this.diveSpeed = Mathf.Min(this.diveSpeed, this.skills.DiveVelocityMax);
        if (ballArrivalTime - leadTime > 0f)
        {
            this.diveCountdownTimer = ballArrivalTime - leadTime;
            GoalkeeperAI.stateOfGK = GKState.DIVE_LEFT_LOW_COUNTDOWN;
        }
        else
        {
            this.anim.CrossFade(this.diveLeftLowState, 0f);
            GoalkeeperAI.stateOfGK = GKState.DIVE_LEFT_LOW;
        }
    }

    /// <summary>
    /// High dives use a shorter lead of 0.45 s, so they start later than low dives for the same
    /// arrival time.
    /// </summary>
    private void DiveHighLeft(float dist)
    {
        float leadTime = 0.45f;
        this.diveCountupTimer = 0f;
        this.diveMax = 0.5f;
        this.diveSpeed = dist / this.diveMax;
        float ballArrivalTime = this.ghostInfo.GetCalcTime;
        this.diveSpeed = Mathf.Min(this.diveSpeed, this.skills.DiveVelocityMax);
        if (ballArrivalTime - leadTime > 0f)
        {
            this.diveCountdownTimer = ballArrivalTime - leadTime;
            GoalkeeperAI.stateOfGK = GKState.DIVE_LEFT_HIGH_COUNTDOWN;
        }
        else
        {
            this.anim.CrossFade(this.diveLeftHighState, 0f);
            GoalkeeperAI.stateOfGK = GKState.DIVE_LEFT_HIGH;
        }
    }

    private void DiveHighRight(float dist)
    {
        float leadTime = 0.45f;
        this.diveCountupTimer = 0f;
        this.diveMax = 0.5f;
        this.diveSpeed = dist / this.diveMax;
        float ballArrivalTime = this.ghostInfo.GetCalcTime;
        this.diveSpeed = Mathf.Min(this.diveSpeed, this.skills.DiveVelocityMax);
        if (ballArrivalTime - leadTime > 0f)
        {
            this.diveCountdownTimer = ballArrivalTime - leadTime;
            GoalkeeperAI.stateOfGK = GKState.DIVE_RIGHT_HIGH_COUNTDOWN;
        }
        else
        {
            this.anim.CrossFade(this.diveRightHighState, 0f);
            GoalkeeperAI.stateOfGK = GKState.DIVE_RIGHT_HIGH;
        }
    }

    /// <summary>
    /// Plans a scoop catch. The time to strafe into line is taken as the x gap over twice
    /// StrafeSpeed. If arrival time minus that strafe time leaves under 0.2 s, it switches to a
    /// dive toward the waypoint's side. Example: gap 1, StrafeSpeed 2 gives 0.25 s; arrival at 0.4
    /// leaves 0.15, so it dives. CatchHipHeight and CatchHeadHeight follow the same steps.
    /// </summary>
    private void CatchScoop()
    {
        float leadTime = 0.2f;
        this.catchCountupTimer = 0f;
        // Only x is compared; the depth and height of the waypoint do not matter here.
        float distance = Vector3.Distance(new Vector3(this.controller.transform.position.x, 0f, 0f), new Vector3(this.playerWayPoint.transform.position.x, 0f, 0f));
        float strafeTime = distance / (this.skills.StrafeSpeed * 2f);
        float ballArrivalTime = this.ghostInfo.GetCalcTime;
        // ChooseDive is given LEFT or RIGHT, never CENTRE, so the fallback always ends in a dive
        // and never calls back into a catch.
        if (ballArrivalTime - strafeTime < leadTime)
        {
            Box box = Box.NONE;
            if (this.playerWayPoint.transform.position.x > this.controller.transform.position.x)
            {
                box = Box.LEFT;
            }
            else
            {
                box = Box.RIGHT;
            }
            this.ChooseDive(box);
        }
        else
        {
            // The countdown is measured from arrival minus 0.2 s and ignores the strafe time. The
            // keeper strafes during the countdown.
            this.catchCountdownTimer = ballArrivalTime - leadTime;
            GoalkeeperAI.stateOfGK = GKState.CATCH_SCOOP_COUNTDOWN;
        }
    }

    private void CatchHipHeight()
    {
        float leadTime = 0.2f;
        this.catchCountupTimer = 0f;
        float distance = Vector3.Distance(new Vector3(this.controller.transform.position.x, 0f, 0f), new Vector3(this.playerWayPoint.transform.position.x, 0f, 0f));
        float strafeTime = distance / (this.skills.StrafeSpeed * 2f);
        float ballArrivalTime = this.ghostInfo.GetCalcTime;
        if (ballArrivalTime - strafeTime < leadTime)
        {
            Box box = Box.NONE;
            if (this.playerWayPoint.transform.position.x > this.controller.transform.position.x)
            {
                box = Box.LEFT;
            }
            else
            {
                box = Box.RIGHT;
            }
            this.ChooseDive(box);
        }
        else
        {
            this.catchCountdownTimer = ballArrivalTime - leadTime;
            GoalkeeperAI.stateOfGK = GKState.CATCH_HIP_HEIGHT_COUNTDOWN;
        }
    }

    private void CatchHeadHeight()
    {
        float leadTime = 0.2f;
        this.catchCountupTimer = 0f;
        float distance = Vector3.Distance(new Vector3(this.controller.transform.position.x, 0f, 0f), new Vector3(this.playerWayPoint.transform.position.x, 0f, 0f));
        float strafeTime = distance / (this.skills.StrafeSpeed * 2f);
        float ballArrivalTime = this.ghostInfo.GetCalcTime;
        if (ballArrivalTime - strafeTime < leadTime)
        {
            Box box = Box.NONE;
            if (this.playerWayPoint.transform.position.x > this.controller.transform.position.x)
            {
                box = Box.LEFT;
            }
            else
            {
                box = Box.RIGHT;
            }
            this.ChooseDive(box);
        }
        else
        {
            this.catchCountdownTimer = ballArrivalTime - leadTime;
            GoalkeeperAI.stateOfGK = GKState.CATCH_HEAD_HEIGHT_COUNTDOWN;
        }
    }

    /// <summary>
    /// Like the catches, except it falls back to a dive only when arrival is sooner than the strafe
    /// time itself. Its countdown is arrival minus strafe time, so the jump starts once the strafe
    /// should be done.
    /// </summary>
    private void JumpUpMiss()
    {
        float leadTime = 0.2f;
        this.jumpCountupTimer = 0f;
        float distance = Vector3.Distance(new Vector3(this.controller.transform.position.x, 0f, 0f), new Vector3(this.playerWayPoint.transform.position.x, 0f, 0f));
        float strafeTime = distance / (this.skills.StrafeSpeed * 2f);
        float ballArrivalTime = this.ghostInfo.GetCalcTime;
        if (ballArrivalTime - strafeTime < 0f)
        {
            Box box = Box.NONE;
            if (this.playerWayPoint.transform.position.x > this.controller.transform.position.x)
            {
                box = Box.LEFT;
            }
            else
            {
                box = Box.RIGHT;
            }
            this.ChooseDive(box);
        }
        else
        {
            this.jumpCountdownTimer = ballArrivalTime - strafeTime;
            GoalkeeperAI.stateOfGK = GKState.JUMP_UP_MISS_COUNTDOWN;
        }
    }

    /// <summary>
    /// Reacts to a loose, visible ball. Inside the penalty area it tries, in order: smother a slow
    /// low ball within 0.7 units, kick away one within 0.5, or rush one within RushRange. Outside
    /// the area the keeper returns to SIDEPASS. If the ball is out of play he stands. Nothing
    /// happens while the ball is not rendered.
    /// </summary>
    private void CheckBall()
    {
        if (this.GetBall.GetComponent<Renderer>().isVisible)
        {
            if (!Ball.outOfPlay)
            {
                if (this.Stadium.GetComponentInChildren<Stadium>().IsInPenaltyArea(this.GetBall.transform.position))
                {
                    // All four conditions must hold. The kickedAway flag stops the keeper from
                    // grabbing a ball he has just kicked clear.
                    if (Vector3.Distance(this.GetBall.transform.position, this.controller.transform.position) < kJumpOnBallRange
                        && this.GetBall.transform.position.y < kJumpOnBallMaxYValue
                        && this.GetBall.GetComponent<Rigidbody>().velocity.magnitude < kJumpOnBallVelocityMax && !Player.kickedAway)
                    {
                        // Possession is set before the clip starts, so the JUMP_ON_BALL state only
                        // has to carry the ball once the clip is 30% through.
                        Player.inPossession = true;
                        this.GetBall.GetComponent<SoccerBallGhost>().ClearCurve();
                        this.anim.CrossFade(this.catchScoopState, 0f);
                        GoalkeeperAI.stateOfGK = GKState.JUMP_ON_BALL;
                    }
                    else if (Vector3.Distance(this.GetBall.transform.position, this.controller.transform.position) < kickAwayRange)
                    {
                        // Reached only when the smother test failed, for example a ball moving at
                        // 5 or faster or higher than 0.6 within 0.5 units.
                        this.CheckKickAway();
                    }
                    else
                    {
                        // Beyond rush range and inside the area nothing changes and the current
                        // state continues.
                        if (Vector3.Distance(this.GetBall.transform.position, this.controller.transform.position) < this.skills.RushRange)
                        {
                            GoalkeeperAI.stateOfGK = GKState.INTERCEPT;
                        }
                    }
                }
                else
                {
                    GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
                }
            }
            else
            {
                this.StandAnim();
            }
        }
    }

    /// <summary>
    /// Sets IDLE, eases into the idle clip over 1 s and pins the controller's height to yPos.
    /// </summary>
    public void StandAnim()
    {
        GoalkeeperAI.stateOfGK = GKState.IDLE;
        this.anim.CrossFade(this.idleState, 1f);
        this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.yPos, this.controller.transform.position.z);
    }

    public void GoalScored(int sc, int con, int mt)
    {

    }

    /// <summary>
    /// Follows any dive, catch or kick that did not end in possession. If play continues the keeper
    /// enters REFLEXES, which decides next frame whether to turn, rush or realign. Ball.isPenalty
    /// is also cleared, so later touches use the open-play deflection rules.
    /// </summary>
    private void NextAction()
    {
        // The search runs only while the array is null, so an empty result is cached and never
        // searched again.
        if (this.teammates == null)
        {
            this.teammates = GameObject.FindGameObjectsWithTag("Defence");
        }

        if (!Ball.outOfPlay && !GoalDetection.goalScored)
        {
            this.reflexesTimer = 0;
            GoalkeeperAI.stateOfGK = GKState.REFLEXES;
            this.anim.CrossFade(this.penaltyStrafeRightState, 0f);
            Ball.isPenalty = false;
        }
        else
        {
            this.StandAnim();
        }
    }

    /// <summary>
    /// Runs the keeper along his own forward at RunSpeed, so the caller must face him toward the
    /// target first; INTERCEPT does this with OrientPlayerToPosition. The dist2Ball argument is not
    /// read.
    /// </summary>
    private void Locomotion(float dist2Ball)
    {
        TimeSpan tsJog = DateTime.Now - this.lastLocoJogChange;
        this.controller.transform.position = this.controller.transform.position + this.controller.transform.forward * Time.deltaTime * this.skills.RunSpeed;
        if (tsJog.TotalMilliseconds > 100.0)
        {
            this.anim.Play(this.runForwardState);
        }
    }

    /// <summary>
    /// Positions the keeper on the line that splits the angle between the ball-to-post directions.
    /// Dot products compare the angles, and equal dots mean equal angles. If they differ by more
    /// than AngleAccuracy he turns toward the ball, strafes and returns false; otherwise he settles
    /// into idle_ready and returns true.
    /// </summary>
    private bool AnglesRight()
    {
        Vector3 dirLeft = this.kLeftPost - this.GetBall.transform.position;
        Vector3 dirRight = this.kRightPost - this.GetBall.transform.position;
        Vector3 dirMe = this.controller.transform.position - this.GetBall.transform.position;
        dirLeft.Normalize();
        dirRight.Normalize();
        dirMe.Normalize();
        // A larger dot means a smaller angle, so angDiffLeft > angDiffRight means the keeper sits
        // closer to the left post's line.
        float angDiffLeft = Vector3.Dot(dirLeft, dirMe);
        float angDiffRight = Vector3.Dot(dirRight, dirMe);
        float angDiff = angDiffLeft - angDiffRight;
        if (Mathf.Abs(angDiff) > this.skills.AngleAccuracy)
        {
            TimeSpan tsIdle = DateTime.Now - this.lastIdle;
            TimeSpan tsLeft = DateTime.Now - this.lastLeftStrafe;
            TimeSpan tsRight = DateTime.Now - this.lastRightStrafe;
            TimeSpan tsPenLeft = DateTime.Now - this.lastPenLeftStrafe;
            TimeSpan tsPenRight = DateTime.Now - this.lastPenRightStrafe;
            // The timestamp gates hold each move for 200 ms after the opposite side, the idle clip
            // and penalty strafes, which stops him switching direction every frame.
            if (angDiffRight < angDiffLeft)
            {
                if (tsIdle.TotalMilliseconds > 200.0 && tsLeft.TotalMilliseconds > 200.0 && tsPenLeft.TotalMilliseconds > 200.0)
                {
                    this.TwistInPlace(this.GetBall.transform.position - this.controller.transform.position, this.skills.TwistSpeed);
                    // Small errors (|angDiff| < 0.03) use the penalty strafe at StrafeSpeed, and
                    // larger ones the normal strafe at twice that. Example: with AngleAccuracy
                    // 0.02, an error of 0.025 gets the slow strafe and 0.1 gets the fast one.
                    if (Mathf.Abs(angDiff) < 0.03f && tsRight.TotalMilliseconds > 200.0)
                    {
                        this.lastPenRightStrafe = DateTime.Now;
                        this.controller.transform.position = this.controller.transform.position + this.controller.transform.right * Time.deltaTime * this.skills.StrafeSpeed;
                        this.anim.Play(this.penaltyStrafeRightState);
                    }
                    else if (tsPenRight.TotalMilliseconds > 200.0)
                    {
                        this.lastRightStrafe = DateTime.Now;
                        this.controller.transform.position = this.controller.transform.position + this.controller.transform.right * Time.deltaTime * (this.skills.StrafeSpeed * 2f);
                        this.anim.Play(this.strafeRightState);
                    }
                    // Strafing sideways while turned toward the ball can move him deeper, so z is
                    // capped at 54.5, short of the goal line at 55.
                    if (this.controller.transform.position.z > 54.5f)
                    {
                        this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y, 54.5f);
                    }
                }
            }
            else
            {
                if (tsIdle.TotalMilliseconds > 200.0 && tsRight.TotalMilliseconds > 200.0 && tsPenRight.TotalMilliseconds > 200.0)
                {
                    this.lastLeftStrafe = DateTime.Now;
                    this.TwistInPlace(this.GetBall.transform.position - this.controller.transform.position, this.skills.TwistSpeed);
                    if (Mathf.Abs(angDiff) < 0.03f && tsLeft.TotalMilliseconds > 200.0)
                    {
                        this.lastPenLeftStrafe = DateTime.Now;
                        this.controller.transform.position = this.controller.transform.position - this.controller.transform.right * Time.deltaTime * this.skills.StrafeSpeed;
                        this.anim.Play(this.penaltyStrafeLeftState);
                    }
                    else if (tsPenLeft.TotalMilliseconds > 200.0)
                    {
                        this.lastLeftStrafe = DateTime.Now;
                        this.controller.transform.position = this.controller.transform.position - this.controller.transform.right * Time.deltaTime * (this.skills.StrafeSpeed * 2f);
                        this.anim.Play(this.strafeLeftState);
                    }
                    if (this.controller.transform.position.z > 54.5)
                    {
                        this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y, 54.5f);
                    }
                }
            }
            return false;
        }
        // Aligned: keep facing the ball and replay idle_ready only after 300 ms without strafing
        // and 350 ms since the last idle.
        TimeSpan tsLeft2 = DateTime.Now - this.lastLeftStrafe;
        TimeSpan tsRight2 = DateTime.Now - this.lastRightStrafe;
        TimeSpan tsIdle2 = DateTime.Now - this.lastIdle;
        this.TwistInPlace(this.GetBall.transform.position - this.controller.transform.position, this.skills.TwistSpeed);
        if (tsLeft2.TotalMilliseconds > 300.0 && tsRight2.TotalMilliseconds > 300.0 && tsIdle2.TotalMilliseconds > 350.0)
        {
            this.lastIdle = DateTime.Now;
            this.anim.CrossFade(this.idleReadyState, 0f);
        }
        return true;
    }

    /// <summary>
    /// Resets the holding timer and enters IDLE_WITH_BALL, where Update keeps the ball in hand and
    /// ends the shot when the clip transitions.
    /// </summary>
    private void IdleWithBall()
    {
        this.idleWithBallTimer = 0f;
        this.anim.CrossFade(this.idleWithBallState, 0f);
        GoalkeeperAI.stateOfGK = GKState.IDLE_WITH_BALL;
    }

    /// <summary>
    /// Kicks only a ball in front of the keeper and within 0.3 units either side of his centre
    /// line, read from his local space; it uses the same kickedAway guard as the smother. Any other
    /// nearby ball sends him to REFLEXES.
    /// </summary>
    private void CheckKickAway()
    {
        Vector3 relative = this.controller.transform.InverseTransformPoint(this.GetBall.transform.position);
        if (relative.z > 0f && relative.x > -0.3f && relative.x < 0.3f && !Player.kickedAway)
        {
            this.GetBall.GetComponent<SoccerBallGhost>().ClearCurve();
            GoalkeeperAI.stateOfGK = GKState.KICK_BALL_AWAY;
            this.anim.CrossFade(this.staticKickState, 0f);
        }
        else
        {
            this.reflexesTimer = 0;
            GoalkeeperAI.stateOfGK = GKState.REFLEXES;
            this.anim.CrossFade(this.penaltyStrafeLeftState, 0f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed before the switch so every case that tests fullPathHash or normalizedTime sees
        // the current frame. Many cases hold the ball to the hand only while the expected clip is
        // active, so a frame spent blending in skips that work.
        this.currentBaseState = anim.GetCurrentAnimatorStateInfo(0);
        switch (GoalkeeperAI.stateOfGK)
        {
            // The keeper is pinned at (0, yPos, 3) for as long as the state is REST.
            case GKState.REST:
                this.controller.transform.position = new Vector3(0f, this.yPos, 3f);
                this.FeetOnFloor();
                break;
            // In open play the keeper realigns with the posts. A nearly still (speed under 1),
            // non-kinematic ball inside the penalty area sends him to INTERCEPT, but only while
            // his height is below 0.5.
            case GKState.IDLE:
                if (!GoalDetection.goalScored && !Ball.outOfPlay)
                {
                    this.AnglesRight();
                }
                else
                {
                    this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.yPos, this.controller.transform.position.z);
                    this.anim.Play(this.idleState);
                }
                if (!GoalDetection.goalScored && !Ball.outOfPlay)
                {
                    if (this.Stadium.GetComponentInChildren<Stadium>().IsInPenaltyArea(this.GetBall.transform.position))
                    {
                        if (this.GetBall.GetComponent<Rigidbody>().velocity.magnitude < 1f && !this.GetBall.GetComponent<Rigidbody>().isKinematic)
                        {
                            if (this.transform.position.y < 0.5f)
                            {
                                GoalkeeperAI.stateOfGK = GKState.INTERCEPT;
                            }
                        }
                    }
                }
                this.FeetOnFloor();
                break;
            // The keeper faces the ball and lets CheckBall decide whether to smother, kick or
            // rush. If play stops during an animator transition he stands.
            case GKState.IDLE_READY:
                this.OrientPlayerToPosition(this.GetBall.transform.position, this.skills.TwistSpeed);
                this.CheckBall();
                this.FeetOnFloor();
                if (this.anim.IsInTransition(0) && Ball.outOfPlay)
                {
                    this.StandAnim();
                }
                break;
            // He only turns to follow the ball, and stops turning once a goal is scored.
            case GKState.LOOK_AT_WIDE_MARKER:
                if (!GoalDetection.goalScored)
                {
                    this.TwistInPlace(this.GetBall.transform.position - this.controller.transform.position, this.skills.TwistSpeed);
                }
                this.FeetOnFloor();
                break;
            // The keeper strafes toward the waypoint while the catch timer runs, then starts the
            // scoop. The hip, head and jump countdowns below work the same way.
            case GKState.CATCH_SCOOP_COUNTDOWN:
                this.catchCountdownTimer -= Time.deltaTime;
                this.StrafeToWaypoint();
                if (this.catchCountdownTimer < 0f)
                {
                    this.anim.CrossFade(this.catchScoopState, 0f);
                    GoalkeeperAI.stateOfGK = GKState.CATCH_SCOOP;
                }
                break;
            // While the scoop clip plays, a held ball follows the left hand with its blob shadow
            // hidden. The end of the clip, seen as a transition starting, leads to the stand-up
            // clip with the ball or to NextAction without it.
            case GKState.CATCH_SCOOP:
                this.catchCountupTimer += Time.deltaTime;
                if (this.currentBaseState.fullPathHash == this.catchScoopState)
                {
                    if (Player.inPossession)
                    {
                        // The ball is made kinematic so physics does not pull it away from the
                        // hand each frame.
                        this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                        this.GetBall.transform.position = this.left_hand_bone.position + new Vector3(0f, 0f, 0f);
                        this.GetShadow.GetComponent<BallShadow>().BlobShadowsOff();
                    }
                    if (this.anim.IsInTransition(0))
                    {
                        this.idleWithBallTimer = 0f;
                        if (Player.inPossession)
                        {
                            GoalkeeperAI.stateOfGK = GKState.CATCH_SCOOP_STANDUP;
                            this.anim.CrossFade(this.catchScoopStandState, 0f);
                        }
                        else
                        {
                            this.NextAction();
                        }
                    }
                }
                // After 5 seconds in this state ShotEnded is called, and called again on every
                // later frame the state stays the same.
                if (this.catchCountupTimer > this.catchUpThreshold)
                {
                    this.GetBall.GetComponent<Ball>().ShotEnded();
                }
                break;
            case GKState.CATCH_HIP_HEIGHT_COUNTDOWN:
                this.catchCountdownTimer -= Time.deltaTime;
                this.StrafeToWaypoint();
                if (this.catchCountdownTimer < 0f)
                {
                    this.anim.CrossFade(this.catchHipHeightState, 0f);
                    GoalkeeperAI.stateOfGK = GKState.CATCH_HIP_HEIGHT;
                }
                this.FeetOnFloor();
                break;
            // Unlike the scoop, the ball is held whether or not the catch clip is active. When the
            // clip begins to transition the keeper idles with the ball, or after a spill he
            // returns to idle_ready and NextAction.
            case GKState.CATCH_HIP_HEIGHT:
                this.catchCountupTimer += Time.deltaTime;
                if (Player.inPossession)
                {
                    this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                    this.GetBall.transform.position = this.left_hand_bone.position + new Vector3(0f, 0f, 0f);
                    this.GetShadow.GetComponent<BallShadow>().BlobShadowsOff();
                }
                if (this.anim.IsInTransition(0))
                {
                    if (Player.inPossession)
                    {
                        this.IdleWithBall();
                    }
                    else
                    {
                        // The idle_ready cross-fade plays only if GKTouchedBall deflected the
                        // ball, then NextAction cross-fades to the reflex strafe in the same
                        // frame.
                        if (this.gkTouchedBall)
                        {
                            this.anim.CrossFade(this.idleReadyState, 0f);
                        }
                        this.NextAction();
                    }
                }
                if (this.catchCountupTimer > this.catchUpThreshold)
                {
                    this.GetBall.GetComponent<Ball>().ShotEnded();
                }
                this.FeetOnFloor();
                break;
            case GKState.CATCH_HEAD_HEIGHT_COUNTDOWN:
                this.catchCountdownTimer -= Time.deltaTime;
                this.StrafeToWaypoint();
                if (this.catchCountdownTimer < 0f)
                {
                    this.anim.CrossFade(this.catchHeadHeightState, 0f);
                    GoalkeeperAI.stateOfGK = GKState.CATCH_HEAD_HEIGHT;

                    if (this.catchCountupTimer > this.catchUpThreshold)
                    {
                        this.GetBall.GetComponent<Ball>().ShotEnded();
                    }
                }
                this.FeetOnFloor();
                break;
            case GKState.CATCH_HEAD_HEIGHT:
                this.catchCountupTimer += Time.deltaTime;
                if (Player.inPossession)
                {
                    this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                    this.GetBall.transform.position = this.left_hand_bone.position + new Vector3(0f, 0f, 0f);
                    this.GetShadow.GetComponent<BallShadow>().BlobShadowsOff();
                }
                if (this.anim.IsInTransition(0))
                {
                    if (Player.inPossession)
                    {
                        this.IdleWithBall();
                    }
                    else
                    {
                        if (this.gkTouchedBall)
                        {
                            this.anim.CrossFade(this.idleReadyState, 0f);
                        }
                        this.NextAction();
                    }
                }
                if (this.catchCountupTimer > this.catchUpThreshold)
                {
                    this.GetBall.GetComponent<Ball>().ShotEnded();
                }
                this.FeetOnFloor();
                break;
            // The jump waits out the strafe time set by JumpUpMiss, strafing all the while, then
            // plays the miss clip.
            case GKState.JUMP_UP_MISS_COUNTDOWN:
                this.jumpCountdownTimer -= Time.deltaTime;
                this.StrafeToWaypoint();
                if (this.jumpCountdownTimer < 0f)
                {
                    GoalkeeperAI.stateOfGK = GKState.JUMP_UP_MISS;
                    this.anim.CrossFade(this.missState, 0f);
                }
                break;
            // During the first half of the miss clip the keeper drifts along −right at 0.75 u/s. A
            // held ball goes to the hand, and at the transition he idles with the ball or moves on
            // through NextAction.
            case GKState.JUMP_UP_MISS:
                this.jumpCountupTimer += Time.deltaTime;
                if (this.currentBaseState.fullPathHash == this.missState)
                {
                    if (this.currentBaseState.normalizedTime < 0.5f)
                    {
                        this.controller.transform.position -= this.transform.right * 0.75f * Time.deltaTime;
                    }
                    if (Player.inPossession)
                    {
                        this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                        this.GetBall.transform.position = this.left_hand_bone.position + new Vector3(0f, 0f, 0f);
                        this.GetShadow.GetComponent<BallShadow>().BlobShadowsOff();
                    }
                    if (this.anim.IsInTransition(0))
                    {
                        if (Player.inPossession)
                        {
                            this.anim.CrossFade(this.idleWithBallState, 0f);
                            GoalkeeperAI.stateOfGK = GKState.IDLE_WITH_BALL;
                        }
                        else
                        {
                            this.NextAction();
                        }
                    }
                }
                break;
            // The held ball sits slightly off the hand bone (−0.12 x, 0.03 y). When the idle clip
            // starts to transition the shot is ended. Height is pinned to yPos every frame.
            case GKState.IDLE_WITH_BALL:
                this.idleWithBallTimer += Time.deltaTime;
                if (this.currentBaseState.fullPathHash == this.idleWithBallState)
                {
                    if (Player.inPossession)
                    {
                        this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                        this.GetBall.transform.position = this.left_hand_bone.position + new Vector3(-0.12f, 0.03f, 0f);
                        this.GetShadow.GetComponent<BallShadow>().BlobShadowsOff();
                    }
                    if (this.anim.IsInTransition(0))
                    {
                        this.GetBall.GetComponent<Ball>().ShotEnded();
                    }
                }
                this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.yPos, this.controller.transform.position.z);
                break;
            // Starts the dive once the countdown set by DiveLowLeft goes below zero.
            case GKState.DIVE_LEFT_LOW_COUNTDOWN:
                this.diveCountdownTimer -= Time.deltaTime;
                if (this.diveCountdownTimer < 0f)
                {
                    this.anim.CrossFade(this.diveLeftLowState, 0f);
                    GoalkeeperAI.stateOfGK = GKState.DIVE_LEFT_LOW;
                }
                break;
            // For diveMax (0.5 s) the keeper slides along −right at diveSpeed and rises at 4 u/s
            // to 0.35 while the ball is above 0.4. Afterwards he sinks at 4 u/s back to yPos. All
            // movement stops once his z reaches 55, the goal line. The dive ends through
            // NextAction when the clip starts to transition.
            case GKState.DIVE_LEFT_LOW:
                this.diveCountupTimer += Time.deltaTime;
                if (this.currentBaseState.fullPathHash == this.diveLeftLowState)
                {
                    if (this.controller.transform.position.z < 55f)
                    {
                        if (this.diveCountupTimer < this.diveMax)
                        {
                            this.controller.transform.position -= Time.deltaTime * this.diveSpeed * this.controller.transform.right;
                            // The lift checks the live ball height each frame. A ball at or below
                            // 0.4 keeps the keeper down for the whole low dive.
                            if (this.GetBall.transform.position.y > 0.4f)
                            {
                                if (this.controller.transform.position.y < 0.35f)
                                {
                                    this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y + 4f * Time.deltaTime, this.controller.transform.position.z);
                                }
                            }
                        }
                        else
                        {
                            if (this.controller.transform.position.y > this.yPos)
                            {
                                this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y - 4f * Time.deltaTime, this.controller.transform.position.z);
                            }
                        }
                    }
                    if (this.anim.IsInTransition(0))
                    {
                        this.NextAction();
                    }
                }
                break;
            case GKState.DIVE_LEFT_HIGH_COUNTDOWN:
                this.diveCountdownTimer -= Time.deltaTime;
                if (this.diveCountdownTimer < 0f)
                {
                    this.anim.CrossFade(this.diveLeftHighState, 0f);
                    GoalkeeperAI.stateOfGK = GKState.DIVE_LEFT_HIGH;
                }
                break;
            // Same as the low dive, but lift needs the ball above 1.4 and rises to
            // skills.Vertical, for example 0.5 for a keeper with under 20 games.
            case GKState.DIVE_LEFT_HIGH:
                this.diveCountupTimer += Time.deltaTime;
                if (this.currentBaseState.fullPathHash == this.diveLeftHighState)
                {
                    if (this.controller.transform.position.z < 55f)
                    {
                        if (this.diveCountupTimer < this.diveMax)
                        {
                            this.controller.transform.position -= Time.deltaTime * this.diveSpeed * this.controller.transform.right;
                            if (this.GetBall.transform.position.y > 1.4f)
                            {
                                if (this.controller.transform.position.y < this.skills.Vertical)
                                {
                                    this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y + 4f * Time.deltaTime, this.controller.transform.position.z);
                                }
                            }
                        }
                        else
                        {
                            if (this.controller.transform.position.y > this.yPos)
                            {
                                this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y - 4f * Time.deltaTime, this.controller.transform.position.z);
                            }
                        }
                    }
                    if (this.anim.IsInTransition(0))
                    {
                        this.NextAction();
                    }
                }
                break;
            // This countdown starts the dive once it goes below 0.2 s.
            case GKState.DIVE_RIGHT_LOW_COUNTDOWN:
                this.diveCountdownTimer -= Time.deltaTime;
                if (this.diveCountdownTimer < 0.2f)
                {
                    this.anim.CrossFade(this.diveRightLowState, 0f);
                    GoalkeeperAI.stateOfGK = GKState.DIVE_RIGHT_LOW;
                }
                break;
            // Mirror of DIVE_LEFT_LOW, sliding along +right.
            case GKState.DIVE_RIGHT_LOW:
                this.diveCountupTimer += Time.deltaTime;
                if (this.currentBaseState.fullPathHash == this.diveRightLowState)
                {
                    if (this.controller.transform.position.z < 55f)
                    {
                        if (this.diveCountupTimer < this.diveMax)
                        {
                            this.controller.transform.position += Time.deltaTime * this.diveSpeed * this.controller.transform.right;
                            if (this.GetBall.transform.position.y > 0.4f)
                            {
                                if (this.controller.transform.position.y < 0.35f)
                                {
                                    this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y + 4f * Time.deltaTime, this.controller.transform.position.z);
                                }
                            }
                        }
                        else
                        {
                            if (this.controller.transform.position.y > this.yPos)
                            {
                                this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y - 4f * Time.deltaTime, this.controller.transform.position.z);
                            }
                        }
                    }
                    if (this.anim.IsInTransition(0))
                    {
                        this.NextAction();
                    }
                }
                break;
            // Countdown for the high right dive; it starts once the timer goes below zero.
            case GKState.DIVE_RIGHT_HIGH_COUNTDOWN:
                this.diveCountdownTimer -= Time.deltaTime;
                if (this.diveCountdownTimer < 0f)
                {
                    this.anim.CrossFade(this.diveRightHighState, 0f);
                    GoalkeeperAI.stateOfGK = GKState.DIVE_RIGHT_HIGH;
                }
                break;
            // Mirror of DIVE_LEFT_HIGH, sliding along +right.
            case GKState.DIVE_RIGHT_HIGH:
                this.diveCountupTimer += Time.deltaTime;
                if (this.currentBaseState.fullPathHash == this.diveRightHighState)
                {
                    if (this.controller.transform.position.z < 55f)
                    {
                        if (this.diveCountupTimer < this.diveMax)
                        {
                            this.controller.transform.position += Time.deltaTime * this.diveSpeed * this.controller.transform.right;
                            if (this.GetBall.transform.position.y > 1.4f)
                            {
                                if (this.controller.transform.position.y < this.skills.Vertical)
                                {
                                    this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y + 4f * Time.deltaTime, this.controller.transform.position.z);
                                }
                            }
                        }
                        else
                        {
                            if (this.controller.transform.position.y > this.yPos)
                            {
                                this.controller.transform.position = new Vector3(this.controller.transform.position.x, this.controller.transform.position.y - 4f * Time.deltaTime, this.controller.transform.position.z);
                            }
                        }
                    }
                    if (this.anim.IsInTransition(0))
                    {
                        this.NextAction();
                    }
                }
                break;
            // The keeper realigns with the posts and reacts to a loose ball, then stands in IDLE
            // if a goal is scored, the ball is out of play or Ball.IsInPlay reports false.
            case GKState.SIDEPASS:
                this.AnglesRight();
                this.CheckBall();
                if (GoalDetection.goalScored || Ball.outOfPlay || !this.GetBall.GetComponent<Ball>().IsInPlay())
                {
                    this.StandAnim();
                }
                this.FeetOnFloor();
                break;
            // Waits until the keeper is aligned or the ball is within RushRange, then rushes.
            // followBallTimer only counts up here.
            case GKState.INTERCEPT_COUNTDOWN:
                this.followBallTimer += Time.deltaTime;
                if (this.AnglesRight() || Vector3.Distance(this.controller.transform.position, this.GetBall.transform.position) < this.skills.RushRange)
                {
                    GoalkeeperAI.stateOfGK = GKState.INTERCEPT;
                }
                this.FeetOnFloor();
                break;
            // Runs at the ball every frame while facing it. CheckBall can end the run by
            // smothering, kicking or leaving the area. Losing sight of the ball drops back to
            // SIDEPASS.
            case GKState.INTERCEPT:
                this.OrientPlayerToPosition(this.GetBall.transform.position, this.skills.TwistSpeed);
                this.Locomotion(Vector3.Distance(this.GetBall.transform.position, this.controller.transform.position));
                this.CheckBall();
                this.FeetOnFloor();
                if (!this.GetBall.GetComponent<Renderer>().isVisible)
                {
                    GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
                }
                break;
            // When the turn clip starts to transition, the controller is rotated 180° in one step
            // to match the turned pose, then the keeper goes to REFLEXES.
            case GKState.TURN:
                if (this.anim.IsInTransition(0))
                {
                    this.controller.transform.Rotate(0f, 180f, 0f);
                    this.reflexesTimer = 0;
                    GoalkeeperAI.stateOfGK = GKState.REFLEXES;
                    this.anim.CrossFade(this.penaltyStrafeRightState, 0f);
                }
                break;
            // Reads the ball's direction in the keeper's local space, normalized. A ball behind
            // him (z < −0.5) triggers TURN. Ahead (z > 0.5) inside the area he rushes or realigns;
            // ahead outside the area he stands. A ball off to the side (−0.5 to 0.5) sends him
            // back to SIDEPASS. Example: a ball 45° off to the front has z ≈ 0.71, so it counts as
            // ahead.
            case GKState.REFLEXES:
                this.reflexesTimer += Time.deltaTime;
                if (!GoalDetection.goalScored && !Ball.outOfPlay)
                {
                    Vector3 relative = this.controller.transform.InverseTransformPoint(this.GetBall.transform.position);
                    relative.Normalize();
                    if (relative.z < -0.5f && !Ball.outOfPlay)
                    {
                        this.anim.CrossFade(this.turnState, 0f);
                        GoalkeeperAI.stateOfGK = GKState.TURN;
                    }
                    else
                    {
                        this.TwistInPlace(this.GetBall.transform.position - this.controller.transform.position, this.skills.TwistSpeed);
                        if (relative.z > 0.5f)
                        {
                            if (this.Stadium.GetComponentInChildren<Stadium>().IsInPenaltyArea(this.GetBall.transform.position))
                            {
                                // He rushes when the ball is within RushRange, or when it is
                                // deeper than him and the cached "Defence" array is empty. The
                                // array is filled only by NextAction, so while it is null the
                                // second test is false.
                                if (Vector3.Distance(this.GetBall.transform.position, this.controller.transform.position) < this.skills.RushRange || (this.GetBall.transform.position.z > this.controller.transform.position.z && this.teammates != null && this.teammates.Length == 0))
                                {
                                    GoalkeeperAI.stateOfGK = GKState.INTERCEPT;
                                }
                                else
                                {
                                    GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
                                }
                            }
                            else
                            {
                                this.StandAnim();
                            }
                        }
                        else
                        {
                            GoalkeeperAI.stateOfGK = GKState.SIDEPASS;
                        }
                    }
                }
                else
                {
                    this.StandAnim();
                }
                this.FeetOnFloor();
                break;
            // Smothering a loose ball: the keeper creeps forward at 0.5 u/s through the scoop
            // clip. He takes the ball to the hand after 30% of the clip and cross-fades to stand
            // up after 90%.
            case GKState.JUMP_ON_BALL:
                if (this.currentBaseState.fullPathHash == this.catchScoopState)
                {
                    this.controller.transform.position += this.controller.transform.forward * 0.5f * Time.deltaTime;
                    if (this.currentBaseState.normalizedTime > 0.3f && Player.inPossession)
                    {
                        this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                        this.GetBall.transform.position = this.left_hand_bone.position;
                        this.GetShadow.GetComponent<BallShadow>().BlobShadowsOff();
                    }
                    if (this.currentBaseState.normalizedTime > 0.9f)
                    {
                        GoalkeeperAI.stateOfGK = GKState.CATCH_SCOOP_STANDUP;
                        this.anim.CrossFade(this.catchScoopStandState, 0.1f);
                    }
                }
                break;
            // The ball stays in the hand while the stand-up clip plays. After 90% of it the keeper
            // moves to idling with the ball.
            case GKState.CATCH_SCOOP_STANDUP:
                if (this.currentBaseState.fullPathHash == this.catchScoopStandState)
                {
                    if (Player.inPossession)
                    {
                        this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                        this.GetBall.transform.position = this.left_hand_bone.position;
                        this.GetShadow.GetComponent<BallShadow>().BlobShadowsOff();
                    }
                    if (this.currentBaseState.normalizedTime > 0.9f)
                    {
                        this.idleWithBallTimer = 0f;
                        this.anim.CrossFade(this.idleWithBallState, 0f);
                        GoalkeeperAI.stateOfGK = GKState.IDLE_WITH_BALL;
                    }
                }
                break;
            // The keeper does nothing but keep his feet down until HandleOnPlayerShoots replaces
            // this state.
            case GKState.PENALTY:
                this.FeetOnFloor();
                break;
            case GKState.KICK_BALL_AWAY:
                // The ball is released 10% into the kick clip. Player.kickedAway is set before the
                // impulse, so the kick is applied once and CheckBall will not grab or kick the
                // ball again.
                if (this.currentBaseState.fullPathHash == this.staticKickState && this.currentBaseState.normalizedTime > 0.1f)
                {
                    this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                    if (!Player.kickedAway)
                    {
                        Player.kickedAway = true;
                        // The goal centre (0, 0, 55) is placed in the keeper's local space to see
                        // whether he faces it. Below 0.3 forward he is not facing his own goal and
                        // kicks along his forward. Otherwise he kicks across the pitch on the
                        // world x axis, away from the side the goal centre is on.
                        Vector3 relative = this.controller.transform.InverseTransformPoint(new Vector3(0f, 0f, 55f));
                        relative.Normalize();
                        Vector3 dir = new Vector3();
                        if (relative.z < 0.3f)
                        {
                            dir = new Vector3(this.controller.transform.forward.x, UnityEngine.Random.Range(0f, 1f), this.controller.transform.forward.z);
                            dir.Normalize();
                            // The integer Random.Range excludes its maximum, so the impulse is 10
                            // to 14. The upward part of the direction is random from 0 to 1 before
                            // normalizing.
                            this.GetBall.GetComponent<Rigidbody>().AddForce(dir * UnityEngine.Random.Range(10, 15), ForceMode.Impulse);
                        }
                        else
                        {
                            if (relative.x > 0f)
                            {
                                dir = new Vector3(-3f, UnityEngine.Random.Range(0f, 1f), this.controller.transform.forward.z);
                                dir.Normalize();
                                this.GetBall.GetComponent<Rigidbody>().AddForce(dir * UnityEngine.Random.Range(10, 15), ForceMode.Impulse);
                            }
                            else
                            {
                                dir = new Vector3(3f, UnityEngine.Random.Range(0f, 1f), this.controller.transform.forward.z);
                                dir.Normalize();
                                this.GetBall.GetComponent<Rigidbody>().AddForce(dir * UnityEngine.Random.Range(10, 15), ForceMode.Impulse);
                            }
                        }
                        this.NextAction();
                    }
                }
                this.FeetOnFloor();
                break;
            // Both catch sides hold the ball at the hand and resolve at the transition the same
            // way as the hip and head catches.
            case GKState.LEFT_CATCH:
            case GKState.RIGHT_CATCH:
                if (Player.inPossession)
                {
                    this.GetBall.GetComponent<SoccerBallGhost>().TurnOnKinematic();
                    this.GetBall.transform.position = this.left_hand_bone.position + new Vector3(0f, 0f, 0f);
                    this.GetShadow.GetComponent<BallShadow>().BlobShadowsOff();
                }
                if (this.anim.IsInTransition(0))
                {
                    if (Player.inPossession)
                    {
                        this.IdleWithBall();
                    }
                    else
                    {
                        if (this.gkTouchedBall)
                        {
                            this.anim.CrossFade(this.idleReadyState, 0f);
                        }
                        this.NextAction();
                    }
                }
                break;
            // States with no case here, such as CATCH_HIGH_HEIGHT and the countdown for it, end up
            // logging this error every frame.
            default:
                D.error("GK, unknown state!");
                break;
        }
    }

    /// <summary>
    /// While the CharacterController reports no ground contact it moves down 1 u/s. yPos is then
    /// updated to the new height, which the height-pinning code elsewhere reuses.
    /// </summary>
    private void FeetOnFloor()
    {
        if (!this.controller.isGrounded)
        {
            this.controller.Move(new Vector3(0f, -1f, 0f) * Time.deltaTime);
            this.yPos = this.controller.transform.position.y;
        }
    }

    /// <summary>
    /// Draws a regular polygon as debug lines around polygonCenter. It starts at angle 0 and joins
    /// each vertex to the previous one, then closes the shape back to the first. Example: 4 sides
    /// of radius 0.5 give vertices at 0°, 90°, 180° and 270°, with three lines in the loop plus the
    /// closing line.
    /// </summary>
    private void DebugDrawPolygon(Vector2 center, float radius, int numSides)
    {
        Vector2 topPosition = new Vector2(radius, 0) + this.polygonCenter;
        Vector2 oldPosition = topPosition;
        for (int i = 1; i < numSides; i++)
        {
            float angle = 2.0f * Mathf.PI / numSides * i;
            Vector2 newPosition = new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius) + this.polygonCenter;
            Debug.DrawLine(newPosition, oldPosition);
            oldPosition = newPosition;
        }
        Debug.DrawLine(topPosition, oldPosition);
    }
}
