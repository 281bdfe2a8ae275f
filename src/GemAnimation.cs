using UnityEngine;

// A GameAnimation on a gem object; board is the Game's board object (effects are handed to it).
[System.Serializable]
public class GemAnimation : GameAnimation {
	public Gem gem;
	public GameObject board;
	protected Hex _hex;

	public override void Initialize(GameAction action){
		base.Initialize(action);
		gem = (Gem)GetComponent(typeof(Gem));
		board = Game.instance.board;
	}

	public virtual void Initialize(GameAction action, Hex hex){
		_hex = hex;
		Initialize(action);
	}

	// Sent by iTween's onstart when the gem's intro tween begins.
	public virtual void DoGemIntro(){
	}
}
