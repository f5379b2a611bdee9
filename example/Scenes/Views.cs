using System;
using UnityEngine;

static partial class Scenes
{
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
}
