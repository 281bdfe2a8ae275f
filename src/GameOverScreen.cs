/// <summary>
/// Runs the end-of-game screen when a game action arrives through EventGameOver: it picks the
/// arcade or campaign congratulation list by mode, resets the screen's animations to their first
/// frame, applies palette colors and starts the GameOver animation. After one second it drives a
/// one-second value tween on scoreInfo that rolls up the stats. Four seconds later it starts
/// stepping through congratulation entries every three seconds until the component is disabled or
/// TransitionOut runs. Advance moves through the list and skips entries whose level range excludes
/// the action's level.
/// </summary>
[System.Serializable]
public class GameOverScreen : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject encouragement;
	public UnityEngine.GameObject scoreInfo;
	public GameOverCongrats[] campaignCongrats;
	public GameOverCongrats[] arcadeCongrats;
	public string[] encouragementText;
	public UnityEngine.AnimationClip flip;
	/// <summary>
	/// Position in _congratsArray of the entry shown; reset to 0 on each game over and moved only
	/// by Advance.
	/// </summary>
	private int _congratsIndex;
	private ActionGameOver _action;
	/// <summary>
	/// Keeps the DoTextSwap loop running; OnEnable sets it, OnDisable and TransitionOut clear it,
	/// and the loop checks it only after each 3-second wait.
	/// </summary>
	private bool _swapping = true;
	private UnityEngine.Vector3 _startPosition;
	private GameOverCongrats[] _congratsArray;
	public UnityEngine.Material[] materials;
	private UnityEngine.Color _centerColor;
	private UnityEngine.Color _outerColor;
	public virtual void HideScoreInfo()
	{
		UnityEngine.Component[] components = this.scoreInfo.GetComponentsInChildren(typeof(UnityEngine.MeshRenderer));
		for (int i = 0; i < components.Length; i++)
		{
			UnityEngine.MeshRenderer renderer = (UnityEngine.MeshRenderer)components[i];
			renderer.enabled = false;
		}
		// Picks a uniform index in [0, length).
		int index =  UnityEngine.Random.Range(0, this.encouragementText.Length);
		UnityEngine.TextMesh encouragementText = (UnityEngine.TextMesh)this.encouragement.GetComponent(typeof(UnityEngine.TextMesh));
		// The local TextMesh shadows the string array field of the same name, so the array is
		// reached through this.
		encouragementText.text = this.encouragementText[index];
	}
	public virtual void ShowScoreInfo()
	{
		UnityEngine.Component[] components = this.scoreInfo.GetComponentsInChildren(typeof(UnityEngine.MeshRenderer));
		for (int i = 0; i < components.Length; i++)
		{
			UnityEngine.MeshRenderer renderer = (UnityEngine.MeshRenderer)components[i];
			renderer.enabled = true;
		}
	}
	public virtual void EventGameOver(ActionGameOver action)
	{
		this.StartCoroutine_Auto(this.DoGameOver(action));
	}
	public virtual System.Collections.IEnumerator DoGameOver(ActionGameOver action)
	{
		this._action = action;
		GameMode mode =  this._action.mode;
		// Any mode other than ARCADE or CAMPAIGN leaves the array from the previous game in place.
		if ( mode ==  GameMode.ARCADE)
		{
			this._congratsArray = this.arcadeCongrats;
		}
		else if ( mode ==  GameMode.CAMPAIGN)
		{
			this._congratsArray = this.campaignCongrats;
		}
		this._congratsIndex = 0;
		this.gameObject.SampleAnimation(this.flip, 0);
		this.scoreInfo.SampleAnimation(this.scoreInfo.animation.clip, 0);
		this.SetColors();
		this.ShowScoreInfo();
		this.scoreInfo.SendMessage("UpdateSmallCongrats");
		this.scoreInfo.SendMessage("UpdateBigCongrats");
		this.scoreInfo.SendMessage("InitStats", action);
		this.animation.Play("GameOver");
		yield return new UnityEngine.WaitForSeconds(1);
		// iTween interpolates from 0 to 1 over one second and sends StartSound, then RollUpStats
		// with each value, then StopSound to scoreInfo by message name.
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("from", 0);
		args.Add("to", 1);
		args.Add("time", 1);
		args.Add("onstart", "StartSound");
		args.Add("onupdate", "RollUpStats");
		args.Add("oncomplete", "StopSound");
		iTween.ValueTo(this.scoreInfo, args);
		yield return new UnityEngine.WaitForSeconds(4);
		this.Advance();
		this.StartCoroutine_Auto(this.DoTextSwap());
	}
	public virtual void OnEnable()
	{
		_swapping = true;
	}
	public virtual void OnDisable()
	{
		_swapping = false;
	}
	public virtual System.Collections.IEnumerator DoTextSwap()
	{
		while (this._swapping)
		{
			this.scoreInfo.animation.Play("TextSwap");
			yield return new UnityEngine.WaitForSeconds(3);
			this.Advance();
		}
	}
	public virtual System.Collections.IEnumerator TransitionOut()
	{
		this._swapping = false;
		this.scoreInfo.animation.Stop();
		this.animation.Play("GameOverFlip");
		yield return new UnityEngine.WaitForSeconds(this.animation.clip.length);
	}
	public virtual void Start()
	{
		Managers.Actions.Listen("game", this);
		this.HideScoreInfo();
		this.encouragement.renderer.enabled = false;
	}
	public virtual void Awake()
	{
	}
	public virtual void Advance()
	{
		// Pre-increments and wraps, e.g. length 3 at index 2 goes to 3 and back to 0; it then
		// recurses until it reaches an entry whose minLevel..maxLevel range contains the action's
		// level.
		if ((_congratsIndex += 1) >= _congratsArray.Length)
		{
			_congratsIndex = 0;
		}
		if (level < nextCongrats.minLevel || level > nextCongrats.maxLevel)
		{
			Advance();
		}
	}
	public virtual GameOverCongrats nextCongrats
	{
		get
		{
			return this._congratsArray[this._congratsIndex];
		}
	}
	public virtual int level
	{
		get
		{
			return this._action.level;
		}
	}
	public virtual void SetColors()
	{
		// The current palette's first two colors become the center and outer colors written into
		// every listed material.
		UnityEngine.Color[] colors = Palettes.instance.currentPalette.colors;
		this._centerColor = colors[0];
		this._outerColor = colors[1];
		this._SetMaterialColors(this._centerColor, this._outerColor);
	}
	private void _SetMaterialColors(UnityEngine.Color centerColor, UnityEngine.Color outerColor)
	{
		for (int i = 0; i < this.materials.Length; i++)
		{
			this.materials[i].SetColor("_Color", centerColor);
			this.materials[i].SetColor("_SecondColor", outerColor);
		}
	}
	public virtual void Main()
	{
	}
}
