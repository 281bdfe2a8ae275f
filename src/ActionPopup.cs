/// <summary>
/// Describes a HUD popup with an alert type, content and title, tagged "hud". The three-argument
/// constructor leaves showTime at its default of 0. The four-argument constructor sets it
/// explicitly.
/// </summary>
[System.Serializable]
public class ActionPopup : GameAction{
	public string content;
	public string title;
	public float showTime;
	public PopupAlertType popupAlertType;
	
	public ActionPopup( PopupAlertType popupAlertType, string content, string title ) : base("hud"){
		this.content = content;
		this.title = title;
		this.popupAlertType = popupAlertType;
	}
	
	public ActionPopup( PopupAlertType popupAlertType, string content, string title, float showTime ) : base("hud"){
		this.content = content;
		this.title = title;
		this.showTime = showTime;
		this.popupAlertType = popupAlertType;
	}
}
