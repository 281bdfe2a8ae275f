// Repeating teeth over t: each tooth of length period eases (curve over curveRange) from
// lowCurve(t) to highCurve(t). t is already normalised over the levels (t = level / 50, so period
// 0.1 gives a tooth every 5 levels); periodRange, that level count, is not needed.
[System.Serializable]
public class SawtoothParameter : Parameter {
	public Boo.Lang.ICallable curve;
	public float curveRange;
	public CurveParameter lowCurve;
	public CurveParameter highCurve;
	public float period;

	public SawtoothParameter(Boo.Lang.ICallable curve, float curveRange, CurveParameter lowCurve, CurveParameter highCurve, float period, float periodRange) {
		this.curve = curve;
		this.curveRange = curveRange;
		this.lowCurve = lowCurve;
		this.highCurve = highCurve;
		this.period = period;
	}

	public override float getValueAt(float t) {
		float cycles = t / period;
		float phase = (cycles - UnityEngine.Mathf.Floor(cycles)) * curveRange;
		float low = lowCurve.getValueAt(t);
		return Ease(curve, phase, low, highCurve.getValueAt(t) - low, curveRange);
	}
}
