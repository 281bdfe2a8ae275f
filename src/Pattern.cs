/// <summary>
/// The riffs one instrument may play in a song; each riff carries its intensity window and bar
/// filter.
/// </summary>
[System.Serializable]
public class Pattern
{
	public Riff[] riffs;
}
