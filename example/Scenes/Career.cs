using System;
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

		// ContractOffer joins the build with the club competitions and the message panel; until then it is found by name.
		StandIn.RegisterScene("ContractOffer", delegate {
			GameObject screen = Build.Obj("ContractOffer");
			Type type = Type.GetType("ContractOffer, Game");
			if (type == null) return;
			Component offer = screen.AddComponent(type);
			type.GetField("signbtn").SetValue(offer, Build.Child(screen, "SignBtn", typeof(UITexture)));
			type.GetField("negbtn").SetValue(offer, Build.Child(screen, "NegBtn", typeof(UITexture)));
			UILabel[] wages = new UILabel[5], goalbonus = new UILabel[5];
			UITexture[] highlighter = new UITexture[5];
			for (int i = 0; i < 5; i++) {
				wages[i] = Build.Child(screen, "wage" + i, typeof(UILabel)).GetComponent<UILabel>();
				goalbonus[i] = Build.Child(screen, "goalbonus" + i, typeof(UILabel)).GetComponent<UILabel>();
				highlighter[i] = Build.Child(screen, "highlighter" + i, typeof(UITexture)).GetComponent<UITexture>();
			}
			type.GetField("wages").SetValue(offer, wages);
			type.GetField("goalbonus").SetValue(offer, goalbonus);
			type.GetField("highlighter").SetValue(offer, highlighter);
			Build.Wire(screen);
		});
	}
}
