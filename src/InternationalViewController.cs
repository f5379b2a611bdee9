/*
 * Hides this object if the career has no international matches played. Otherwise it shows the
 * player's country flag, looked up by the ISO code for their confederation and country.
 */
using UnityEngine;
	using System;

	public class InternationalViewController : MonoBehaviour {

		private GameObject ssEngine;

		void Start () {
			ssEngine = GameObject.Find("SSEngine");

			if(GetEngine.myCareer.totalInternationalPlayed == 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("Flags/" + GetEngine.worldLeagues.ISO[GetEngine.myCareer.myConfederation][GetEngine.myCareer.myCountry]) as Texture;
			}

		}

		public SSEngine GetEngine {
			get {
				// Calls GetComponent again on every access instead of caching it.
				return ssEngine.GetComponent<SSEngine>();
			}
		}
	}
