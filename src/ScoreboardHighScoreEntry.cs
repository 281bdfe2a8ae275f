/*
 * Text fields for one high-score row, filled in by ScoreboardHighScores.
 */
using UnityEngine;

[System.Serializable]
public class ScoreboardHighScoreEntry : MonoBehaviour 
{
    public bool isArcade;
    public TextMesh placement;
    public TextMesh score;
    public TextMesh level;
    public TextMesh time;
}
