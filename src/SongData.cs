using UnityEngine;

/// <summary>
/// The music data, instruments and sound list written in code (there are no scene files). Build
/// runs in a scene setup, so the components awake after their data is set.
/// </summary>
public static class SongData
{
	/// <summary>
	/// Adds Metronome, Songs (progressions, patterns, rhythms) and MusicBox (instrument prefabs) to
	/// the persistent Managers object.
	/// </summary>
	public static void Build (GameObject managers)
	{
		managers.AddComponent(typeof(Metronome));

		Songs songs = (Songs)managers.AddComponent(typeof(Songs));
		songs.chordProgressions = new ChordProgression[] {
			Progression("C", "Am", "F", "G"),
			Progression("Am", "F", "C", "G"),
			Progression("Dm", "G", "C", "Am"),
			Progression("C", "G", "Am", "F"),
			Progression("Em", "C", "Dsus", "D")
		};

		// Pentatonic degrees: 0 root, 1 second, 2 third, 3 fifth, 4 sixth, 5 root an octave up.
		// The pad's degrees are chord tones: 0 root, 1 third, 2 fifth, 3 root an octave up.
		songs.patternTypes = new PatternType[] {
			Type("bass",
				Pattern(Riff("0h,3h", 0, 50), Riff("0e,-e,0e,3e,-e,3e,5e,3e", 50, 100)),
				Pattern(Riff("0w", 0, 30), Riff("0q,3q,5q,3q", 30, 100))),
			Type("lead",
				Pattern(Riff("2h,1q,0q", 25, 100), Riff("-q,5e,4e,-q,3e,2e", 60, 100),
					Riff("7e,5e,4e,2e,4e,2e,1e,0e", 80, 100, 3, 4)),
				Pattern(Riff("0q,2q,4q,5q", 30, 100), Riff("7E,5E,4e,-q,2e,1e", 65, 100),
					Riff("5s,4s,3e,2q,-h", 85, 100, 1, 2))),
			Type("pad",
				Pattern(Riff("012w", 0, 100)),
				Pattern(Riff("01h,12h", 0, 50), Riff("012e,-e,012e,-e,123e,-e,012e,-e", 50, 100)))
		};

		// Drum notes are semitones above C2: 0 kick, 2 snare, 6 hat. Rank 4 is the last bar.
		songs.rhythms = new Rhythm[] {
			Rhythm(Beat(1, "06e,6e,26e,6e,06e,06e,26e,6e"), Beat(1, "06e,6e,26e,06e,6e,06e,26e,6e"),
				Beat(4, "06e,6e,26e,6e,0e,2s,2s,2e,2e")),
			Rhythm(Beat(1, "06q,6q,26q,6q"), Beat(4, "06q,6q,2e,2e,2s,2s,2s,2s")),
			Rhythm(Beat(1, "06e,6e,6e,6e,26e,6e,6e,06e"), Beat(4, "06e,6e,6e,6e,2s,2s,2s,2s,2s,2s,2s,2s"))
		};

		MusicBox musicBox = (MusicBox)managers.AddComponent(typeof(MusicBox));
		musicBox.instruments = new GameObject[] {
			Instrument("Bass", typeof(Performer), "bass", 2, VoiceTemplate("bass", true, 1f, "C2", "C3")),
			Instrument("Piano", typeof(Performer), "lead", 4, VoiceTemplate("piano", true, 1f, "C4", "C5", "C6")),
			Instrument("Strings", typeof(Violinist), "pad", 3, VoiceTemplate("strings", true, 1f, "C3", "C4")),
			Instrument("Drums", typeof(Performer), "rhythm", 2, VoiceTemplate("drums", false, 0.3f, "C2", "D2", "F#2"))
		};
	}

	/// <summary>
	/// The SfxManager sound list: a silent clip for every name the game plays.
	/// </summary>
	public static SfxData[] Sounds ()
	{
		string[] names = { "StartAction", "Bloom", "Explode", "Electrify", "Thunder", "SlowMo", "MenuSelect", "MenuSubSelect", "MenuActivate", "RollUp" };
		float[] seconds = { 0.5f, 1f, 1.2f, 1f, 2f, 1.5f, 0.2f, 0.2f, 0.4f, 0.5f };
		SfxData[] sounds = new SfxData[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			sounds[i] = new SfxData();
			sounds[i].name = names[i];
			sounds[i].audio = Clip(names[i], seconds[i]);
		}
		return sounds;
	}

	private static GameObject Instrument (string name, System.Type performerType, string patternType, int octave, GameObject voice)
	{
		GameObject instrument = Headless.Host.Prefab(name);
		Synthesizer synthesizer = (Synthesizer)instrument.AddComponent(typeof(Synthesizer));
		synthesizer.InputType = "SequencerInput";
		synthesizer.OutputType = voice;
		Performer performer = (Performer)instrument.AddComponent(performerType);
		performer.patternType = patternType;
		performer.octave = octave;
		return instrument;
	}

	/// <summary>
	/// Samples are named type_NoteOctave, which Voice reads back as their MIDI numbers.
	/// </summary>
	private static GameObject VoiceTemplate (string type, bool interpolate, float seconds, params string[] notes)
	{
		GameObject template = Headless.Host.Prefab(type + "Voice");
		template.AddComponent(typeof(AudioSource));
		Voice voice = (Voice)template.AddComponent(typeof(Voice));
		voice.type = type;
		voice.interpolate = interpolate;
		voice.samples = new AudioClip[notes.Length];
		for (int i = 0; i < notes.Length; i++) voice.samples[i] = Clip(type + "_" + notes[i], seconds);
		return template;
	}

	private static AudioClip Clip (string name, float seconds)
	{
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	private static ChordProgression Progression (params string[] chords)
	{
		ChordProgression progression = new ChordProgression();
		progression.chords = chords;
		return progression;
	}

	private static PatternType Type (string name, params Pattern[] patterns)
	{
		PatternType type = new PatternType();
		type.name = name;
		type.patterns = patterns;
		return type;
	}

	private static Pattern Pattern (params Riff[] riffs)
	{
		Pattern pattern = new Pattern();
		pattern.riffs = riffs;
		return pattern;
	}

	private static Riff Riff (string line, float minIntensity, float maxIntensity)
	{
		return Riff(line, minIntensity, maxIntensity, -1, -1);
	}

	/// <summary>
	/// measureIndex and count: play only on bar measureIndex of every count bars (-1: every bar).
	/// </summary>
	private static Riff Riff (string line, float minIntensity, float maxIntensity, int measureIndex, int count)
	{
		Riff riff = new Riff(line);
		riff.minIntensity = minIntensity;
		riff.maxIntensity = maxIntensity;
		riff.measureIndex = measureIndex;
		riff.count = count;
		return riff;
	}

	private static Rhythm Rhythm (params RhythmBeat[] beats)
	{
		Rhythm rhythm = new Rhythm();
		rhythm.beats = beats;
		return rhythm;
	}

	private static RhythmBeat Beat (int rank, string line)
	{
		RhythmBeat beat = new RhythmBeat();
		beat.rank = rank;
		beat.line = line;
		return beat;
	}
}
