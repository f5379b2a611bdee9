using UnityEngine;

static partial class Scenes
{
	// The store object, the shared panel and message boxes, the pro licence banner and the coin packs, and a "Store" scene
	// standing in for the menus (not in src) that hold the coin pot and the pro licence button.
	static void Register_Store()
	{
		StandIn.RegisterPrefab("Data/Store", delegate { return Build.Obj("Store", typeof(FCSStore)); });
		StandIn.RegisterPrefab("Prefabs/Messages/ProPanel", delegate { return Build.Obj("ProPanel", typeof(ProPanelViewController)); });

		StandIn.RegisterPrefab("Prefabs/Messages/OKButton", delegate {
			GameObject box = Build.Obj("OKButton", typeof(OKButtonViewController));
			Build.Child(box, "header", typeof(UILabel));
			Build.Child(box, "message", typeof(UILabel));
			Build.Child(box, "pic", typeof(UITexture));
			Build.Child(box, "ok", typeof(UILabel), typeof(UIButton)).GetComponent<UILabel>().text = "OK";
			return box;
		});

		StandIn.RegisterPrefab("Prefabs/Messages/CancelOKButton", delegate {
			GameObject box = Build.Obj("CancelOKButton", typeof(CancelOKButtonViewController));
			Build.Child(box, "header", typeof(UILabel));
			Build.Child(box, "message", typeof(UILabel));
			Build.Child(box, "pic", typeof(UITexture));
			Build.Child(box, "cancel", typeof(UILabel), typeof(UIButton));
			Build.Child(box, "ok", typeof(UILabel), typeof(UIButton));
			return box;
		});

		StandIn.RegisterPrefab("Prefabs/IAP/proBannerViewcontroller", delegate {
			GameObject banner = Build.Obj("proBannerViewcontroller");
			StoreItem(banner, typeof(UILabel));
			Build.Child(banner, "CloseXBtn", typeof(UIButton));
			banner.AddComponent<proBannerViewController>();
			return banner;
		});

		StandIn.RegisterPrefab("Prefabs/IAP/CoinIAPViewcontroller", delegate {
			GameObject shop = Build.Obj("CoinIAPViewcontroller");
			Build.Child(shop, "CloseXBtn", typeof(UIButton));
			StoreItem(Build.Child(shop, "CoinPack1"), typeof(UITexture)).AddComponent<CoinPack1ViewController>();
			StoreItem(Build.Child(shop, "CoinPack2"), typeof(UITexture)).AddComponent<CoinPack2ViewController>();
			StoreItem(Build.Child(shop, "CoinPack3"), typeof(UITexture)).AddComponent<CoinPack3ViewController>();
			shop.AddComponent<CoinIAPViewcontroller>();
			return shop;
		});

		StandIn.RegisterScene("Store", delegate {
			if (!GameObject.Find("SSEngine"))
				Object.Instantiate(Resources.Load("Data/SSEngine")).name = "SSEngine";
			GameObject pot = Build.Obj("coinPot", typeof(CoinPotViewcontroller));
			Build.Child(pot, "coins", typeof(UILabel));
			Build.Obj("proLicense", typeof(UIButton), typeof(proLicenseViewController));
		});
	}

	static GameObject StoreItem(GameObject item, System.Type body)
	{
		Build.Child(item, "header", typeof(UILabel));
		Build.Child(item, "body", body);
		Build.Child(item, "price", typeof(UILabel));
		Build.Child(item, "buy", typeof(UIButton));
		return item;
	}
}
