/// <summary>
/// Describes a flash for a seed group and gem type, tagged "board". ScreenShake and SlowMoZoom
/// return the same instance so they can be chained. If they are not called, the shake amount stays
/// 0 and zoom stays false.
/// </summary>
[System.Serializable]
public class ActionStartFlash : GameAction {
	public SeedGroup seedGroup;
	public GemType type;
	public float screenShakeAmount;
	public bool zoom;
	
	public ActionStartFlash( SeedGroup seedGroup, GemType type ) : base("board"){
		this.seedGroup = seedGroup;
		this.type = type;
	}
	
	public virtual ActionStartFlash ScreenShake( float amount ){
		screenShakeAmount = amount;
		return this;
	}
	
	public virtual ActionStartFlash SlowMoZoom( bool zoom ){
		this.zoom = zoom;
		return this;
	}
}
