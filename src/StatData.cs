/*
 * Shows one stat in a panel row: SetStat fills both texts, hides them and poses the row; PlayIn
 * reveals and animates it, SetPercent refreshes the score text.
 */
using UnityEngine;

public class StatData : MonoBehaviour {
    
    public TextMesh		heading;
    public TextMesh		score;
    public Stat			stat;
    public string		inName		= "lvlCompleteStatIn";
    public string		outName		= "lvlCompleteStatOut";
    
    public virtual void SetStat (Stat stat) {
        this.stat = stat;
        stat.percent = 0f;
        heading.text = stat.name;
        score.text = stat.ToString();
        
        heading.renderer.enabled = false;
        score.renderer.enabled = false;
        
        // set to out state
        animation.clip = animation[outName].clip;
            gameObject.SampleAnimation(animation.clip, 0);

        // set to in
        animation.clip = animation[inName].clip;
            // Sampled last at time zero, the in clip's first pose is what stays until PlayIn plays
            // it.
            gameObject.SampleAnimation(animation.clip, 0);
    }
    
    public virtual void SetPercent (float value) {
        stat.percent = value;
        score.text = stat.ToString();
    }
    
    public virtual void PlayIn () {
        heading.renderer.enabled = true;
        score.renderer.enabled = true;
        // Texts hidden by SetStat become visible only here.
        animation.Play (inName);
    }
    
    public virtual void PlayOut () {
        animation.Play (outName);
    }
    
}
