using UnityEngine;

static partial class Scenes
{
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
}
