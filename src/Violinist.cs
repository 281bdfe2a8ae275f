/*
 * Performer that resets its scale to the conductor's root chord after each pattern advance.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Synthesizer))]
public class Violinist : Performer
{
	public Violinist() {}

	public override void PatternAdvanced()
	{
		base.PatternAdvanced();
		this.scale = this.conductor.rootChord;
	}
}
