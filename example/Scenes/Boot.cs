using UnityEngine;

static partial class Scenes
{
	// The player's first scene: one object holding Init, which opens StartMenu.
	static void Register_Boot()
	{
		StandIn.RegisterScene("Init", delegate { Build.Obj("Init", typeof(Init)); });
	}
}
