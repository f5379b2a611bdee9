using System;
using UnityEngine;

static partial class Scenes
{
	// The player's first scene: one object holding Init, which opens StartMenu. Init joins the build once SSEngine exists.
	static void Register_Boot()
	{
		StandIn.RegisterScene("Init", delegate {
			Type init = Type.GetType("Init, Game");
			Build.Obj("Init", init);
		});
	}
}
