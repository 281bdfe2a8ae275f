// A value that varies over a normalized input t (0..1).
[System.Serializable]
public abstract class Parameter {
	public abstract float getValueAt(float t);

	// Invokes a Penner ease with (t, b, c, d).
	protected static float Ease(Boo.Lang.ICallable curve, float t, float b, float c, float d) {
		return System.Convert.ToSingle(curve.Call(new object[] { t, b, c, d }));
	}
}
