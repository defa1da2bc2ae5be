// Stand-in for the Unity engine (the host, not rebuilt here): animation and sound, with only the
// members that src/ and the example call. Nothing is animated or heard: an animation records what
// plays, and a sound prints a line.
namespace UnityEngine {

	public class AnimationClip : Object { }

	public class AudioClip : Object { }

	public enum PlayMode { StopSameLayer, StopAll }

	public enum WrapMode { Default, ClampForever }

	public class AnimationState {
		public int layer;
		public float speed = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new();
		/// <summary>The state that was last played or faded in.</summary>
		public string playing;

		/// <summary>The state of that name, or null.</summary>
		public AnimationState this[string name] => states.GetValueOrDefault(name);

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState();

		public bool Play(string animation, PlayMode mode) => PlayState(animation);

		public void CrossFade(string animation, float fadeLength, PlayMode mode) => PlayState(animation);

		bool PlayState(string animation) {
			if (!states.ContainsKey(animation)) {
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found");
				return false;
			}
			playing = animation;
			return true;
		}
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (enabled)
				Engine.Print("sound: " + clip.name);
		}
	}
}
