// Stand-in for Unity's UnityEngine assets and Resources: files under the build output's Resources/ folder.
using System;
using System.IO;

namespace UnityEngine {
	public class Material : Object { }

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class Texture2D : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		// As Unity, refuses a rectangle that reaches past its texture.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			if (texture != null && (rect.x < 0f || rect.y < 0f || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height))
				throw new ArgumentException("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") from a texture of " + texture.width + " x " + texture.height);
			return new Sprite { texture = texture, rect = rect, name = texture == null ? null : texture.name };
		}
	}

	public class AudioClip : Object {
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		/// <summary>
		/// The channels and stream arguments are ignored here and the clip holds no samples, unlike
		/// Unity, whose clip keeps its channel count and data.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public static class Resources {
		/// <summary>
		/// Reads files beside the build output by extension (.json or .txt, .png, .wav), whereas
		/// Unity loads assets packed into the build; a missing file still gives null.
		/// </summary>
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			Object asset = null;
			if (typeof(T) == typeof(TextAsset)) {
				string found = File.Exists(file + ".json") ? file + ".json" : file + ".txt";
				if (File.Exists(found)) asset = new TextAsset { name = name, text = File.ReadAllText(found) };
			} else if (typeof(T) == typeof(Texture2D) || typeof(T) == typeof(Sprite)) {
				if (File.Exists(file + ".png")) {
					byte[] png = File.ReadAllBytes(file + ".png");
					var texture = new Texture2D { name = name, width = BigEndian(png, 16), height = BigEndian(png, 20) };
					asset = typeof(T) == typeof(Texture2D) ? texture : Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				}
			} else if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav")) {
				asset = ReadWav(name, File.ReadAllBytes(file + ".wav"));
			}
			return (T)asset;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		// RIFF header: channels and rate in "fmt ", length from the "data" chunk's size.
		static AudioClip ReadWav(string name, byte[] wav) {
			int channels = 1, frequency = 44100, bits = 16;
			for (int at = 12; at + 8 <= wav.Length; ) {
				string id = System.Text.Encoding.ASCII.GetString(wav, at, 4);
				int size = BitConverter.ToInt32(wav, at + 4);
				if (id == "fmt ") {
					channels = BitConverter.ToInt16(wav, at + 10);
					frequency = BitConverter.ToInt32(wav, at + 12);
					bits = BitConverter.ToInt16(wav, at + 22);
				} else if (id == "data") {
					return AudioClip.Create(name, size / (channels * bits / 8), channels, frequency, false);
				}
				at += 8 + size + (size & 1);
			}
			return null;
		}
	}
}
