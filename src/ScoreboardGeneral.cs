/*
 * Shows the player's progress on the general scoreboard page each time it is enabled. Campaign
 * progress comes from ScoreboardController and puzzle progress from PuzzleController; each drives
 * a wedge angle and a percentage label. The three arcade modes each get a bar scaled against
 * whichever arcade mode has the highest level. OnEnable fetches both controllers if they are
 * missing, because on first activation it runs before Start.
 */
using UnityEngine;

[System.Serializable]
public class ScoreboardGeneral : MonoBehaviour
{
    public Wedge campaignProgress;
    public TextMesh campaignProgressText;
    public Wedge puzzleProgress;
    public TextMesh puzzleProgressText;
    public Quad arcadeSpeedProgress;
    public TextMesh arcadeSpeedLevel;
    public Quad arcadeAgilityProgress;
    public TextMesh arcadeAgilityLevel;
    public Quad arcadeConfidenceProgress;
    public TextMesh arcadeConfidenceLevel;
    string _levelTextPrefix = "LEVEL ";
    ScoreboardController _scoreboard;
    PuzzleController _puzzleController;

    public virtual void Start()
    {
        _scoreboard = ScoreboardController.instance;
        _puzzleController = PuzzleController.instance;
    }

    public virtual void OnEnable()
    {
        if(!_scoreboard) _scoreboard = ScoreboardController.instance;
        if(!_puzzleController) _puzzleController = PuzzleController.instance;
        
        UpdateCampaignProgressValue();
        UpdatePuzzleProgressValue();
        UpdateArcadeProgressValues();
    }
    
    public virtual void UpdatePuzzleProgressValue()
    {
        // The value is used as a fraction: 0.5 gives a 180-degree wedge and "50%", and 0.05 gives
        // "05%".
        var value = _puzzleController.GetPuzzleProgress();
        puzzleProgress.toAngle = 360 * value;
        puzzleProgressText.text = string.Format("{0:00}%", Mathf.Floor(value * 100));
    }
    
    public virtual void UpdateCampaignProgressValue()
    {
        var value = 0f;
        // Campaign progress is the highest level minus one, over 30. A highest level of 16 gives
        // 0.5, a 180-degree wedge and "50%". A highest level of 0 leaves the value at 0.
        if(_scoreboard.GetHighestLevel(GameMode.CAMPAIGN) > 0) value = (_scoreboard.GetHighestLevel(GameMode.CAMPAIGN) - 1) / 30f;
        campaignProgress.toAngle = value * 360;
        campaignProgressText.text = string.Format("{0:00}%", Mathf.Floor(value * 100));
    }
    
    public virtual void UpdateArcadeProgressValues()
    {
        var speed = _scoreboard.GetHighestLevel(GameMode.ARCADE_SPEED);
        var agility = _scoreboard.GetHighestLevel(GameMode.ARCADE_AGILITY);
        var confidence = _scoreboard.GetHighestLevel(GameMode.ARCADE_CONFIDENCE);

        // The bars are relative to the best arcade mode, not to a fixed maximum.
        var highest = speed;
        if(agility > highest) highest = agility;
        if(confidence > highest) highest = confidence;
        
        var speedValue = 0f;
        var agilityValue = 0f;
        var confidenceValue = 0f;
        
        // If no arcade level is above 0, the division is skipped and all three bars stay at zero
        // height. Otherwise, for speed 4, agility 8 and confidence 2, the values are 0.5, 1 and
        // 0.25.
        if(highest > 0)
        {
            speedValue = (float)speed / highest;
            agilityValue = (float)agility / highest;
            confidenceValue = (float)confidence / highest;
        }
        
    
        // A full bar is 6 units tall, and its y offset is always half its height (3 at full). A
        // value of 0.5 gives a height of 3 and an offset of 1.5. The size and offset vectors are
        // read, edited and written back whole.
        var speedSize = speedValue * 6f;
        var speedSizeVector = arcadeSpeedProgress.size;
        speedSizeVector.y = speedSize;
        arcadeSpeedProgress.size = speedSizeVector;
        
        var speedOffset = speedValue * 3f;
        var speedOffsetVector = arcadeSpeedProgress.offset;
        speedOffsetVector.y = speedOffset;
        arcadeSpeedProgress.offset = speedOffsetVector;
        
        // The label shows the raw level, not the relative value, through the localized
        // "level_number" format.
        arcadeSpeedLevel.text = string.Format(Localization.Do("level_number"), speed);
        
        
        var agilitySize = agilityValue * 6f;
        var agilitySizeVector = arcadeAgilityProgress.size;
        agilitySizeVector.y = agilitySize;
        arcadeAgilityProgress.size = agilitySizeVector;
        
        var agilityOffset = agilityValue * 3f;
        var agilityOffsetVector = arcadeAgilityProgress.offset;
        agilityOffsetVector.y = agilityOffset;
        arcadeAgilityProgress.offset = agilityOffsetVector;
        
        arcadeAgilityLevel.text = string.Format(Localization.Do("level_number"), agility);
        
        
        var confidenceSize = confidenceValue * 6f;
        var confidenceSizeVector = arcadeConfidenceProgress.size;
        confidenceSizeVector.y = confidenceSize;
        arcadeConfidenceProgress.size = confidenceSizeVector;
        
        var confidenceOffset = confidenceValue * 3f;
        var confidenceOffsetVector = arcadeConfidenceProgress.offset;
        confidenceOffsetVector.y = confidenceOffset;
        arcadeConfidenceProgress.offset = confidenceOffsetVector;
        
        arcadeConfidenceLevel.text = string.Format(Localization.Do("level_number"), confidence);
    }
}
