// Stored as an int in PlayerPrefs; 0 is the default network.
public enum GameNetwork {
	GAMECENTER, OPENFEINT
}
