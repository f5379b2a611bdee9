using UnityEngine;

public class CoinPack2ViewController : CoinPackViewController {

    // Use this for initialization
    public override void Awake()
    {
        // Set before base.Awake so the shared setup sees this pack's slot, the second offer.
        index = 1;
        base.Awake();
    }

   
}
