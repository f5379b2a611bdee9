using UnityEngine;

static partial class Scenes
{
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
}
