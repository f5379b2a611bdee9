using System;
using UnityEngine;

static partial class Scenes
{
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
