/*
 * Holds the title text that ScoreboardHighScores sets on each section header.
 */
using UnityEngine;

[System.Serializable]
public class ScoreboardHeader : MonoBehaviour 
{
    public TextMesh title;
}
