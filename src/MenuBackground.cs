/// <summary>
/// Drives a highlight background behind menu buttons and plays menu audio whenever enabled. The
/// background starts fully transparent, fades in on the first move, then slides under each button
/// passed to MenuBackgroundMove until MenuBackgroundHide fades it out. Awake stores the component
/// in the static instance.
/// </summary>
[System.Serializable]
public class MenuBackground : UnityEngine.MonoBehaviour
{
	[System.NonSerialized] public static MenuBackground instance;
	public UnityEngine.GameObject background;
	public  float fadeSpeed;
	public  float moveSpeed;
	private  bool _isEnabled;
	private  float _startY;
	public MenuBackground ()
	{
	}
	public virtual void Awake ()
	{
		// Alpha is zeroed while the renderer is hidden so the background first appears fully
		// transparent.
		this.background.renderer.enabled = false;
		UnityEngine.Color bgcolor = this.background.renderer.material.GetColor("_Color");
		bgcolor.a = 0;
		this.background.renderer.material.SetColor("_Color", bgcolor);
		this.background.renderer.enabled = true;
		this._startY = this.transform.localPosition.y;
		MenuBackground.instance = this;
	}
	public virtual void OnEnable ()
	{
		this.StartMusic();
	}
	public virtual void StopMusic ()
	{
		if (!this.audio)
		{
		}
		else
		{
			this.audio.Stop();
		}
	}
	public virtual void StartMusic ()
	{
		if (!this.audio)
		{
		}
		else
		{
			this.audio.Play();
		}
	}
	public virtual System.Collections.IEnumerator MenuBackgroundMove (
MenuButton menuButton)
	{
		if (!this._isEnabled)
		{
			// Stopping the named tween and waiting a frame keeps a running fade from fighting the
			// new one.
			iTween.StopByName(this.background, "MenuButtonBackground");
			yield return null;
			Boo.Lang.Hash args = new Boo.Lang.Hash();
			args.Add("name", "MenuButtonBackground");
			args.Add("alpha", 1f);
			args.Add("time", this.fadeSpeed);
			iTween.FadeTo(this.background, args);
			this._isEnabled = true;
		}
		UnityEngine.Bounds bounds = menuButton.renderer.bounds;
		UnityEngine.Vector3 newPos = menuButton.transform.position;
		// Targets the button's right edge: the pivot x plus half the rendered width, e.g. a width
		// of 2 adds 1.
		newPos.x = newPos.x + (bounds.size.x / 2);
		// Round-trips through the background's local space with y set to 0 so the background
		// slides only along its own x and z.
		newPos = this.background.transform.InverseTransformPoint(newPos);
		newPos.y = 0;
		newPos = this.background.transform.TransformPoint(newPos);
		iTween.MoveTo(this.background, newPos, this.moveSpeed);
	}
	public virtual System.Collections.IEnumerator MenuBackgroundHide ()
	{
		iTween.StopByName(this.background, "MenuButtonBackground");
		yield return null;
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("name", "MenuButtonBackground");
		args.Add("alpha", 0f);
		args.Add("time", this.fadeSpeed);
		iTween.FadeTo(this.background, args);
		this._isEnabled = false;
	}
	public virtual void Main ()
	{
	}
}
