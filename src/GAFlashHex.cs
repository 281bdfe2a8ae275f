/*
 * Flashes a hex: StartAnimation hides the quad, tints it grey and shows it again after the delay.
 * DoFadeOut tweens the color to black through SetColor, and ResetFlash stops tweens and removes
 * this component.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GAFlashHex : GameAnimation {
    private Quad _quad;
    private Color _color;

    public override void Start()
    {
        _quad = (Quad)GetComponent(typeof(Quad));
        // Captured in Start, so the fade begins from the quad's own color rather than the grey
        // tint.
        _color=_quad.color;
        // This changes the shared material, so every renderer using it moves to this queue.
        renderer.sharedMaterial.renderQueue = 3500;
    }

    public override IEnumerator StartAnimation(float delay)
    {
        renderer.enabled = false;
        SendMessage("SetColor", new Color(0.3125f,0.3125f,0.3125f,1f));
        yield return new WaitForSeconds(delay);
        renderer.enabled = true;
    }

    public override void DoFadeOut(float time)
    {
        iTween.ValueTo(gameObject, new Hashtable {
            {"from", _color},
            {"to", Color.black},
            {"time", time},
            {"onupdate", "SetColor"},
            {"easetype", iTween.EaseType.easeOutQuad}
        });
    }

    public override void ResetFlash()
    {
        iTween.Stop(gameObject);
        // Removes only this component, not the GameObject.
        Destroy(this);
    }
    
    public override void OnComplete(GameAnimation anim)
    {}
    
}
