using UnityEngine;

/// <summary>
/// The stats panel on GameOverScreen.scoreInfo: three stats rolling up, the congratulation
/// lines, and the score for the share link.
/// </summary>
[System.Serializable]
public class GameOverStats : MonoBehaviour
{
	public GameOverScreen screen;
	public TextMesh[] statNames;
	public TextMesh[] statValues;
	public TextMesh smallCongrats;
	public TextMesh bigCongrats;
	public TwitterLink twitterLink;
	public string rollSound = "RollUp";
	private Stat[] _stats;
	private Sfx _sfx;

	public virtual void InitStats(ActionGameOver action)
	{
		_stats = new Stat[] { action.startStat, action.bonusStat, action.totalStat };
		for (int i = 0; i < _stats.Length; i++) statNames[i].text = _stats[i].name;
		RollUpStats(0);
		twitterLink.score = action.totalStat.dest;
		twitterLink.mode = action.mode == GameMode.ARCADE ? "Arcade" : "Campaign";
		// GameOverScreen.Start hides the encouragement line and nothing else shows it.
		screen.encouragement.renderer.enabled = true;
	}

	public virtual void RollUpStats(float percent)
	{
		for (int i = 0; i < _stats.Length; i++)
		{
			_stats[i].percent = percent;
			statValues[i].text = _stats[i].ToString();
		}
	}

	public virtual void StartSound()
	{
		// SfxManager gives null for a name missing from its sound list.
		_sfx = SfxManager.instance.CreateSound(rollSound);
		if (!_sfx) return;
		_sfx.loop = true;
		StartCoroutine(_sfx.PlaySound());
	}

	public virtual void StopSound()
	{
		if (_sfx) Destroy(_sfx.gameObject);
	}

	public virtual void UpdateSmallCongrats()
	{
		smallCongrats.text = screen.nextCongrats.smallText;
	}

	public virtual void UpdateBigCongrats()
	{
		bigCongrats.text = screen.nextCongrats.bigText;
	}
}
