// Stand-in for Unity's Animator and legacy Animation: they keep the state last played and count its time (as if every clip lasted one second); no clips, no blending, no state machine.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int fullPathHash;
		public float normalizedTime;
	}

	public class Animator : Behaviour
	{
		int state;
		float stateStart;
		float transitionEnd = float.NegativeInfinity;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public float speed = 1f;

		// CRC-32 of the name, as Unity hashes state names.
		public static int StringToHash(string name) {
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name)) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		// A state already playing goes on; another one starts from its beginning.
		public void Play(int stateNameHash) {
			if (stateNameHash == state) return;
			state = stateNameHash;
			stateStart = Time.time;
		}

		public void Play(int stateNameHash, int layer) { Play(stateNameHash); }

		public void CrossFade(int stateNameHash, float transitionDuration) {
			if (stateNameHash == state) return;
			Play(stateNameHash);
			transitionEnd = Time.time + transitionDuration;
		}

		public bool IsInTransition(int layerIndex) { return Time.time < transitionEnd; }

		public void SetFloat(string name, float value) { floats[name] = value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.fullPathHash = state;
			info.normalizedTime = (Time.time - stateStart) * speed;
			return info;
		}
	}

	public class Animation : Behaviour
	{
		readonly Queue<string> queued = new Queue<string>();
		string playing;

		public void Play(string animation) {
			playing = animation;
			queued.Clear();
		}

		public void PlayQueued(string animation) { queued.Enqueue(animation); }
	}
}
