/*
 * Shows which game network is selected. It lights that network's button, dims the other and moves
 * the arrow beside the selected one. The buttons call SetGameNetworkButtons again after changing
 * the network, so the display follows the controller's current value.
 */
using UnityEngine;

[System.Serializable]
public class ScoreboardOnline : MonoBehaviour 
{
    public ScoreboardOnlineButton openFeintButton; 
    public ScoreboardOnlineButton gameCenterButton;
    public Transform arrow;

    public virtual void Start()
    {
        SetGameNetworkButtons();
    }
    
    public virtual void SetGameNetworkButtons()
    {
        // Any network other than OPENFEINT takes the Game Center layout.
        if(ScoreboardController.instance.currentGameNetwork == GameNetwork.OPENFEINT)
        {
            openFeintButton.SetEnabled(true);
            gameCenterButton.SetEnabled(false);
            
            var arrowPosition = arrow.localPosition;
            arrowPosition.x = 1.264164f;
            arrow.localPosition = arrowPosition;
        } 
        else 
        {
            openFeintButton.SetEnabled(false);
            gameCenterButton.SetEnabled(true);
            
            var arrowPosition = arrow.localPosition;
            arrowPosition.x = 5.513362f;
            arrow.localPosition = arrowPosition;
        }
    }
}
