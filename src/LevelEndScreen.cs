using UnityEngine;
using System.Collections;

/// <summary>
/// The campaign level-end screen: rolls up the level's stats on the level-end camera, fades the
/// background to the next level's colours, and starts the next level on a tap.
/// </summary>
[System.Serializable]
public class LevelEndScreen : MonoBehaviour
{
	public GameObject panel;
	public StatData[] rows;
	public StatData totalRow;
	public TextMesh title;
	public GameObject checkpointLine;
	public TapToContinue tapToContinue;
	public LevelEndCamera levelEndCamera;
	// One-based levels after which a checkpoint is reached (Game.SetMode sets the same; its flag is
	// private).
	public int[] checkpoints = new int[] { 9, 19 };
	public float rowDelay = 0.25f;
	public float rollTime = 1f;

	public virtual void Start()
	{
		Managers.Actions.Listen("game", this);
		panel.SetActiveRecursively(false);
	}

	public virtual void OnDestroy()
	{
		Managers.Actions.StopListen("game", this);
	}

	public virtual void EventLevelEnd(ActionLevelEnd action)
	{
		StartCoroutine(Run(action));
	}

	public virtual IEnumerator Run(ActionLevelEnd action)
	{
		while (Managers.Animator.hasAnimations) yield return null;
		panel.SetActiveRecursively(true);
		tapToContinue.PlayOut();
		title.text = string.Format("LEVEL {0:00} COMPLETE", action.level);
		checkpointLine.SetActiveRecursively(System.Array.IndexOf(checkpoints, action.level) >= 0);
		levelEndCamera.ShowLevelEnd();
		var all = new StatData[rows.Length + 1];
		rows.CopyTo(all, 0);
		all[rows.Length] = totalRow;
		for (int i = 0; i < rows.Length; i++) rows[i].SetStat(action.stats[i]);
		totalRow.SetStat(action.total);
		Game.instance.NextPalette();
		foreach (var row in all)
		{
			row.PlayIn();
			iTween.ValueTo(row.gameObject, iTween.Hash("from", 0, "to", 1, "time", rollTime, "onupdate", "SetPercent"));
			yield return new WaitForSeconds(rowDelay);
		}
		StartCoroutine(tapToContinue.PlayIn());
		yield return null;
		while (!(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)) yield return null;
		tapToContinue.PlayOut();
		foreach (var row in all) row.PlayOut();
		yield return new WaitForSeconds(totalRow.animation[totalRow.outName].clip.length);
		levelEndCamera.HideLevelEnd();
		panel.SetActiveRecursively(false);
		Game.instance.StartCoroutine(Game.instance.NextLevel());
	}
}
