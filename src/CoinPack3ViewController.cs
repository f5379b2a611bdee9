using UnityEngine;

public class CoinPack3ViewController : CoinPackViewController {


    // Use this for initialization
    public override void Awake()
    {
        // Set before base.Awake so the shared setup sees this pack's slot, the third offer.
        index = 2;
        base.Awake();
    }


}
