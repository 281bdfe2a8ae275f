/// <summary>
/// Note durations measured in sixteenth-note units, so a whole note is 16.
/// </summary>
[System.Serializable]
public class NoteValue {
   
    [System.NonSerialized]
    public static float SIXTEENTH = 1;
    [System.NonSerialized]
    public static float EIGHTH = 2;
    [System.NonSerialized]
    public static float DOTTED_EIGHTH = 3;
    [System.NonSerialized]
    public static float HALF = 8;
    [System.NonSerialized]
    public static float DOTTED_HALF = 12;
    [System.NonSerialized]
    public static float WHOLE = 16;
}
