/// <summary>
/// Animates a text menu button whose TextMesh character size eases each frame toward a target size.
/// Hovering tints unselected buttons gray and plays a sound. A touch sends ButtonPressed to
/// parentScriptObject. ActivateButton enlarges the button, turns it white and moves it forward in
/// z. ResetButton undoes those changes, and HardResetButton snaps the size back at once. The static
/// localizedScale multiplies every target size.
/// </summary>
[System.Serializable]
public class MenuButton : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject parentScriptObject;
	public UnityEngine.Material activeMaterial;
	public UnityEngine.GameObject innerMenu;
	private UnityEngine.Material _origMaterial;
	private  float _minSize;
	private  float _sizeTo;
	private UnityEngine.TextMesh _textMesh;
	private  bool _isSelected;
	private  float _maxSize = 1.3f;
	private  float _accel = 0.3f;
	private  float _zScaleCompensation = 0.08777905f;
	private UnityEngine.Color _origColor;
	[System.NonSerialized] public static float localizedScale = 1f;
	public virtual void Awake()
	{
		this._textMesh = (UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh));
		this._minSize = this._textMesh.characterSize;
		// _maxSize starts as a 1.3 factor and becomes an absolute size, e.g. a characterSize of
		// 0.1 gives 0.13.
		this._maxSize = this._minSize * this._maxSize;
		this._sizeTo = this._minSize;
		this._origMaterial = this.renderer.sharedMaterial;
		this._origColor = this.renderer.sharedMaterial.color;
	}
	public virtual System.Collections.IEnumerator Start()
	{
		if (this.innerMenu & !this._isSelected)
		{
			parentScriptObject.SendMessage("HideInnerMenu", this.innerMenu);
		}
		yield return null;
		// The target is rescaled by localizedScale only after one frame has passed.
		this._sizeTo = this._minSize * MenuButton.localizedScale;
	}
	public virtual void OnMouseEnter()
	{
		if (!this._isSelected)
		{
			this.renderer.material.color = UnityEngine.Color.gray;
			SfxManager.instance.PlaySound("MenuSelect");
		}
	}
	public virtual void OnMouseExit()
	{
		if (!this._isSelected)
		{
			this.renderer.material.color = _origColor;
		}
	}
	public virtual void OnTouchDown()
	{
		if (!this._isSelected)
		{
			parentScriptObject.SendMessage("ButtonPressed", this);
		}
	}
	public virtual void ActivateButton()
	{
		this.renderer.material.color = UnityEngine.Color.white;
		this._sizeTo = this._maxSize * MenuButton.localizedScale;
		this._isSelected = true;
		// ResetButton subtracts the same offset, so activations and resets must alternate or the z
		// position drifts; HardResetButton leaves z unchanged.
		float newZ = this.transform.localPosition.z + this._zScaleCompensation;
		UnityEngine.Vector3 locPos = this.transform.localPosition;
		locPos.z = newZ;
		this.transform.localPosition = locPos;
	}
	public virtual void AdditionalButtonAction()
	{
	}
	public virtual void ResetButton()
	{
		this._isSelected = false;
		this._sizeTo = this._minSize * MenuButton.localizedScale;
		this.renderer.material.color = _origColor;
		float newZ = this.transform.localPosition.z - this._zScaleCompensation;
		UnityEngine.Vector3 locPos = this.transform.localPosition;
		locPos.z = newZ;
		this.transform.localPosition = locPos;
	}
	public virtual void HardResetButton()
	{
		this._isSelected = false;
		this._sizeTo = this._minSize * MenuButton.localizedScale;
		this.renderer.material.color = _origColor;
		float savedAccel = this._accel;
		// With _accel at 1, the single Update call jumps straight to the target size.
		this._accel = 1;
		Update();
		this._accel = savedAccel;
	}
	public virtual void Update()
	{
		// Eases by moving 30% of the remaining gap per frame: 0.10 toward 0.13 gives 0.109, then
		// 0.1153, approaching but never exactly reaching the target.
		float diffSizes = (this._sizeTo - this._textMesh.characterSize) * this._accel;
		this._textMesh.characterSize = this._textMesh.characterSize + diffSizes;
	}
}
