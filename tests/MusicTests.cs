using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Headless;
using UnityEngine;
using Xunit;

public class MusicTests : EngineTest
{
	[Theory]
	[InlineData("C", "C", "", "C E G")]
	[InlineData("Am", "A", "m", "A C E")]
	[InlineData("Bdim", "B", "dim", "B D F")]
	[InlineData("Caug", "C", "aug", "C E G#")]
	[InlineData("Dsus", "D", "sus", "D G A")]
	[InlineData("Bbm", "A#", "m", "A# C# F")]
	[InlineData("Cb", "B", "", "B D# F#")]
	public void ChordSpellsRootThirdAndFifth(string name, string root, string type, string notes)
	{
		Chord chord = new Chord(name);
		Assert.Equal(root, chord.root);
		Assert.Equal(type, chord.type);
		Assert.Equal(notes, string.Join(" ", chord.notes));
	}

	[Theory]
	[InlineData("C", "C D E G A")]
	[InlineData("Am", "A B C E G")]
	[InlineData("B", "B C# D# F# G#")]
	public void PentatonicScaleHasFiveDegreesOfTheChord(string chord, string notes)
	{
		PentatonicScale scale = new PentatonicScale(chord);
		Assert.Equal(notes, string.Join(" ", scale.notes));
		Assert.Equal(new Chord(chord).root, scale.root);
	}

	[Fact]
	public void TransposeMovesRootsKeepsTypesAndWraps()
	{
		ChordProgression p = new ChordProgression { chords = new[] { "C", "Am", "F#dim", "Dsus" } };
		p.Transpose(-1);
		Assert.Equal(new[] { "B", "G#m", "Fdim", "C#sus" }, p.chords);
		p.Transpose(15);
		Assert.Equal(new[] { "D", "Bm", "G#dim", "Esus" }, p.chords);
	}

	class MonoRecorder : MonoTimeable
	{
		public Metronome metronome;
		public List<string> events = new List<string>();
		public List<int> deltas = new List<int>();
		public override void Beat(int delta) { events.Add("B" + metronome.cursor); deltas.Add(delta); }
		public override void DownBeat() { events.Add("D" + metronome.cursor); }
	}

	class Recorder : Timeable
	{
		public Metronome metronome;
		public List<string> events = new List<string>();
		public override void Beat(int delta) { events.Add("B" + metronome.cursor); }
		public override void DownBeat() { events.Add("D" + metronome.cursor); }
	}

	[Fact]
	public void MetronomeStepsSixteenthsWithDownBeatAndChangesTempo()
	{
		GameObject go = new GameObject("Clock");
		Metronome m = (Metronome)go.AddComponent(typeof(Metronome));
		MonoRecorder mono = (MonoRecorder)go.AddComponent(typeof(MonoRecorder));
		mono.metronome = m;
		Recorder plain = new Recorder { metronome = m };
		m.Add(mono);
		m.Add(plain);
		Assert.Equal(125f, m.tempo, 3); // 120 bpm: a sixteenth is 125 ms

		m.Play();
		Host.Run(2.5f);
		var expected = new List<string>();
		for (int i = 0; i < 20; i++)
		{
			if (i % 16 == 0) expected.Add("D0");
			expected.Add("B" + (i % 16));
		}
		Assert.Equal(expected, mono.events.Take(expected.Count));
		Assert.Equal(mono.events, plain.events);
		Assert.All(mono.deltas, d => Assert.InRange(d, 0, 4410)); // at most the 0.1 s lookahead

		int before = mono.deltas.Count;
		Host.Run(1);
		int atFull = mono.deltas.Count - before;
		m.SetScale(2);
		Assert.Equal(62.5f, m.tempo, 3);
		before = mono.deltas.Count;
		Host.Run(1);
		int atDouble = mono.deltas.Count - before;
		Assert.InRange(atFull, 7, 9);
		Assert.InRange(atDouble, 15, 17);

		m.Stop();
		before = mono.deltas.Count;
		Host.Run(1);
		Assert.Equal(before, mono.deltas.Count);
	}

	[Fact]
	public void SequencerPlacesWrapsIgnoresDuplicatesAndClears()
	{
		SequencerInput seq = new SequencerInput(null);
		Note a = new Note(60, 1), b = new Note(64, 2);
		seq.AddNote(a, 3);
		seq.AddNote(new Note(60, 1), 3);
		seq.AddNote(b, 19);
		seq.AddNote(b, -2);
		Assert.Equal(16, seq.notes.Count);
		Assert.Equal(new[] { a, b }, seq.notes[3]);
		Assert.Equal(new[] { b }, seq.notes[14]);
		Assert.Equal(3, seq.notes.Sum(s => s.Count));

		seq.ClearAt(35);
		Assert.Empty(seq.notes[3]);
		Assert.Single(seq.notes[14]);
		seq.AddNote(a, 0);
		seq.Clear();
		Assert.All(seq.notes, s => Assert.Empty(s));
	}

	[Fact]
	public void StartedSongPlaysPitchedNotesUntilStopped()
	{
		GameObject managers = null;
		Host.RegisterScene("MusicTest", () =>
		{
			managers = Program.Make("Managers", null, Vector3.zero, typeof(Managers)); // as the menu scene makes it
			SongData.Build(managers);
		});
		Application.LoadLevel("MusicTest");
		Host.Step();
		managers.SendMessage("Instantiate");
		Host.Step();
		managers.SendMessage("NewSong");
		managers.SendMessage("StartAudio");
		try
		{
			Host.Audio = true;
			Host.Run(4);
			var notes = Regex.Matches(log.ToString(), @"sound (\w+)_[A-G]#?\d pitch ([\d.]+)")
				.Select(m => (type: m.Groups[1].Value, pitch: double.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture)))
				.ToList();
			Assert.True(notes.Count > 20, log.ToString());
			Assert.Contains(notes, n => n.type == "bass");
			Assert.Contains(notes, n => n.type == "drums");
			Assert.Contains(notes, n => n.type != "drums" && n.pitch != 1);
			// Interpolated voices play equal-tempered ratios from their sample (printed to 2 places); drums are not retuned.
			Assert.All(notes, n =>
			{
				double semis = 12 * Math.Log(n.pitch, 2);
				Assert.True(Math.Abs(semis - Math.Round(semis)) < 0.15 && Math.Abs(semis) <= 12, n.type + " " + n.pitch);
			});
			Assert.All(notes.Where(n => n.type == "drums"), n => Assert.Equal(1, n.pitch));

			Assert.Contains(managers.GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>(), s => s.isPlaying);
			managers.SendMessage("StopAudio");
			Host.Step();
			log.GetStringBuilder().Clear();
			Host.Run(2);
			Assert.DoesNotContain("sound ", log.ToString());
			Assert.DoesNotContain(managers.GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>(), s => s.isPlaying);
		}
		finally
		{
			Host.Audio = false;
		}
	}
}
