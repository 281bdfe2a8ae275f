// Eases from start to end over duration; a null curve is linear.
[System.Serializable]
public class CurveParameter : Parameter {
	public float start;
	public float end;
	public Boo.Lang.ICallable curve;
	public float duration;

	public CurveParameter(float start, float end, Boo.Lang.ICallable curve, float duration) {
		this.start = start;
		this.end = end;
		this.curve = (curve != null) ? curve : EaseLinear.easeNone;
		this.duration = duration;
	}

	public override float getValueAt(float t) {
		return Ease(curve, t, start, end - start, duration);
	}
}
