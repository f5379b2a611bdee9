/*
 * Runs one computer-controlled defender as a state machine that Update advances every frame. Each
 * scenario override resets the shot flags, rolls skills.TestAbility() to choose a random starting
 * spot and a first DEFState, and then turns the defender toward the ball. While strafing,
 * AnglesRight moves the defender sideways so that its bearing from the ball lines up with the
 * ball-to-keeper and ball-to-post bearings. After a shot, AmINearest sends whichever
 * "Defence"-tagged object is closest to the ball to run at it. Contact inside kickAwayRange either
 * clears the ball or starts a reflex turn. DateTime stamps throttle most switches, so states and
 * animations do not flip on every frame.
 */
using System;
using UnityEngine;
public class Defender : Player {
  /// <summary>
  /// Update switches on this value. PENALTY and the default case do nothing, TWIST and GROUND leave
  /// the height alone, and every other case pins the height to yPos through FeetOnFloor.
  /// </summary>
  public enum DEFState { GROUND, REST, IDLE, PENALTY, STRAFE, JOCKEY, KICK_BALL_AWAY, INTERCEPT, REFLEXES, TWIST };
  /// <summary>
  /// SetKitColours indexes kits and swatches through the Helper lookup tables, not directly by kit
  /// id.
  /// </summary>
  public Texture2D[] kits;
  public Texture2D[] swatches;
  protected Animator anim;
  protected AnimatorStateInfo currentBaseState;
  GameObject gk;
  /// <summary>
  /// Every object tagged "Defence" found in Start. AmINearest compares distances by index, so
  /// myindex must refer to this same array.
  /// </summary>
  GameObject[] teammates;
  protected DEFState stateOfDEF;
  /// <summary>
  /// CheckBall calls CheckKickAway only when the ball is closer to the defender than this distance.
  /// </summary>
  private const float kickAwayRange = 0.5f;
  /// <summary>
  /// Stays -1 when no tagged object has this object's name. When several do, the last match in the
  /// array wins.
  /// </summary>
  int myindex = -1;
  /// <summary>
  /// Indexed with the same pM1Base value that picks the kit texture. Entries 0 and 18 are default
  /// Color() values with every component zero, and the last entry uses the three-argument
  /// constructor, so its alpha is 1.
  /// </summary>
  Color[] kitColors = { new Color(), new Color(0, 0, 1, 1), // blue
        new Color(0, 0.5f, 0, 1), // dkgreen
        new Color(0, 0, 0.6f, 1), // mblue
        new Color(0, 1, 0, 1), // lgreen
        new Color(0.5f, 0.5f, 0.5f, 1), // grey
        new Color(0.5f, 0.8f, 1, 1), // sblue
        new Color(0, 0, 0.4f, 1), // gblue
        new Color(1, 0.6f, 0, 1), // orange
        new Color(0.6f, 0.1f, 0.9f, 1), // purple
        new Color(0.85f, 0, 0.85f, 1), // mauve
        new Color(1, 1, 1, 1), // white
        new Color(1, 1, 0, 1), // yellow
        new Color(0, 0, 0.2f, 1), // navy
        new Color(0.5f, 0.1f, 0.15f, 1), // claret
        new Color(0.75f, 0.01f, 0.12f, 1), // deep red
        new Color(0.6f, 0.0f, 0.15f, 1), // red
        new Color(1, 0, 0, 1), // red
        new Color(),
        new Color(1, 0.6f, 0.6f) };
  /// <summary>
  /// With value 1, CheckKickAway ignores the ball until playerShot is set. Start forces it back to
  /// 1.
  /// </summary>
  protected int defenderType = 1;
  /// <summary>
  /// These hashes are passed to Play and CrossFade and compared with fullPathHash, so each string
  /// must match a state path in the animator controller exactly.
  /// </summary>
  protected int idleState = Animator.StringToHash("Base Layer.Idle");
  protected int runState = Animator.StringToHash("Base Layer.Run");
  protected int strafeRightState = Animator.StringToHash("Base Layer.strafe_r");
  protected int strafeLeftState = Animator.StringToHash("Base Layer.strafe_l");
  protected int staticKickState = Animator.StringToHash("Base Layer.static_kick");
  protected int staticLeftKickState = Animator.StringToHash("Base Layer.static_kick_l");
  protected int penaltyStrafeRightState = Animator.StringToHash("Base Layer.penalty_strafe_r");
  protected int penaltyStrafeLeftState = Animator.StringToHash("Base Layer.penalty_strafe_l");
  protected DefenderSkills skills = new DefenderSkills();
  /// <summary>
  /// Gates for which post AnglesRight aims at. Picking one side stamps the other side's time, so
  /// the defender cannot flip back before 250 ms have passed.
  /// </summary>
  DateTime lastDirChangeR = DateTime.Now;
  DateTime lastDirChangeL = DateTime.Now;
  /// <summary>
  /// Start of OnTriggerEnter's one-second cooldown between deflections.
  /// </summary>
  DateTime last = DateTime.Now;

  /// <summary>
  /// Fetches the Animator on first use and caches it. The direct uses of anim in Update work
  /// because Update calls Anim on its first line.
  /// </summary>
  protected Animator Anim {
    get {
      if (!anim)
        anim = GetComponent<Animator>();
      return anim;
    }
    set {
      anim = value;
    }
  }
  /// <summary>
  /// Distance to the ball at which JOCKEY gives way to STRAFE, provided no shot has been taken.
  /// </summary>
  protected float minJockeyDistance = 5f;
  /// <summary>
  /// AnglesRight aims at kRightPost, which has negative x, when the defender stands at lower x than
  /// the keeper, and at kLeftPost otherwise.
  /// </summary>
  Vector3 kRightPost = new Vector3(-3.75f, 0.0f, 55.0f);
  Vector3 kLeftPost = new Vector3(3.75f, 0.0f, 55.0f);
  /// <summary>
  /// lastIntercept and lastStrafe give AmINearest a one-second hold on each decision. The left,
  /// right and idle stamps below pace the strafe and idle animations in AnglesRight.
  /// </summary>
  private DateTime lastIntercept = DateTime.Now;
  private DateTime lastStrafe = DateTime.Now;
  private DateTime lastLeftStrafe = DateTime.Now;
  private DateTime lastRightStrafe = DateTime.Now;
  private DateTime lastIdle = DateTime.Now;
  /// <summary>
  /// Set by HandleOnPlayerShoots. Cleared by ResetShotParameters and by a ball contact when only
  /// one defender exists. It gates AmINearest, the kick-away for defenderType 1, and the stop
  /// condition in JOCKEY.
  /// </summary>
  bool playerShot;
  /// <summary>
  /// Grows while in KICK_BALL_AWAY and returns to zero whenever ResetShotParameters runs.
  /// </summary>
  float kickTimer;

  /// <summary>
  /// Looks up the object named "GK" on first use and caches it in gk.
  /// </summary>
  protected GameObject GK {
    get {
      if (!gk)
        gk = GameObject.Find("GK");
      return gk;
    }
    set {
      gk = value;
    }
  }
  /// <summary>
  /// yPos records the spawn height that FeetOnFloor later enforces. minZ and maxZ bound the random
  /// depth used by the scenario placements.
  /// </summary>
  public virtual void Start() {
    yPos = GetCharacterController.transform.position.y;
    minZ = 42f;
    maxZ = 48f;
    teammates = GameObject.FindGameObjectsWithTag("Defence");
    for (int i = 0; i < teammates.Length; i++) {
      if (teammates[i].name == name) { myindex = i; }
    }
    defenderType = 1;
  }
  /// <summary>
  /// AngleAccuracy is the alignment tolerance in AnglesRight: difficulty 2 gives 0.1/10 = 0.01, and
  /// difficulty 4 gives 0.005, so higher difficulty keeps strafing longer before settling. Reflexes
  /// is 0, so REFLEXES reacts as soon as the ball is in front.
  /// </summary>
  public void SetSkills(int difficulty) {
    skills.RunSpeed = 5f;
    skills.SetAbility(difficulty);
    skills.AngleAccuracy = 0.1f / (difficulty * 5f);
    skills.StrafeSpeed = 2.0f;
    skills.TwistSpeed = 5f;
    skills.RushRange = FlickHelper.CalculateRangeValue(0f, 20f, 5f, 7f, (float)difficulty);
    skills.Reflexes = 0f;
    skills.Proximity = FlickHelper.CalculateRangeValue(0f, 20f, 4f, 7f, (float)difficulty);
  }
  /// <summary>
  /// kitid goes through the Helper tables to pick the base and swatch textures, and the base index
  /// also selects the entry in kitColors. Any exception is caught and passed to D.error with kitid,
  /// and the material keeps whatever was already set before the throw.
  /// </summary>
  public void SetKitColours(int kitid) {
    try {
      GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", kits[SoccerStrikerEngine.Helper.pM1Base[kitid]]);
      GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_DecalTex", swatches[SoccerStrikerEngine.Helper.pM1Swatch[kitid]]);
      int id = SoccerStrikerEngine.Helper.pM1Base[kitid];
      GetComponentInChildren<SkinnedMeshRenderer>().material.SetColor("_KitColor", kitColors[id]);
      GetComponentInChildren<SkinnedMeshRenderer>().material.SetColor("_SwatchColor", SoccerStrikerEngine.Helper.swatchColour[kitid]);
      GetComponentInChildren<SkinnedMeshRenderer>().material.SetColor("_BootColor", new Color(1, 1, 1, 1));
    } catch { D.error("Defender.cs, SetKitColours , kitid= " + kitid); }
  }
  /// <summary>
  /// During a penalty shootout only the flag is raised, and the current state is kept.
  /// </summary>
  public override void HandleOnPlayerShoots() {
    playerShot = true;
    if (!playmatch.GetComponent<PlayMatch>().isPenaltyShootout) {
      stateOfDEF = DEFState.INTERCEPT;
    }
  }
  /// <summary>
  /// Success puts the defender at x -8..-2 and strafing. Failure puts it at x 2..8 with depth
  /// 36..48, then picks JOCKEY when the integer Random.Range(0, 3), which returns 0, 1 or 2, gives
  /// 0, a one-in-three chance. Facing the ball is done last, so it uses the new position.
  /// </summary>
  public override void ChanceSidePassL2R() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(36f, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }
  /// <summary>
  /// Places the defender anywhere from x -10 to 10 inside the minZ..maxZ band, already strafing.
  /// </summary>
  void SetStartPosition() {
    stateOfDEF = DEFState.STRAFE;
    GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-10f, 10f), yPos, UnityEngine.Random.Range(minZ, maxZ));
  }
  /// <summary>
  /// Mirror of ChanceSidePassL2R. Success uses x 2..8, and failure uses x -8..-2 with depth from
  /// 42.
  /// </summary>
  public override void ChanceSidePassR2L() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(42f, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }
  /// <summary>
  /// These are integer arguments, so Random.Range(-3, 3) returns a whole number from -3 to 2. The
  /// height is fixed at 0.2 rather than yPos. The defender faces the keeper, and PENALTY does
  /// nothing in Update, so it stands still.
  /// </summary>
  public override void ChancePenaltyAwarded() {
    ResetShotParameters();
    stateOfDEF = DEFState.PENALTY;
    GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-3, 3), 0.2f, 37f);
    Anim.Play(idleState);
    GetCharacterController.transform.LookAt(GK.transform.position);
  }
  /// <summary>
  /// Same placement pattern as the side passes, but a failed roll only allows depth 44..48.
  /// </summary>
  public override void ThruBall_LeftSide() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(44f, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }
  /// <summary>
  /// Mirror of ThruBall_LeftSide, with success at x 2..8.
  /// </summary>
  public override void ThruBall_RightSide() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(44f, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }
  /// <summary>
  /// Success uses the narrower x range 2..5, and failure uses depth 43..48 on the opposite side.
  /// </summary>
  public override void Cutback_R2L() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 5f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(43f, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }

  /// <summary>
  /// Random.Range(43, maxZ) mixes an int with a float, so the float overload runs and the depth is
  /// continuous from 43 to 48.
  /// </summary>
  public override void Cutback_L2R() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-5f, -2f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(43, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }
  /// <summary>
  /// Same layout as Cross_L2R: success at x -8..-2, failure at x 2..8 with depth 43..48.
  /// </summary>
  public override void Diagonal_L2R() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(43, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }
  /// <summary>
  /// Mirror of Diagonal_L2R.
  /// </summary>
  public override void Diagonal_R2L() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(43, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }
  /// <summary>
  /// Success keeps the defender at x -8..-2, and failure moves it across to x 2..8.
  /// </summary>
  public override void Cross_L2R() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(43, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }
  /// <summary>
  /// Mirror of Cross_L2R.
  /// </summary>
  public override void Cross_R2L() {
    ResetShotParameters();
    if (skills.TestAbility()) {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(2f, 8f), yPos, UnityEngine.Random.Range(minZ, maxZ));
      stateOfDEF = DEFState.STRAFE;
    } else {
      GetCharacterController.transform.position = new Vector3(UnityEngine.Random.Range(-8f, -2f), yPos, UnityEngine.Random.Range(43, maxZ));
      if (UnityEngine.Random.Range(0, 3) == 0) { stateOfDEF = DEFState.JOCKEY; } else { stateOfDEF = DEFState.STRAFE; }
    }
    GetCharacterController.transform.LookAt(GetBall.transform.position);
  }

  /// <summary>
  /// Every scenario override calls this first, so a shot flag or kick timer from the previous
  /// chance cannot carry over.
  /// </summary>
  public override void ResetShotParameters() {
    base.ResetShotParameters();
    kickTimer = 0f;
    playerShot = false;
  }
  /// <summary>
  /// Moves the defender to the world origin and shows the idle animation. REST then only re-pins
  /// the height each frame.
  /// </summary>
  public void Rest() {
    stateOfDEF = DEFState.REST;
    GetCharacterController.transform.position = new Vector3();
    Anim.Play(idleState);
  }
  /// <summary>
  /// Moves along the current facing at RunSpeed units per second. At 5 and 60 fps that is about
  /// 0.083 units per frame. Callers turn the defender toward the ball first.
  /// </summary>
  void Locomotion() {
    GetCharacterController.transform.position += GetCharacterController.transform.forward * Time.deltaTime * skills.RunSpeed;
  }
  /// <summary>
  /// Once the ball is out of play, any state that calls this drops to IDLE.
  /// </summary>
  void CheckBall() {
    if (Stadium.GetComponentInChildren<Stadium>().IsInPlay(GetBall.transform.position)) {
      float dst = Vector3.Distance(GetBall.transform.position, GetCharacterController.transform.position);
      if (dst < kickAwayRange) { CheckKickAway(); }
    } else { StandAnim(); }
  }
  /// <summary>
  /// The ball's position in the defender's local space decides the response. For example, (0.1, 0,
  /// 0.3) is ahead and within ±0.3 sideways, so the defender kicks; (0.4, 0, 0.2) is too wide and
  /// starts a reflex turn instead.
  /// </summary>
  void CheckKickAway() {
    if ((defenderType == 1) && !playerShot) { return; }
    if (Player.inPossession) { return; }
    Vector3 relative = GetCharacterController.transform.InverseTransformPoint(GetBall.transform.position);
    if ((relative.z > 0) && (relative.x > -0.3f) && (relative.x < 0.3f)) {
      GetBall.GetComponent<SoccerBallGhost>().ClearCurve();
      stateOfDEF = DEFState.KICK_BALL_AWAY;
      Anim.CrossFade(staticKickState, 0);
    } else {
      // Restarting the timer makes the REFLEXES delay count from this contact.
      reflexesTimer = 0;
      stateOfDEF = DEFState.REFLEXES;
      Anim.CrossFade(penaltyStrafeLeftState, 0);
    }
  }
  /// <summary>
  /// A one-second crossfade to idle. Update uses it for goals, and CheckBall uses it when the ball
  /// is out of play.
  /// </summary>
  public void StandAnim() {
    stateOfDEF = DEFState.IDLE;
    Anim.CrossFade(idleState, 1.0f);
  }
  /// <summary>
  /// dotPost and dotKeeper are the cosines between the ball-to-defender direction and the
  /// ball-to-post and ball-to-keeper directions. The defender strafes until their difference is
  /// within AngleAccuracy. For example, dotPost 0.95 and dotKeeper 0.90 give 0.05, which exceeds
  /// 0.01, and because dotPost is not smaller the left-strafe branch runs.
  /// </summary>
  void AnglesRight() {
    Vector3 post;
    post = new Vector3();
    Vector3 ballToKeeper = GK.transform.position - GetBall.transform.position;
    Vector3 ballToDefender = GetCharacterController.transform.position - GetBall.transform.position;
    float dir = 0;
    // This reads the gk field directly. The GK call two lines above has already filled it.
    if (GetCharacterController.transform.position.x < gk.transform.position.x) {
      TimeSpan t = DateTime.Now - lastDirChangeR;
      // If neither side's 250 ms gate is open, post stays the zero vector and dir stays 0.
      // Normalize leaves a zero vector at zero, so dotPost is 0 and any strafe that frame moves
      // nothing while the animation still plays.
      if (t.TotalMilliseconds > 250) {
        post = kRightPost - GetBall.transform.position;
        dir = 1;
        lastDirChangeL = DateTime.Now;
      }
    } else {
      TimeSpan t = DateTime.Now - lastDirChangeL;
      if (t.TotalMilliseconds > 250) {
        post = kLeftPost - GetBall.transform.position;
        dir = -1;
        lastDirChangeR = DateTime.Now;
      }
    }
    post.Normalize();
    ballToKeeper.Normalize();
    ballToDefender.Normalize();
    float dotPost = Vector3.Dot(post, ballToDefender);
    float dotKeeper = Vector3.Dot(ballToKeeper, ballToDefender);
    float fAngleDiff = dotPost - dotKeeper;
    if (Mathf.Abs(fAngleDiff) > skills.AngleAccuracy) {
      if (dotPost < dotKeeper) {
        TimeSpan idleDiff = DateTime.Now - lastIdle; TimeSpan leftDiff = DateTime.Now - lastLeftStrafe;
        // A strafe in one direction needs 150 ms since the last idle and 100 ms since the opposite
        // strafe, which stops left and right alternating frame by frame.
        if ((idleDiff.TotalMilliseconds > 150) && (leftDiff.TotalMilliseconds > 100)) {
          lastRightStrafe = DateTime.Now;
          // When the misalignment is under 0.04, the smaller penalty strafe animation plays,
          // though the movement speed is the same.
          if (Mathf.Abs(fAngleDiff) < 0.04f) {
            TwistInPlace(GetBall.transform.position - GetCharacterController.transform.position, skills.TwistSpeed);
            GetCharacterController.transform.position += GetCharacterController.transform.right * (skills.StrafeSpeed * dir) * Time.deltaTime;
            Anim.Play(penaltyStrafeRightState);
          } else {
            TwistInPlace(GetBall.transform.position - GetCharacterController.transform.position, skills.TwistSpeed);
            GetCharacterController.transform.position += GetCharacterController.transform.right * (skills.StrafeSpeed * dir) * Time.deltaTime;
            Anim.Play(strafeRightState);
          }

          // Any depth past 52 is set to 52.5.
          if (GetCharacterController.transform.position.z > 52f) {
            GetCharacterController.transform.position = new Vector3(GetCharacterController.transform.position.x, GetCharacterController.transform.position.y, 52.5f);
          }
        }
      } else {

        TimeSpan idleDiff = DateTime.Now - lastIdle; TimeSpan rightDiff = DateTime.Now - lastRightStrafe;
        if ((idleDiff.TotalMilliseconds > 150) && (rightDiff.TotalMilliseconds > 100)) {
          lastLeftStrafe = DateTime.Now;
          if (Mathf.Abs(fAngleDiff) < 0.04f) {
            TwistInPlace(GetBall.transform.position - GetCharacterController.transform.position, skills.TwistSpeed);
            GetCharacterController.transform.position -= GetCharacterController.transform.right * (skills.StrafeSpeed * dir) * Time.deltaTime;
            Anim.Play(penaltyStrafeLeftState);
          } else {
            TwistInPlace(GetBall.transform.position - GetCharacterController.transform.position, skills.TwistSpeed);
            GetCharacterController.transform.position -= GetCharacterController.transform.right * (skills.StrafeSpeed * dir) * Time.deltaTime;
            Anim.Play(strafeLeftState);
          }
          if (GetCharacterController.transform.position.z > 52f) {
            GetCharacterController.transform.position = new Vector3(GetCharacterController.transform.position.x, GetCharacterController.transform.position.y, 52.5f);
          }
        }
      }
    } else {
      // When aligned, the defender keeps turning toward the ball. It crossfades to idle only once
      // both strafes are more than 300 ms old and the last idle is more than 350 ms old.
      TimeSpan leftDiff = DateTime.Now - lastLeftStrafe; TimeSpan rightDiff = DateTime.Now - lastRightStrafe; TimeSpan idleDiff = DateTime.Now - lastIdle;
      TwistInPlace(GetBall.transform.position - GetCharacterController.transform.position, skills.TwistSpeed);
      if ((leftDiff.TotalMilliseconds > 300) && (rightDiff.TotalMilliseconds > 300) && (idleDiff.TotalMilliseconds > 350)) {
        lastIdle = DateTime.Now;
        Anim.CrossFade(idleState, 0);
      }
    }
  }
  /// <summary>
  /// Each ball contact flips the ball's depth direction and sends it back at one sixth of its
  /// speed. For example, a velocity of (3, 0, 24) has magnitude about 24.19, giving power about
  /// 4.03 and direction (0.124, 0, -0.992).
  /// </summary>
  void OnTriggerEnter(Collider trig) {
    if (trig.gameObject.tag == "Ball") {
      TimeSpan diff = DateTime.Now - last;
      if ((diff.TotalSeconds) > 1) {
        // With more than one defender, this one turns and then intercepts. A lone defender jockeys
        // with playerShot cleared, so JOCKEY stops again at minJockeyDistance.
        if (teammates.Length > 1) {
          stateOfDEF = DEFState.TWIST;
          Anim.CrossFade(penaltyStrafeLeftState, 0);
        } else {
          stateOfDEF = DEFState.JOCKEY;
          playerShot = false;
        }
        GetBall.GetComponent<SoccerBallGhost>().ClearCurve();
        Ball.kickTimer = 0.2f;
        // Clearing kickedAway lets AmINearest and the kick-away logic act again after the
        // deflection.
        kickedAway = false;
        Vector3 dir = trig.GetComponent<SoccerBallGhost>().Velocity;
        dir.Normalize();
        dir = new Vector3(dir.x, dir.y, dir.z * -1f);
        float pwr = trig.GetComponent<SoccerBallGhost>().Velocity.magnitude / 6f;
        var kd = new KickData(dir, pwr, new Vector3(), new Vector3());
        GetBall.GetComponent<Ball>().Deflected(kd, true); GetBall.GetComponent<Ball>().BallHitObject();
        last = DateTime.Now;
      }
    }
  }
  /// <summary>
  /// This runs only after a shot, with no goal, no possession and no clearance. Every frame it
  /// recomputes which tagged defender is nearest the ball.
  /// </summary>
  void AmINearest() {
    if (GoalDetection.goalScored) { return; }
    if (!playerShot) { return; }
    if (!Player.inPossession) {
      if (!Player.kickedAway) {
        float[] distToBall = new float[teammates.Length];
        for (int i = 0; i < teammates.Length; i++) {
          distToBall[i] = Vector3.Distance(teammates[i].transform.position, GetBall.transform.position);
        }
        int ix = -1;
        float nearestDist = 99999f;
        // The comparison is strict, so on a tie the lower index wins.
        for (int i = 0; i < teammates.Length; i++) {
          if (distToBall[i] < nearestDist) { ix = i; nearestDist = distToBall[i]; }
        }
        // A switch to INTERCEPT needs one second since the last switch to STRAFE, and the reverse
        // also needs one second, so two defenders at similar distances do not swap roles every
        // frame.
        if (ix == myindex) {
          TimeSpan diff = DateTime.Now - lastStrafe;
          if (diff.TotalMilliseconds > 1000) { stateOfDEF = DEFState.INTERCEPT; lastIntercept = DateTime.Now; }
        } else {
          TimeSpan diff = DateTime.Now - lastIntercept;
          if (diff.TotalMilliseconds > 1000) { stateOfDEF = DEFState.STRAFE; lastStrafe = DateTime.Now; }
        }
      }
    }
  }
  public virtual void Update() {
    currentBaseState = Anim.GetCurrentAnimatorStateInfo(0);
    // StandAnim sets IDLE, so the switch below runs the IDLE case in the same frame.
    if (GoalDetection.goalScored) {
      StandAnim();
    }
    switch (stateOfDEF) {
      case DEFState.GROUND:
        GroundCharacter();
        break;
      case DEFState.REST:
        FeetOnFloor();
        break;
      case DEFState.IDLE:
        anim.Play(idleState);
        FeetOnFloor();
        break;
      case DEFState.PENALTY:
        break;
      case DEFState.STRAFE:
        AmINearest();
        AnglesRight();
        CheckBall();
        // Strafing ends when the chance has resolved: after a goal, possession, a clearance or the
        // ball going out.
        if (GoalDetection.goalScored || Player.inPossession || Player.kickedAway || Ball.outOfPlay) {
          stateOfDEF = DEFState.IDLE;
          anim.CrossFade(idleState, 1.0f);
        }
        FeetOnFloor();
        break;
      case DEFState.REFLEXES:
        reflexesTimer += Time.deltaTime;
        if (!GoalDetection.goalScored) {
          AmINearest();
          TwistInPlace(GetBall.transform.position - GetCharacterController.transform.position, skills.TwistSpeed);
          Vector3 relativeBall = GetCharacterController.transform.InverseTransformPoint(GetBall.transform.position);
          relativeBall.Normalize();
          // Once normalised, relativeBall.z > 0.5 means the ball is within about 60 degrees of the
          // facing direction. The reaction also waits for Reflexes seconds, which SetSkills sets
          // to 0.
          if ((relativeBall.z > 0.5f) && (reflexesTimer > skills.Reflexes)) {
            // Inside the penalty area, the defender intercepts when the ball is within RushRange
            // or has passed it toward higher z. Otherwise it strafes. Outside the area it stands.
            if ((!GoalDetection.goalScored) && !Ball.outOfPlay && Stadium.GetComponentInChildren<Stadium>().IsInPenaltyArea(GetBall.transform.position)) {
              if ((Vector3.Distance(GetBall.transform.position, GetCharacterController.transform.position) < skills.RushRange)
                  || (GetBall.transform.position.z > GetCharacterController.transform.position.z)) {
                stateOfDEF = DEFState.INTERCEPT;
              } else {
                stateOfDEF = DEFState.STRAFE;
              }
            } else { StandAnim(); }
          }
        } else { StandAnim(); }
        FeetOnFloor();
        break;
      case DEFState.INTERCEPT:
        anim.Play(runState);
        AmINearest();
        OrientPlayerToPosition(GetBall.transform.position, skills.TwistSpeed);
        Locomotion();
        if (Player.inPossession) { stateOfDEF = DEFState.IDLE; }
        CheckBall();
        FeetOnFloor();
        break;
      case DEFState.JOCKEY:
        anim.Play(runState);
        AmINearest();
        OrientPlayerToPosition(GetBall.transform.position, skills.TwistSpeed);
        Locomotion();
        // A jockeying defender runs at the ball until it is within minJockeyDistance. After a shot
        // it keeps running.
        if ((!playerShot) && (Vector3.Distance(GetBall.transform.position, transform.position) < minJockeyDistance)) {
          stateOfDEF = DEFState.STRAFE;
        }
        // Ball.ballWasVisible is required, so jockeying only stops after the ball has gone from
        // visible to not visible on screen.
        if (!GetBall.GetComponent<Renderer>().isVisible && Ball.ballWasVisible) {
          stateOfDEF = DEFState.STRAFE;
        }
        if (Player.inPossession) { stateOfDEF = DEFState.IDLE; }
        CheckBall();
        FeetOnFloor();
        break;
      case DEFState.KICK_BALL_AWAY:
        kickTimer += Time.deltaTime;
        // Nothing happens until the animator reports the static kick state. The kick fires once,
        // after 10% of the clip, and kickedAway prevents a repeat.
        if (currentBaseState.fullPathHash == staticKickState) {
          if (currentBaseState.normalizedTime > 0.1f && !kickedAway && !Player.inPossession) {
            Vector3 intersection = new Vector3();
            Vector3 kickDir = new Vector3();
            // Projects 40 units along the facing on the XZ plane and tests whether that line
            // crosses the segment at z 55 from x -4 to 4.
            Vector2 fwd = new Vector2(GetCharacterController.transform.position.x + (GetCharacterController.transform.forward.x * 40), GetCharacterController.transform.position.z + (GetCharacterController.transform.forward.z * 40));
            bool dirFound = IntersectionLines.FindIntersection(new Vector2(GetCharacterController.transform.position.x, GetCharacterController.transform.position.z),
                                                           fwd, new Vector2(-4, 55), new Vector2(4, 55), ref intersection);
            Debug.DrawRay(transform.position, new Vector3(GetCharacterController.transform.forward.x, 0.2f, GetCharacterController.transform.forward.z) * 10f, Color.red, 5f);
            // If the projection crosses the segment, the kick goes sideways: x is ±1 following the
            // facing, with random lift 0..1 and random depth -1..1. Otherwise the kick follows the
            // facing with lift 0.5; for example, facing (0, 0, 1) gives (0, 0.447, 0.894) after
            // normalising.
            if (dirFound && (intersection.x > -4f) && (intersection.x < 4f)) {
              if (GetCharacterController.transform.forward.x > 0) { kickDir = new Vector3(1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(-1f, 1f)); }
              else { kickDir = new Vector3(-1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(-1f, 1f)); }
            } else {
              kickDir = new Vector3(GetCharacterController.transform.forward.x, 0.5f, GetCharacterController.transform.forward.z);
            }
            kickDir.Normalize();
            // Integer arguments, so the power is 15, 16 or 17.
            var kickdata = new KickData(kickDir, UnityEngine.Random.Range(15, 18), new Vector3(), new Vector3());
            GetBall.GetComponent<Ball>().Deflected(kickdata, true);
            kickedAway = true;
          }
          // When the kick animation begins blending out, the defender returns to strafing.
          if (anim.IsInTransition(0)) { stateOfDEF = DEFState.STRAFE; }
        }
        FeetOnFloor();
        break;
      case DEFState.TWIST:
        // The defender turns until the ball is more than 0.3 units ahead in its local space, then
        // intercepts. The height is not pinned in this state.
        TwistInPlace(GetBall.transform.position - GetCharacterController.transform.position, skills.TwistSpeed);
        Vector3 relative = GetCharacterController.transform.InverseTransformPoint(GetBall.transform.position);
        if (relative.z > 0.3f) {
          stateOfDEF = DEFState.INTERCEPT;
        }
        break;
      default: break;
    }
  }
  /// <summary>
  /// Drops the controller by 1 unit per second until it is grounded, updating yPos on the way, and
  /// then switches to IDLE.
  /// </summary>
  void GroundCharacter() {
    if (!GetCharacterController.isGrounded) {
      GetCharacterController.Move(new Vector3(0, -1, 0) * Time.deltaTime);
      yPos = controller.transform.position.y;
    } else { stateOfDEF = DEFState.IDLE; }
  }
  /// <summary>
  /// Keeps x and z and forces the height back to yPos, overriding any vertical drift from the
  /// movement code.
  /// </summary>
  void FeetOnFloor() {
    GetCharacterController.transform.position = new Vector3(GetCharacterController.transform.position.x, yPos, GetCharacterController.transform.position.z);
  }
}
