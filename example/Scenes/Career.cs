using UnityEngine;

static partial class Scenes
{
	// The engine prefab, the nationality picker and its row, and the contract offer screen.
	static void Register_Career()
	{
		StandIn.RegisterPrefab("Data/SSEngine", delegate { return Build.Obj("SSEngine", typeof(SSEngine)); });

		StandIn.RegisterScene("CountryPicker", delegate {
			GameObject picker = Build.Obj("CountryPicker");
			picker.AddComponent<CountryPickerV2>().subpanel = Build.Child(picker, "subpanel", typeof(UIPanel));
			Build.Wire(picker);
		});

		StandIn.RegisterPrefab("Prefabs/NGUI/CountryPicker", delegate {
			GameObject row = Build.Obj("CountryPickerRow");
			Build.Child(row, "colour", typeof(UITexture), typeof(UIButton));
			Build.Child(row, "kit", typeof(UISprite));
			Build.Child(row, "ISO", typeof(UILabel));
			Build.Child(row, "Country", typeof(UILabel));
			Build.Child(row, "flag", typeof(UITexture));
			Build.Child(row, "confed", typeof(UILabel));
			return row;
		});

		StandIn.RegisterScene("ContractOffer", delegate {
			GameObject screen = Build.Obj("ContractOffer");
			ContractOffer offer = screen.AddComponent<ContractOffer>();
			offer.signbtn = Build.Child(screen, "SignBtn", typeof(UITexture));
			offer.negbtn = Build.Child(screen, "NegBtn", typeof(UITexture));
			offer.goalbonus = new UILabel[5];
			offer.highlighter = new UITexture[5];
			for (int i = 0; i < 5; i++) {
				offer.goalbonus[i] = Build.Child(screen, "goalbonus" + i, typeof(UILabel)).GetComponent<UILabel>();
				offer.highlighter[i] = Build.Child(screen, "highlighter" + i, typeof(UITexture)).GetComponent<UITexture>();
				offer.highlighter[i].gameObject.SetActive(false);
			}
			Build.Wire(screen);
		});
	}
}
