using System;
using UnityEngine;
using Object = UnityEngine.Object;

static class Scenes
{
	// The player's first scene: one object holding Init, which opens StartMenu.
	static void Register_Boot()
	{
		StandIn.RegisterScene("Init", delegate { Build.Obj("Init", typeof(Init)); });
	}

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

	// The end of season list and its row. The MainMenu's play button is the engine's PlayNextFixture
	// (`call SSEngine.PlayNextFixture`), and ProcessResult is what the match calls when it ends.
	static void Register_Season()
	{
		StandIn.RegisterScene("EndOfSeason", delegate {
			GameObject screen = Build.Obj("EndOfSeason");
			screen.AddComponent<EndOfSeason>();
			Build.Wire(screen);
		});

		StandIn.RegisterPrefab("Prefabs/NGUI/endofseason_def", delegate {
			GameObject row = Build.Obj("endofseason_def");
			Build.Child(row, "team1", typeof(UILabel));
			Build.Child(row, "team2", typeof(UILabel));
			Build.Child(row, "result", typeof(UILabel));
			return row;
		});
	}

	// The trophy menu and the competitions' trophies. A tap on a trophy (its sphere collider) opens the competition's view.
	// The camera looks along +z from z = -5, so the menu's trophy slots x = -1.05, -0.4, 0.25, 0.9, 1.55 are at screen
	// pixels x = 763, 885, 1007, 1128, 1250 (y = 540): e.g. `swipe 763 540 763 540 60` taps the first.
	static void Register_Competitions()
	{
		StandIn.RegisterScene("CompetitionMenu", delegate {
			Build.Obj("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -5f);
			GameObject menu = Build.Obj("CompetitionMenu", typeof(CompetitionMenu));
			menu.GetComponent<CompetitionMenu>().proLicense = Build.Child(menu, "proLicense", typeof(UIButton), typeof(proLicenseViewController));
			Build.Wire(menu);
		});
		foreach (string trophy in new string[] { "IC", "WC", "CL", "EL" }) {
			string name = trophy;
			StandIn.RegisterPrefab("Trophies/" + name, delegate {
				GameObject go = Build.Obj(name, typeof(SphereCollider));
				go.GetComponent<SphereCollider>().radius = 0.3f;
				return go;
			});
		}
	}

	// The match scene "PlayMatch" and the prefabs that PlayMatch, Ball, the stadiums and the players load. Art stays blank.
	static void Register_Match()
	{
		StandIn.RegisterScene("PlayMatch", BuildPlayMatch);

		StandIn.RegisterPrefab("Prefabs/PlayMatch/Striker", delegate { return Build.Obj("Striker", typeof(AudioSource)); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/soccer_ball", delegate {
			// GoalDetection comes after Ball, so it sees each step of the ball as soon as Ball.FixedUpdate has made it.
			GameObject ball = BallObj("soccer_ball", typeof(AudioSource), typeof(Ball), typeof(SoccerBallGhost), typeof(GoalDetection));
			ball.tag = "Ball";
			return ball;
		});
		StandIn.RegisterPrefab("Prefabs/PlayMatch/soccer_ball_ghost", delegate { return BallObj("soccer_ball_ghost", typeof(SoccerBallGhost)); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/BallBlobShadow", delegate { return Build.Obj("BallBlobShadow", typeof(BallShadow)); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/GKM1", delegate { return Keeper("GKM1"); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/GKM2", delegate { return Keeper("GKM2"); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/PlayerM1", delegate { return Outfielder("PlayerM1", typeof(Defender)); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/Player2M1", delegate { return Outfielder("Player2M1", typeof(Defender2)); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/PlayerWayPoint", delegate { return Build.Obj("PlayerWayPoint", typeof(PlayerWayPoint)); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/Goal", BuildGoal);
		StandIn.RegisterPrefab("Prefabs/PlayMatch/Stadium3", delegate {
			GameObject s = StadiumObj("Stadium3", typeof(Stadium3));
			s.GetComponent<Stadium3>().gradas = Textures("gradas", 3);
			return s;
		});
		StandIn.RegisterPrefab("Prefabs/PlayMatch/Stadium4", delegate { return StadiumObj("Stadium4", typeof(Stadium4)); });
		StandIn.RegisterPrefab("Prefabs/PlayMatch/Flare", delegate { return Build.Obj("Flare", typeof(Rigidbody), typeof(ParticleSystem)); });
		for (int i = 0; i < 8; i++) {
			string name = "Supporter" + i;
			StandIn.RegisterPrefab("Prefabs/Crowd/" + name, delegate {
				GameObject fan = Build.Obj(name, typeof(Renderer), typeof(Spectator2D));
				fan.GetComponent<Spectator2D>().images = Textures("image", 11);
				return fan;
			});
		}
	}

	// The pitch's camera, the menu music (if the menus have not made it) and _PlayMatch with its labels, buttons and fader.
	static void BuildPlayMatch()
	{
		Build.Obj("Main Camera", typeof(Camera), typeof(PlayerCamera));
		if (GameObject.Find("Music") == null) Build.Obj("Music", typeof(AudioSource), typeof(Music));

		GameObject go = Build.Obj("_PlayMatch", typeof(AudioSource), typeof(PlayMatch));
		PlayMatch pm = go.GetComponent<PlayMatch>();
		pm.homeTeamLabel = Label(go, "homeTeamLabel", typeof(TweenColor));
		pm.awayTeamLabel = Label(go, "awayTeamLabel", typeof(TweenColor));
		pm.ht = Label(go, "ht", typeof(TweenAlpha));
		pm.et = Label(go, "et", typeof(TweenAlpha));
		pm.htET = Label(go, "htET", typeof(TweenAlpha));
		pm.penshootout = Label(go, "penshootout", typeof(TweenAlpha));
		pm.penaltyAwarded = Label(go, "penaltyAwarded", typeof(TweenAlpha));
		pm.prematchInfo = Build.Child(go, "prematchInfo");
		pm.prematchName = Label(pm.prematchInfo, "prematchName");
		pm.prematchSubType = Label(pm.prematchInfo, "prematchSubType");
		pm.prematchTeams = Label(pm.prematchInfo, "prematchTeams");
		pm.speedButton = Build.Child(go, "speedButton");
		pm.speedButtonText = Label(pm.speedButton, "speedButtonText");
		pm.goalCardButton = Build.Child(go, "goalCardButton", typeof(UIButton));
		pm.screenFader = Build.Child(go, "screenFader", typeof(Fader));
		pm.goalIcons = new UITexture[5];
		for (int i = 0; i < pm.goalIcons.Length; i++) {
			pm.goalIcons[i] = Build.Child(go, "goalIcon" + i, typeof(UITexture)).GetComponent<UITexture>();
			pm.goalIcons[i].enabled = false;
		}
		pm.userTouchPoints = new UITexture[0];
		Build.Wire(go);
	}

	// A label with its tween, which stays off until the match plays it.
	static UILabel Label(GameObject parent, string name, params Type[] tween)
	{
		GameObject go = Build.Child(parent, name, typeof(UILabel));
		foreach (Type t in tween) ((Behaviour)go.AddComponent(t)).enabled = false;
		return go.GetComponent<UILabel>();
	}

	// A ball the ghost's ODE can fly: radius 0.11 m, mass 0.43 kg.
	static GameObject BallObj(string name, params Type[] scripts)
	{
		GameObject ball = Build.Obj(name, typeof(Renderer), typeof(Rigidbody), typeof(SphereCollider));
		foreach (Type t in scripts) ball.AddComponent(t);
		ball.GetComponent<SphereCollider>().radius = 0.11f;
		ball.GetComponent<Rigidbody>().mass = 0.43f;
		return ball;
	}

	static GameObject Keeper(string name)
	{
		GameObject gk = Build.Obj(name, typeof(Animator), typeof(CharacterController), typeof(AudioSource), typeof(GoalkeeperAI));
		GoalkeeperAI ai = gk.GetComponent<GoalkeeperAI>();
		ai.right_hand_bone = Build.Child(gk, "right_hand", typeof(SphereCollider), typeof(GoalkeeperCollisionDetection)).transform;
		ai.left_hand_bone = Build.Child(gk, "left_hand", typeof(SphereCollider), typeof(GoalkeeperCollisionDetection)).transform;
		return gk;
	}

	// A defender: tagged "Defence" (Defender.AmINearest), with the kit tables Helper's ids index (pM1Base 0..3, pM1Swatch 0..1).
	static GameObject Outfielder(string name, Type script)
	{
		GameObject p = Build.Obj(name, typeof(Animator), typeof(CharacterController), typeof(AudioSource), script);
		p.tag = "Defence";
		Build.Child(p, "body", typeof(SkinnedMeshRenderer));
		Defender d = (Defender)p.GetComponent(script);
		d.kits = new Texture2D[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		d.swatches = new Texture2D[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		return p;
	}

	// The goal frame: the net ("netting", found by NetCollider), the woodwork box and the net colliders.
	static GameObject BuildGoal()
	{
		GameObject goal = Build.Obj("Goal");
		Build.Child(goal, "netting", typeof(Renderer), typeof(Netting));
		Build.Child(goal, "MissBox", typeof(BoxCollider), typeof(MissBox));
		Build.Child(goal, "NetRoof", typeof(BoxCollider), typeof(NetRoofCollider));
		Build.Child(goal, "NetBack", typeof(BoxCollider), typeof(NetBackCollider));
		Build.Child(goal, "SideNetLeft", typeof(BoxCollider), typeof(SideNetCollider));
		Build.Child(goal, "SideNetRight", typeof(BoxCollider), typeof(SideNetCollider));
		return goal;
	}

	static GameObject StadiumObj(string name, Type script)
	{
		GameObject s = Build.Obj(name, typeof(Renderer), script);
		Build.Child(s, "Pitch", typeof(BoxCollider), typeof(AudioSource), typeof(PitchCollider));
		return s;
	}

	static Texture[] Textures(string name, int n)
	{
		Texture[] t = new Texture[n];
		for (int i = 0; i < n; i++) {
			t[i] = new Texture2D(1, 1);
			t[i].name = name + i;
		}
		return t;
	}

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

	// The views that CompetitionMenu opens after its checks: the host's scene command opens none of them.
	public static readonly string[] MenuViews = { "LeagueTable", "Cup", "CLQuals", "CLTable", "CLKO", "ICQualifierTable", "ICTournamentTable", "ICTournamentKO", "IntFriendly" };

	// The competition views the trophy menu opens, the Results list after a match, the career screens (status with the
	// national flag, club history, trophy cabinet), their row prefabs, and the league and cup trophies.
	static void Register_Views()
	{
		View("LeagueTable", typeof(LeagueTable));
		View("Cup", typeof(Cup));
		View("ICQualifierTable", typeof(ICQualifierTable));
		View("ICTournamentTable", typeof(ICTournamentTable));
		View("ICTournamentKO", typeof(ICTournamentKO));
		View("CLQuals", typeof(CLQuals));
		View("CLTable", typeof(CLTable));
		View("CLKO", typeof(CLKO));
		View("IntFriendly", typeof(IntFriendlyResults));
		View("Results", typeof(EndOfSeason));
		View("CareerClubDetail", typeof(CareerClubDetail));
		View("CareerClubTotal", typeof(CareerClubTotal));

		StandIn.RegisterScene("CareerStatus", delegate {
			GameObject screen = Build.Obj("CareerStatus");
			screen.AddComponent<CareerStatus>().honoursGO = Build.Child(screen, "honoursGO", typeof(BoxCollider));
			Build.Wire(screen);
			Build.Child(screen, "flag", typeof(UITexture), typeof(InternationalViewController));
		});
		StandIn.RegisterScene("CareerHonours", delegate {
			Build.Obj("Main Camera", typeof(Camera)).transform.position = new Vector3(-2f, 0f, -5f);
			Build.Wire(Build.Obj("TrophyCabinet", typeof(TrophyCabinet)));
		});

		Row("Prefabs/NGUI/leaguetable_def", "pos", "team", "p", "w", "d", "l", "f", "a", "gd", "pts", "qual");
		Row("Prefabs/NGUI/fixture_def", "venue", "opponent", "result", "mygoals");
		Row("Prefabs/NGUI/ko_def", "round", "team1", "result", "team2", "pens", "mygoals");
		Row("Prefabs/NGUI/topscorer_def", "pos", "striker", "team", "goals");
		Row("Prefabs/NGUI/careerStatClub", "comp", "played", "goals", "ratio", "pens", "yellows");

		foreach (string trophy in new string[] { "LEAGUE1", "LEAGUE2", "LEAGUE3", "LEAGUE4", "CUP" }) {
			string name = trophy;
			StandIn.RegisterPrefab("Trophies/" + name, delegate {
				GameObject go = Build.Obj(name, typeof(SphereCollider));
				go.GetComponent<SphereCollider>().radius = 0.3f;
				return go;
			});
		}
	}

	static void View(string scene, Type script)
	{
		StandIn.RegisterScene(scene, delegate { Build.Wire(Build.Obj(scene, script)); });
	}

	static void Row(string prefab, params string[] labels)
	{
		StandIn.RegisterPrefab(prefab, delegate {
			GameObject row = Build.Obj(prefab.Substring(prefab.LastIndexOf('/') + 1));
			foreach (string label in labels) Build.Child(row, label, typeof(UILabel));
			return row;
		});
	}

	// The shooting trial "Tutorial" (nothing in src opens it: `scene Tutorial`): camera, ball, goal with its net back, and
	// the controller with its widgets. The engine comes from Data/SSEngine when the scene has none.
	static void Register_Tutorial()
	{
		StandIn.RegisterScene("Tutorial", delegate {
			Build.Obj("Main Camera", typeof(Camera), typeof(PlayerCamera));

			GameObject ball = BallObj("soccer_ball", typeof(SoccerBallGhost), typeof(TutorialBall));
			ball.tag = "Ball";
			ball.transform.position = new Vector3(0, 0.3f, 38);

			GameObject goal = Build.Obj("Goal");
			Build.Child(goal, "netting", typeof(Renderer), typeof(Netting));
			Build.Child(goal, "NetBack", typeof(BoxCollider), typeof(NetBackCollider));

			GameObject go = Build.Obj("Tutorial", typeof(AudioSource));
			TutorialViewcontroller t = go.AddComponent<TutorialViewcontroller>();
			t.downArrow = Widget(go, "downArrow", typeof(TweenPosition));
			t.leftArrow = Widget(go, "leftArrow", typeof(TweenPosition));
			t.rightArrow = Widget(go, "rightArrow", typeof(TweenPosition));
			t.finger = Widget(go, "finger", typeof(TweenPosition));
			t.fingerDemo = Widget(go, "fingerDemo", typeof(TweenPosition));
			t.greencross = Widget(go, "greencross", typeof(TweenAlpha));
			t.redcross = Widget(go, "redcross", typeof(TweenAlpha));
			t.strip = Widget(go, "strip", typeof(TweenColor));
			t.screenFader = Build.Child(go, "screenFader", typeof(UITexture));
			t.textboxHelp = Build.Child(go, "textboxHelp");
			t.ruleText = Build.Child(t.textboxHelp, "ruleText", typeof(UILabel)).GetComponent<UILabel>();
			t.helpText = Build.Child(t.textboxHelp, "helpText", typeof(UILabel)).GetComponent<UILabel>();
			t.greencross.gameObject.SetActive(false);
			t.redcross.gameObject.SetActive(false);
			Build.Wire(go);
		});
	}

	// A texture with its tween, which waits (disabled) until the controller plays it.
	static UITexture Widget(GameObject parent, string name, Type tween)
	{
		GameObject w = Build.Child(parent, name, typeof(UITexture), tween);
		((Behaviour)w.GetComponent(tween)).enabled = false;
		return w.GetComponent<UITexture>();
	}
}
