/*
 * Rebuilds a scrolling list of local high scores every time the object is enabled. It first
 * destroys all child rows, then lays out a campaign section and three arcade sections. Each
 * section is a header plus one row for each score above zero, placed downward along local z. The
 * running position is kept in _height, and the total used is written back to the scroller so it
 * can scroll the whole list.
 */
using UnityEngine;

[System.Serializable]
public class ScoreboardHighScores : MonoBehaviour
{
	public GameObject campaignHeaderPrefab;
	public GameObject campaignEntryPrefab;
	public GameObject arcadeHeaderPrefab;
	public GameObject arcadeEntryPrefab;
    public GameObject scrollerGameObject;
    public float entryItemVerticalSpacingNumber = 4f;
    public float headerItemVerticalSpacingNumber = 6f;
    public bool debug = false;
    
    float _height;
    float _startingHeight;
    Scroller _scroller;
    ScoreboardController _scoreboard = null;

    public virtual void Awake() {
        _scroller = (Scroller)scrollerGameObject.GetComponent(typeof(Scroller));
        // This is captured once, before any render changes the scroller's height, so every rebuild
        // starts from the same top position.
        _startingHeight = _scroller.height * -1f;
    }
    
    public virtual void Start() {
		_scoreboard = ScoreboardController.instance;
	}

    public virtual void OnEnable()
	{
		if(!_scoreboard) _scoreboard = ScoreboardController.instance;
		
        // Destroy takes effect at the end of the frame, so the old rows go away after the new ones
        // are built in the same OnEnable.
        ClearLocalHighscores();
        RenderLocalHighscores();
	}

	public virtual void RenderLocalHighscores() 
	{
	    // Each section is placed at the current _height, so the sections must be added in this
	    // order and _height updated between calls. For example, with a starting height of -10, a
	    // campaign header goes at -10 and two rows at -16 and -20. That section returns -20, which
	    // moves the next header to -30 and sets the scroller height to 30 if nothing follows.
	    _height = _startingHeight;
	    _height += DisplayLocalCampaignScores(Localization.Do("campaign_local"));
	    _height += DisplayLocalArcadeScores(GameMode.ARCADE_SPEED, Localization.Do("speed_local"));    
	    _height += DisplayLocalArcadeScores(GameMode.ARCADE_AGILITY, Localization.Do("agility_local"));    
	    _height += DisplayLocalArcadeScores(GameMode.ARCADE_CONFIDENCE, Localization.Do("confidence_local")); 
	       
        _scroller.height = _height * -1f;
	}
	
	public virtual void ClearLocalHighscores()
	{
		foreach(Transform child in transform) {
		    Destroy(child.gameObject);
        }
        
        _height = _startingHeight;
        _scroller.height = _height * -1f;
	}
	
	/// <summary>
	/// Returns how far the list moved down, as a negative number, or 0 when the mode has no saved
	/// scores and no header is drawn. The returned amount includes one extra header spacing, which
	/// leaves a gap before the next section.
	/// </summary>
	public virtual float DisplayLocalCampaignScores(string title)
	{
        var mode = GameMode.CAMPAIGN;
        if(_scoreboard.CheckForSavedHighScores(mode))
        {
            var scoreBoardInfo = _scoreboard.scoreboards[mode];
            var startingHeight = _height;
            var height = startingHeight;
            var index = 1;

            var header = (GameObject)Object.Instantiate(campaignHeaderPrefab, transform.position, Quaternion.identity);
            header.transform.parent = transform;
            var headerPosition = header.transform.localPosition;
            headerPosition.z = height;
            header.transform.localPosition = headerPosition;
            header.name = "Header_" + GameMode.CAMPAIGN;
            var headerLabel = (ScoreboardHeader)header.GetComponent(typeof(ScoreboardHeader));
            headerLabel.title.text = title;
            height -= headerItemVerticalSpacingNumber;
            
            // Scores of zero or less are skipped without using up a placement number, so the shown
            // places stay 01, 02, 03 with no gaps.
            foreach(HighScore highScore in scoreBoardInfo.highScores) 
            {
                if(highScore.score > 0)
                {
            		var entry = (GameObject)Object.Instantiate(campaignEntryPrefab, transform.position, Quaternion.identity);
            		entry.transform.parent = transform;
            	    var entryPosition = entry.transform.localPosition;
            	    entryPosition.z = height;
            	    entry.transform.localPosition = entryPosition;
            	    
            		var scoreEntry = entry.GetComponent<ScoreboardHighScoreEntry>();
            	    scoreEntry.placement.text = string.Format("{0:00}", index);
            	    scoreEntry.level.text = string.Format("{0:00}", highScore.level);
            	    // Digits are grouped, so 12345 shows as "12,345". Campaign rows never set a
            	    // time.
            	    scoreEntry.score.text = string.Format("{0:##,#}", highScore.score);
            
                    height -= entryItemVerticalSpacingNumber;
                    index++;
                }
            }
            
            return (height - startingHeight) - headerItemVerticalSpacingNumber;
        }
        
        return 0f;
	}
	
	/// <summary>
	/// Works the same way as the campaign section, but uses the arcade prefabs and the given mode,
	/// and also fills in each row's time.
	/// </summary>
	public virtual float DisplayLocalArcadeScores(GameMode type, string title)
	{
        if(_scoreboard.CheckForSavedHighScores(type))
        {
            var scoreBoardInfo = _scoreboard.scoreboards[type];
            var startingHeight = _height;    
            var height = startingHeight;
            var index = 1;

            var header = (GameObject)Object.Instantiate(arcadeHeaderPrefab, transform.position, Quaternion.identity);
            header.transform.parent = transform;
            var headerPosition = header.transform.localPosition;
            headerPosition.z = height;
            header.transform.localPosition = headerPosition;
            header.name = "Header_" + type;
            var headerLabel = (ScoreboardHeader)header.GetComponent(typeof(ScoreboardHeader));
            headerLabel.title.text = title;
            height -= headerItemVerticalSpacingNumber;
            
            foreach(ArcadeHighScore highScore in scoreBoardInfo.highScores) 
            {
                if(highScore.score > 0)
                {
            		var entry = (GameObject)Object.Instantiate(arcadeEntryPrefab, transform.position, Quaternion.identity);
            		entry.transform.parent = transform;
            	    var entryPosition = entry.transform.localPosition;
            	    entryPosition.z = height;
            	    entry.transform.localPosition = entryPosition;
            	    
            		var scoreEntry = entry.GetComponent<ScoreboardHighScoreEntry>();
            	    scoreEntry.placement.text = string.Format("{0:00}", index);
            	    scoreEntry.level.text = string.Format("{0:00}", highScore.level);
            	    scoreEntry.score.text = string.Format("{0:##,#}", highScore.score);
            	    // Seconds are shown as minutes:seconds with one decimal, so 125.3 becomes
            	    // "2:05.3".
            	    scoreEntry.time.text = string.Format("{0}:{1:00.0}", Mathf.Floor(highScore.time / 60), highScore.time % 60);
            
                    height -= entryItemVerticalSpacingNumber;
                    index++;
                }
            }
            
            return (height - startingHeight) - headerItemVerticalSpacingNumber;
        }
        
        return 0f;
	}

    /// <summary>
    /// After a render, this holds the lowest position reached, as a negative number.
    /// </summary>
    public virtual float height {
        get { return _height; }
    }
}
