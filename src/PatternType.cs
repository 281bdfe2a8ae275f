/// <summary>
/// name is the key a Performer's patternType selects; a song picks one of patterns.
/// </summary>
[System.Serializable]
public class PatternType
{
	public string name;
	public Pattern[] patterns;
}
