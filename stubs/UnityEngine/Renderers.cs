// A stand-in for the Unity engine: sprites, animators, text meshes and sound; the art is named placeholders, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class RuntimeAnimatorController : Object {
	}

	public class AudioClip : Object {
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Animator : Component {
		public RuntimeAnimatorController runtimeAnimatorController;
		Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) {
			integers[name] = value;
		}

		public int GetInteger(string name) {
			int value;
			integers.TryGetValue(name, out value);
			return value;
		}
	}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
	}

	public class AudioSource : Component {
		public AudioClip clip;

		// The speaker's stand-in: prints the clip's name.
		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("(sound: " + clip.name + ")");
		}
	}
}
