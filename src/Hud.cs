using UnityEngine;
using System.Collections;

/// <summary>
/// Hub on Game.hud: a SendMessage to the hud reaches only this root, so every hud message is
/// forwarded here to the child that handles it. Hide/Show are broadcasts and reach the children
/// themselves, so they are not defined here.
/// </summary>
[System.Serializable]
public class Hud : MonoBehaviour
{
	public HudScore hudScore;
	public LevelProgress levelProgress;
	public PlayByPlay playByPlay;
	public EdgeBurn edgeBurn;
	public PuzzleObjectives objectives;
	public PuzzlePushIndicator pushIndicator;
	public HudPuzzleComplete puzzleComplete;
	public HudResetPuzzle resetPuzzle;
	public GameObject calloutPrefab;
	// A move scoring at least calloutScores[i] shows calloutHeadings[i] (the highest band wins).
	public int[] calloutScores = new int[] { 1000, 2500, 5000, 10000 };
	public string[] calloutHeadings = new string[] { "NICE!", "GREAT!", "AWESOME!", "INCREDIBLE!" };
	private int _score;
	private bool _calloutShowing;
	private bool _resetPulsing;
	private Vector3 _resetScale;

	public virtual void Start()
	{
		if (Game.instance is PuzzleGame) levelProgress.SetToPuzzleMode();
	}

	public virtual void UpdateLevel(int level)
	{
		hudScore.UpdateLevel(level);
	}

	/// <summary>
	/// Scores broadcasts UpdateScore over the hud, so HudScore gets those itself; Game's SendMessage
	/// reaches only this root. The value is passed on two frames later, when HudScore has taken any
	/// broadcast of it (and ignores the repeat), unless a newer score came in meanwhile.
	/// </summary>
	public virtual IEnumerator UpdateScore(int score)
	{
		_score = score;
		yield return null;
		yield return null;
		if (score == _score) hudScore.StartCoroutine(hudScore.UpdateScore(score));
	}

	public virtual void SetClearsCurrent(int value)
	{
		levelProgress.StartCoroutine(levelProgress.SetClearsCurrent(value));
	}

	public virtual void SetClearsNeeded(int value)
	{
		levelProgress.SetClearsNeeded(value);
	}

	public virtual void SetPowerups(int value)
	{
		levelProgress.SetPowerups(value);
	}

	public virtual void FadePlays()
	{
		playByPlay.FadePlays();
	}

	public virtual void ClearPlays()
	{
		playByPlay.ClearPlays();
	}

	public virtual void SetSaturation(int pushes)
	{
		edgeBurn.StartCoroutine(edgeBurn.SetSaturation(pushes));
	}

	/// <summary>
	/// One callout at a time; a move below the lowest band shows none.
	/// </summary>
	public virtual void ShowCalloutForScore(int moveScore)
	{
		if (_calloutShowing) return;
		string heading = null;
		for (int i = 0; i < calloutScores.Length; i++)
		{
			if (moveScore >= calloutScores[i]) heading = calloutHeadings[i];
		}
		if (heading == null) return;
		_calloutShowing = true;
		var go = (GameObject)Instantiate(calloutPrefab);
		go.transform.parent = transform;
		go.transform.localPosition = calloutPrefab.transform.localPosition;
		var callout = (Callout)go.GetComponent(typeof(Callout));
		callout.parentGo = gameObject;
		callout.SetHeading(heading);
		callout.StartCoroutine(callout.Activate());
	}

	public virtual void CalloutAnimationComplete()
	{
		_calloutShowing = false;
	}

	// Only arcade sends these; ArcadeHud overrides them.
	public virtual void AddTime(float seconds)
	{
	}

	public virtual void LevelComplete()
	{
	}

	public virtual void SetPuzzleColors(Color[] colors)
	{
		pushIndicator.SetPuzzleColors(colors);
	}

	public virtual void SetPushesRemaining(int pushes)
	{
		pushIndicator.SetPushesRemaining(pushes);
	}

	public virtual void AddObjective(ObjectiveData data)
	{
		objectives.AddObjective(data);
	}

	public virtual void ClearObjectives()
	{
		objectives.ClearObjectives();
	}

	public virtual void SetupWidths()
	{
		objectives.SetupWidths();
	}

	public virtual void ClearObjective(ObjectiveData data)
	{
		objectives.objectives.BroadcastMessage("ClearObjective", data);
	}

	public virtual void ShowPuzzleComplete(bool showNextBtn)
	{
		puzzleComplete.ShowPuzzleComplete(showNextBtn);
	}

	public virtual void HidePuzzleComplete()
	{
		puzzleComplete.HidePuzzleComplete();
	}

	/// <summary>
	/// Re-sent after every move while the puzzle can't be solved, so the pulse starts only once.
	/// </summary>
	public virtual void PulseResetPuzzle()
	{
		if (_resetPulsing) return;
		_resetPulsing = true;
		_resetScale = resetPuzzle.transform.localScale;
		iTween.ScaleTo(resetPuzzle.gameObject, iTween.Hash("scale", _resetScale * 1.2f, "time", 0.5f, "looptype", "pingPong", "easetype", "easeInOutQuad"));
	}

	public virtual void ResetPuzzleReset()
	{
		if (!_resetPulsing) return;
		_resetPulsing = false;
		iTween.Stop(resetPuzzle.gameObject);
		resetPuzzle.transform.localScale = _resetScale;
	}
}
