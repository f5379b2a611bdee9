/*
 * Sets the inherited index to 0, then runs the base Awake.
 */
using UnityEngine;

public class CoinPack1ViewController : CoinPackViewController
{


    public override void Awake()
    {
        index = 0;
        base.Awake();
    }


}
