/*
 * Builds a row of bars once, on the first Animate message, giving each a target height that climbs
 * and then tapers along the row.
 */
using UnityEngine;

public class Visualizer : MonoBehaviour {
	
	public GameObject barPrefab;

	private float _length		= 200;
	private float _barLength	= 2;
	private float _count;
	private VisualizerBar[] _bars;
	private float _friction		= 1.0f;
	private float _degrade		= 0.03f;
	private float _accel		= 0.07f;
	private float _seed			= 4.0f;
	private float _maxHeight	= 180.0f;
	
	/// <summary>
	/// With a length of 200 and bars 2 apart, this gives 100 bars.
	/// </summary>
	public Visualizer()
	{
		// calculate count
		this._count = Mathf.Round(this._length / this._barLength);
	}

	public virtual void Animate () {
		// init bars
		if(this._bars == null)
		{	
			InitBars ();
		}
	}

	public virtual void InitBars()
	{
		// create bars
		_bars = new VisualizerBar[(int)_count];
		
		for (int i = 0; i < _count; i++) {

			// calculate height
			if (_seed < _maxHeight) {
				// Each bar raises the height 7% until it reaches 180: seed 4 passes that after 57
				// bars, and friction then drops 0.03 per bar while it stays above zero, so later
				// bars shrink.
				_seed += _seed * _accel;
			} else if (_friction - _degrade > 0) {
				_friction -= _degrade;
			}

			var endHeight = _seed * _friction;

			// instantiate bar
			GameObject bar = (GameObject)Instantiate
			(
				barPrefab,
				transform.TransformPoint(Vector3.right * _barLength * i),
				transform.rotation
			);
			
			// place bar
			bar.transform.parent = transform;

			// set bar attributes
			VisualizerBar visualizerBar = bar.GetComponent<VisualizerBar>();
			// Width is 1.1 times the spacing so neighbouring bars overlap slightly.
			visualizerBar.Init(this._barLength * 1.1f, endHeight);
			
			// store bar reference
			_bars[i] = visualizerBar;
		}

		// scale to fit current resolution
		transform.localScale = transform.parent.localScale * 0.005f;
	}
}
