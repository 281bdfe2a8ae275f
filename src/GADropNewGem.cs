/*
 * Makes a newly dropped gem appear by scaling it from zero up to its full size with a bouncing
 * ease, after a short random delay. Its intro effect is spawned as the tween starts.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GADropNewGem : GemAnimation {

	public override void Initialize (GameAction action)
	{
		base.Initialize(action);
	}

	public override IEnumerator StartAnimation()
	{
		// Random stagger of 0 to 0.35 seconds, so gems dropped together don't all pop in at once.
		float delay = UnityEngine.Random.value * 0.35f;
		iTween.ValueTo(gameObject, new Hashtable {
			{"from", Vector2.zero},
			{"to", Gem.scale},
			{"time", Gem.animSpeed *2},
			{"delay", delay},
			{"easetype", iTween.EaseType.easeOutBounce},
			{"onstart", "DoGemIntro"},
			{"onupdate", "SetGemSize"},
			{"oncomplete", "OnComplete"},
			{"oncompleteparams", this}
		});
		// The tween runs on its own, so an empty enumerator is returned and callers don't wait for
		// it.
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

    //This is called when the intro animation is started.
	//In this case,each new gem spawns a falling star.
    public override void DoGemIntro()
    {
        var fallingStar = (GameObject)Instantiate(gem.introEffect);
        board.SendMessage("AddEffect", fallingStar);
        fallingStar.SendMessage("DoIntro", gem);
    }
}
