/*
 * Plays the textures as a flipbook on the shared material once, one step per frame, then frees all
 * but the last texture and broadcasts Animate; disabling jumps to the last frame.
 */
using UnityEngine;
using System.Collections;

public class FractalLogo : MonoBehaviour 
{	
	public Texture[] textures	= new Texture[50];
	public float speed			= 0.5f;
	
	private int _frame;
	private bool _playing		= true;
	
	public virtual void Start()
	{
		StartCoroutine(Play());
	}

	public virtual IEnumerator Play()
	{
		_playing = true;
		
		// animate frames
		_frame = 0;
		
		while(_frame < textures.Length / speed) {			
			// Speed scales frame to index: at 0.5 each texture shows for two frames, so 50
			// textures take 100 frames.
			renderer.sharedMaterial.SetTexture("_MainTex", textures[(int)(_frame*speed)]);
			_frame++;
			yield return null;
		}
		
		for (int i = 0; i < textures.Length-1; i++)
		{
			textures[i] = null;
		}
		
		Resources.UnloadUnusedAssets();
		
		// start animation over!
		BroadcastMessage("Animate");
	}
	
	public virtual void OnDisable()
	{
		_playing = false;
		_frame = textures.Length-1;
		renderer.sharedMaterial.SetTexture("_MainTex", textures[_frame]);
	}
	
	public virtual void OnEnable()
	{
		if(!_playing)
		{
			BroadcastMessage("Animate");
		}
	}
	
	public virtual void ShowMenu()
	{
		if(!_playing)
		{
			BroadcastMessage("Animate");
		}
	}
}
