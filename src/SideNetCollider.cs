/*
 * Kinematic Ball-tagged colliders entering the trigger bounce via SoccerBallGhost, and GetNet
 * receives NetHitQuick.
 */
using UnityEngine;

public class SideNetCollider : NetCollider {

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Ball")
        {
            if (col.GetComponent<Rigidbody>().isKinematic)
            {
                col.GetComponent<SoccerBallGhost>().NetSideBounce();
                GetNet.SendMessage("NetHitQuick");
            }
        }
    }
}
