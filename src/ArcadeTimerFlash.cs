/*
 * Tweens a color through iTween's SetColor callback: a ping-pong loop between transparent and
 * semi-transparent while flashing, then one fade back to transparent.
 */
using UnityEngine;

[System.Serializable]
public class ArcadeTimerFlash : MonoBehaviour {
		
		public Color transparent;
		public Color semiTransparent;
		
		public void flash (float flashTime) 
		{
			// Stopping first keeps an earlier tween from running alongside the new one.
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", transparent,
				"to", semiTransparent,
				"time", flashTime,
				"looptype", "pingPong",
				"onupdate", "SetColor"
				)
			);

		}
		
		public void stopFlash () {
			iTween.Stop(gameObject);	
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", semiTransparent,
				"to", transparent,
				"looptype", "none",
				"time", .2f,
				"onupdate", "SetColor"
				)
			);
		}
	}
