/// <summary>
/// Base of the synthesizer inputs, built by reflection from Synthesizer.InputType with the
/// Synthesizer as the only constructor argument.
/// </summary>
[System.Serializable]
public class MidiInput : Timeable
{
	public Synthesizer synthesizer;

	public MidiInput (Synthesizer synthesizer) { this.synthesizer = synthesizer; }

	public virtual void AddNote (Note note, int time) {}

	public virtual void RemoveNote (Note note, int time) {}

	public virtual void Clear () {}
}
