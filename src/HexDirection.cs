/// <summary>
/// The six hex directions, listed going round from E through NE to SE.
/// </summary>
public enum HexDirection {
	E, NE, NW, W, SW, SE
}
