using UnityEngine;

/// <summary>
/// Plain data for one store product. The price is kept as text exactly as given.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SKU
{

    public string productId;

    // Production description of purchase (should be one or two lines)
    public string description;

    // Cost in denomination of currency in "double" format
    public string price;
    // Constructor
    public SKU(string id, string desc, string cost)
    {
        productId = id;
        description = desc;
        price = cost;
    }

}
