// Stand-in for the game engine: audio sources and clips record what plays; the host can print it.
using System.Globalization;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length => frequency > 0 ? (float)samples / frequency : 0;

		AudioClip() { }

		// A silent clip of the given length.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		bool _playing;
		double _start;

		public bool isPlaying => _playing && (loop || clip && Time.now < _start + clip.length / Mathf.Abs(pitch == 0 ? 1 : pitch));

		public void Play() => Play(0);

		// The delay counts samples at 44.1 kHz.
		public void Play(ulong delay)
		{
			if (!gameObject.activeInHierarchy || !enabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			float seconds = delay / 44100f;
			_playing = true;
			_start = Time.now + seconds;
			if (Headless.Host.Audio)
				Headless.Host.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} pitch {1:F2}{2} delay {3:F3}s at {4:F3}s",
					clip ? clip.name : "(none)", pitch, Sounding(), seconds, Time.real + seconds));
		}

		static readonly string[] Names = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

		// A clip named like "piano_C4" sounds, at this pitch, the note printed after "note" (real-time start after "at").
		string Sounding()
		{
			var m = System.Text.RegularExpressions.Regex.Match(clip ? clip.name : "", "_([A-G]#?)(\\d)$");
			if (!m.Success || pitch <= 0) return "";
			int midi = 12 * (m.Groups[2].Value[0] - '0' + 1) + System.Array.IndexOf(Names, m.Groups[1].Value)
				+ (int)System.Math.Round(12 * System.Math.Log(pitch, 2));
			return " note " + Names[midi % 12] + (midi / 12 - 1);
		}

		public void Stop() => _playing = false;
	}
}
