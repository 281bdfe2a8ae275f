/// <summary>
/// Plain base class with empty DownBeat and Beat hooks to override.
/// </summary>
[System.Serializable]
public class Timeable
{
	public Timeable () {}

	public virtual void DownBeat () {}

	public virtual void Beat (int delta) {}
}
