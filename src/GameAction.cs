/// <summary>
/// Base of queued game actions: Queue stores waitFor and passes the action to
/// Managers.Actions.Queue. Queue and Beat both return the action, so calls chain.
/// </summary>
[System.Serializable]
public class GameAction {
	public const int NO_INDEX = 0;

	public string channel;
	public int index = NO_INDEX;
	public WaitFor waitFor = WaitFor.COMPLETE;
	public BeatPosition beat = BeatPosition.CURRENT;

	public GameAction(string channel){
		this.channel = channel;
	}

	public virtual GameAction Queue(){
		return Queue(waitFor);
	}

	public virtual GameAction Queue(WaitFor waitFor){
		this.waitFor = waitFor;
		Managers.Actions.Queue(this);
		return this;
	}

	public virtual GameAction Beat(BeatPosition position){
		beat = position;
		return this;
	}
}
