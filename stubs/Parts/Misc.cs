// Stand-in for UnityEngine's audio, particles, light, navigation agent, sprites, textures and WWW (values kept; no sound, drawing or path finding).
using System.Net.Http;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		internal int shots;
		public bool isPlaying { get; internal set; }

		public void PlayOneShot(AudioClip clip) {
			shots++;
		}
	}

	public class AudioListener : Behaviour {
		static float vol = 1;

		static AudioListener() {
			Host.Resetting += () => vol = 1;
		}

		public static float volume {
			get => vol;
			set => vol = value;
		}
	}

	public class ParticleSystem : Component {
		internal int plays;

		public void Play() {
			plays++;
		}
	}

	public class Light : Behaviour {
		public float intensity { get; set; } = 1;
	}

	public class NavMeshAgent : Behaviour {
		Vector3? next;
		public bool updatePosition { get; set; } = true;
		public Vector3 steeringTarget { get; set; }
		public float radius { get; set; } = 0.5f;

		public Vector3 nextPosition {
			get => next ?? transform.position;
			// Setting nextPosition only stores it here; in Unity the agent moves there, and its
			// transform follows when updatePosition is on.
			set => next = value;
		}
	}

	public class Texture : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture {
	}

	public class Sprite : Object {
		internal Texture2D texture;
		internal Rect rect;
		internal Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(30) };
		public float progress { get; } = 1;
		public Texture2D texture { get; }

		public WWW(string url) {
			byte[] b;
			try {
				// The download blocks the constructor; Unity's WWW loads in the background while
				// progress rises. Only the image size is read from its header, and no pixels are
				// decoded.
				b = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
			} catch (System.Exception e) {
				Debug.LogWarning("WWW " + url + ": " + e.Message);
				return;
			}
			texture = new Texture2D { width = 8, height = 8 };
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P') {
				texture.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
				texture.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
			} else if (b.Length > 2 && b[0] == 0xFF && b[1] == 0xD8) {
				for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3])) {
					if (b[i + 1] < 0xC0 || b[i + 1] > 0xC3) continue;
					texture.height = b[i + 5] << 8 | b[i + 6];
					texture.width = b[i + 7] << 8 | b[i + 8];
					break;
				}
			}
		}
	}
}
