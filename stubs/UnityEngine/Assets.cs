// Stand-in for the Unity engine: textures, audio clips and sources, Resources read from files
// beside the program, and PlayerPrefs kept in a small file.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class AudioClip : Object {
		public float length;
	}

	// Plays nothing aloud: it keeps the time each sound ends and the clip it last started.
	public class AudioSource : Component {
		public AudioClip clip, lastPlayed;
		public bool loop;
		float end;
		bool looping;
		public bool isPlaying { get { return looping || Time.time < end; } }
		public void Play() {
			if (clip == null) return;
			lastPlayed = clip;
			looping = loop;
			end = Time.time + clip.length;
		}
		public void PlayOneShot(AudioClip shot) {
			lastPlayed = shot;
			end = System.Math.Max(end, Time.time + shot.length);
		}
		public void Stop() { looping = false; end = 0; }
	}

	public static class Resources {
		public static string root = Path.Combine(System.AppContext.BaseDirectory, "Resources");

		// Images become textures and sounds clips, named by file name; a missing folder gives none.
		public static Object[] LoadAll(string path) {
			var found = new List<Object>();
			string dir = Path.Combine(root, path);
			if (!Directory.Exists(dir)) return found.ToArray();
			string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
			System.Array.Sort(files, System.StringComparer.Ordinal);
			foreach (string file in files) {
				string name = Path.GetFileNameWithoutExtension(file);
				if (file.EndsWith(".png")) found.Add(new Texture2D { name = name });
				if (file.EndsWith(".wav")) found.Add(new AudioClip { name = name, length = WavLength(file) });
			}
			return found.ToArray();
		}

		// A plain PCM file: its data after the 44-byte header, over the bytes per second at 28.
		static float WavLength(string file) {
			byte[] data = File.ReadAllBytes(file);
			return (data.Length - 44) / (float)System.BitConverter.ToInt32(data, 28);
		}
	}

	public static class PlayerPrefs {
		public static string file = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) {
							int eq = line.LastIndexOf('=');
							values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); File.Delete(file); }
		public static void Save() {
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
