/*
 * Cycles a gem's color through a list of colors, fading between entries with iTween and spawning a
 * pulse effect after each completed fade. FadeToNext starts a named tween whose updates call
 * SetPowerupColor and whose completion calls FadeComplete, which waits cycleTime, pulses and calls
 * FadeToNext again, so the loop keeps running once begun.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[RequireComponent(typeof(Quad))]
[RequireComponent(typeof(Gem))]
public class Powerup : MonoBehaviour {

	public Color[] colors;
	private Gem _gem;
	private Quad _quad;
	public float fadeTime;
	public float cycleTime;
	
	private Color _lastColor;
	private Color _nextColor;
	
	private int _currentColorId;
	
	public GameObject pulseEffect;
	
	public virtual void Awake()
	{
		_gem = (Gem) GetComponent( typeof( Gem ) );
		_quad = (Quad) GetComponent( typeof( Quad ) );
	}
	
	public virtual void Start () {
	
	}
	
	/// <summary>
	/// Picks a random start color and applies it at once without starting a fade; an empty colors
	/// array makes the lookup throw.
	/// </summary>
	public virtual void Init()
	{
		_currentColorId = Random.Range( 0, colors.Length );
		_nextColor = colors[_currentColorId];
		SetPowerupColor (_nextColor);
	}
	
	public virtual IEnumerator FadeComplete()
	{
		yield return new WaitForSeconds ( cycleTime );
		Pulse ();
		FadeToNext();		
	}
	
	public virtual void Pulse()
	{
		GameObject pulse = (GameObject) Instantiate ( pulseEffect, transform.position, transform.rotation );
		
		
		Game.instance.board.SendMessage("AddEffect", pulse );
		pulse.SendMessage("DoIntro",_gem);
	}
	
	/// <summary>
	/// Advances the index with wraparound: with three colors, index 2 becomes 3, then 0.
	/// </summary>
	public virtual void FadeToNext()
	{
		_lastColor = _nextColor;
		
		_currentColorId++;
		
		_currentColorId %= colors.Length;
		
		_nextColor = colors[_currentColorId];
		Hashtable args = new Hashtable();
		args.Add( "name", "FadeColor" );
		args.Add( "from", _lastColor );
		args.Add( "to", _nextColor );
		args.Add( "time", fadeTime );
		args.Add( "onupdate", "SetPowerupColor" );
		args.Add( "oncomplete", "FadeComplete" );
		iTween.ValueTo( gameObject, args );
	}
	
	public virtual void UpdateColors()
	{
		List<Color> levelColors = new List<Color>();
		int[] ids = Game.instance.currentLevel.availableColorIds;
		Color[] allColors = Palettes.instance.currentPalette.colors;
		
		print ("Ids:" + ids.Length);


		foreach ( int i in ids )
		{
			levelColors.Add ( allColors[i]);		
		}
		
		colors = levelColors.ToArray();
		
		// The running fade is stopped before Init so it cannot keep writing colors from the old
		// list.
		iTween.StopByName( gameObject, "FadeColor" );
		
		Init();
	}
	
	public virtual void SetPowerupColor ( Color color )
	{
		_quad.SetColor ( color );
		_gem.blur.SendMessage("SetColor", color );
	}
	
	public virtual void Main () {
	
	}
}
