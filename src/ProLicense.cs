using UnityEngine;

public class ProLicense {

	public delegate void ProLicensePurchased();
	public static event ProLicensePurchased OnProLicensePurchased;

	private const string ppref = "ProLicense";

	public bool hasProLicense;

	public ProLicense() {
		hasProLicense = PlayerPrefs.HasKey(ppref) && PlayerPrefs.GetInt(ppref) == 1;
	}

	// Called by the store once the billing service reports the licence as bought.
	public void Purchased() {
		hasProLicense = true;
		PlayerPrefs.SetInt(ppref, 1);
		if (OnProLicensePurchased != null)
			OnProLicensePurchased();
	}
}
