/*
 * Base for stadium types: Awake instantiates the dirLightShadows prefab from Resources and keeps
 * it in lighting, and the virtual methods are entry points for ball-position checks and crowd
 * setup. As written, every check returns false, PenaltySpot returns the zero vector and the crowd
 * methods do nothing, so any further behaviour must come from overrides.
 */
using UnityEngine;

public class Stadium : MonoBehaviour {

    protected GameObject lighting;
    protected Vector3 penaltySpot = new Vector3();

    void Awake() {
        lighting = Instantiate(Resources.Load("Prefabs/PlayMatch/dirLightShadows")) as GameObject;
    }

    public virtual bool isGoal(Vector3 ballPos) {
        return false;
    }
    public virtual Vector3 PenaltySpot() {
        return new Vector3();
    }
    public virtual bool IsInPlay(Vector3 ballPos) {
        return false;
    }
    public virtual bool IsInPenaltyArea(Vector3 ballPos) {
        return false;
    }
    public virtual bool IsInGoalMouth(Vector3 ballPos) {
        return false;
    }
    public virtual bool IsInSixYardBox(Vector3 ballPos) {
        return false;
    }
    public virtual bool IsOutsidePenaltyArea(Vector3 ballPos) {
        return false;
    }
    public virtual void PopulateCrowd(int attendance, int venue, int mykitId, int oppkitId, bool flares) {
        
    }

    public virtual void PopulateCrowdBudget(int attendance) {
        
    }

    public virtual void PopulateCrowdStatic() {
        
    }

    public virtual void PopulateCrowdStatic(int attendance) {
        
    }

    public virtual void TurnOffDynamicCrowd() {
        
    }
}
