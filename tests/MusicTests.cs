/*
 * Drives the music code through headless engine tests: chord spelling and pentatonic scales built
 * from chord names, transposing a progression, the Metronome's sixteenth-note clock feeding both
 * component and plain listeners, the SequencerInput step grid, and a campaign run whose played
 * notes are read back from the log. The timing tests depend on Host.Run and Host.Step advancing
 * engine time. The last test switches Host.Audio on only inside try/finally, so an assertion
 * failure still turns it back off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Headless;
using UnityEngine;
using Xunit;

public class MusicTests : EngineTest
{
	/// <summary>
	/// Flats come back respelled as sharps (Bb as A#, Cb as B). Notes are root, third and fifth,
	/// except that sus puts the fourth in place of the third (D G A).
	/// </summary>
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

	/// <summary>
	/// Each expected scale holds its chord's three notes among its five (C E G within C D E G A, A
	/// C E within A B C E G), and the scale shares the chord's root.
	/// </summary>
	[Theory]
	[InlineData("C", "C D E G A")]
	[InlineData("Am", "A B C E G")]
	public void PentatonicScaleHasFiveDegreesOfTheChord(string chord, string notes)
	{
		PentatonicScale scale = new PentatonicScale(chord);
		Assert.Equal(notes, string.Join(" ", scale.notes));
		Assert.Equal(new Chord(chord).root, scale.root);
	}

	[Fact]
	public void TransposeMovesRootsKeepsTypesAndWraps()
	{
		// Trace: -1 takes C down to B across the octave, F#dim to Fdim and Dsus to C#sus. Then +15
		// is an octave plus three semitones, so B becomes D and G#m becomes Bm, which shows that
		// large shifts wrap.
		ChordProgression p = new ChordProgression { chords = new[] { "C", "Am", "F#dim", "Dsus" } };
		p.Transpose(-1);
		Assert.Equal(new[] { "B", "G#m", "Fdim", "C#sus" }, p.chords);
		p.Transpose(15);
		Assert.Equal(new[] { "D", "Bm", "G#dim", "Esus" }, p.chords);
	}

	/// <summary>
	/// Added as a component, unlike Recorder below, which is a plain object. Both log "B" or "D"
	/// with the metronome's cursor, so the two sequences can be compared event for event.
	/// </summary>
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
		// At 125 ms a sixteenth, 2.5 s is 20 steps, which is the count the expected list is built
		// from.
		Host.Run(2.5f);
		var expected = new List<string>();
		// The cursor runs 0 to 15 and wraps, and a DownBeat at D0 comes before each B0, giving D0
		// B0 ... B15 D0 B0 ... B3. Take trims events that lookahead has already scheduled beyond
		// these.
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
		// Scale 2 halves the sixteenth from 125 to 62.5 ms, so one second yields about 16 beats
		// instead of about 8. The ranges allow one beat either way at the window edges.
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
		// A fresh grid has 16 steps. Step indexes wrap modulo 16, and a note already present at a
		// step is not added again.
		SequencerInput seq = new SequencerInput(null);
		Note a = new Note(60, 1), b = new Note(64, 2);
		seq.AddNote(a, 3);
		// This is a new Note with the same values as a, yet it is still treated as a duplicate.
		seq.AddNote(new Note(60, 1), 3);
		// 19 wraps to step 3 and -2 wraps to step 14, which leaves three notes in total.
		seq.AddNote(b, 19);
		seq.AddNote(b, -2);
		Assert.Equal(16, seq.notes.Count);
		Assert.Equal(new[] { a, b }, seq.notes[3]);
		Assert.Equal(new[] { b }, seq.notes[14]);
		Assert.Equal(3, seq.notes.Sum(s => s.Count));

		// 35 wraps to step 3, so only that step is emptied and step 14 keeps b.
		seq.ClearAt(35);
		Assert.Empty(seq.notes[3]);
		Assert.Single(seq.notes[14]);
		seq.AddNote(a, 0);
		seq.Clear();
		Assert.All(seq.notes, s => Assert.Empty(s));
	}

	/// <summary>
	/// The groups capture the sound name's prefix before the underscore, the pitch, the note name
	/// without its octave, and the scheduled time in seconds.
	/// </summary>
	static readonly Regex NoteLine = new Regex(@"sound (\w+)_[A-G]#?\d pitch ([\d.]+) note ([A-G]#?)\d delay [\d.]+s at ([\d.]+)s");

	// The tutorial level as a player plays it: notes of the bar's chord on a steady grid, no lead
	// whatever the last game's intensity, a slower beat below six pushes, and silence at game over.
	[Fact]
	public void CampaignLevelPlaysTheChordsScaleSlowsWithFewPushesAndStopsAtGameOver()
	{
		StartToMenu();
		MusicBox.instance.SetIntensity(100); // as an arcade game's third level leaves it
		// Restored in finally even when an assertion throws.
		Host.Audio = true;
		try
		{
			Tap("CAMPAIGN");
			var roots = new List<string>();
			var times = new List<double>();
			for (int frame = 0; frame < 60 * 7; frame++)
			{
				// Clearing the log each frame means every match belongs to this frame and is
				// checked against this frame's scale.
				log.GetStringBuilder().Clear();
				Host.Step();
				MusicBox box = MusicBox.instance;
				// A root is recorded only when it differs from the last one recorded.
				if (box.rootChord != null && (roots.Count == 0 || roots[^1] != box.rootChord.root)) roots.Add(box.rootChord.root);
				foreach (Match m in NoteLine.Matches(log.ToString()))
				{
					times.Add(double.Parse(m.Groups[4].Value, System.Globalization.CultureInfo.InvariantCulture));
					// Drum notes are exempt from the scale check, and no piano line may appear at
					// all.
					if (m.Groups[1].Value != "drums") Assert.Contains(m.Groups[3].Value, box.scale.notes);
					Assert.NotEqual("piano", m.Groups[1].Value);
				}
			}
			Assert.True(roots.Count >= 3, string.Join(" ", roots)); // a new chord each 2 s bar
			Assert.True(times.Count > 30);
			Assert.All(times, t => Assert.Equal(0, Math.IEEERemainder(t - times[0], 0.125), 3)); // sixteenths at 120 bpm

			Metronome metronome = (Metronome)Managers.instance.GetComponent(typeof(Metronome));
			Assert.Equal(125f, metronome.tempo, 3);
			// Each tap spends a push. The 1.5 s wait lets the move play out before the count is
			// read again.
			while (Game.instance.pushes > 3) { Tap("hex (-2,0)"); Host.Run(1.5f); }
			// With 3 of 6 pushes left, Lerp(0.5, 1, 0.5) is 0.75, so a sixteenth stretches to
			// about 166.7 ms.
			Assert.Equal(125f / Mathf.Lerp(0.5f, 1, 3 / 6f), metronome.tempo, 3);

			while (Game.instance.pushes > 0) { Tap("hex (-2,0)"); Host.Run(1.5f); }
			Host.Run(3);
			Assert.Contains("GAME OVER", Host.Screen());
			// Only notes logged after game over count here, and 4 s spans two 2 s bars.
			log.GetStringBuilder().Clear();
			Host.Run(4);
			Assert.Empty(NoteLine.Matches(log.ToString()));
			// Every AudioSource under Managers must have stopped as well.
			Assert.DoesNotContain(Managers.instance.GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>(), a => a.isPlaying);
		}
		finally
		{
			Host.Audio = false;
		}
	}
}
