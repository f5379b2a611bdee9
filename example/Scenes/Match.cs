using System;
using UnityEngine;

static partial class Scenes
{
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
}
