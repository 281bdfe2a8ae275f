/*
 * A button for one game network. Its enabled state only swaps the texture, and a touch makes its
 * network current and has the menu refresh both buttons.
 */
using UnityEngine;

[System.Serializable]
public class ScoreboardOnlineButton : ScrollerButton
{
    public Texture enabledTexture;
    public Texture disabledTexture;
    public GameNetwork gameNetwork;
    public ScoreboardOnline menu;
    
    public override void SetEnabled(bool enabled)
    {
        if(enabled)
        {
            gameObject.renderer.material.mainTexture = enabledTexture;
        }
        else
        {
            gameObject.renderer.material.mainTexture = disabledTexture;
        }
    }
    
    public override void OnTouch()
    {
        // The network is set before the refresh because SetGameNetworkButtons reads it back from
        // the controller.
        ScoreboardController.instance.currentGameNetwork = gameNetwork;
        menu.SetGameNetworkButtons();
    }
}
