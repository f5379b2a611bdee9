using Prime31;

public class ProLicense {

	public delegate void ProLicensePurchased();
	public static event ProLicensePurchased OnProLicensePurchased;

	public bool hasProLicense;

	public ProLicense() {
		hasProLicense = GoogleBilling.Bought("prolicense");
	}

	// Called by the store once the billing service reports the licence as bought.
	public void Purchased() {
		hasProLicense = true;
		if (OnProLicensePurchased != null)
			OnProLicensePurchased();
	}
}
