// Penner easing as a callable: Call(t, b, c, d) returns a float.
public class EaseQuad : Boo.Lang.ICallable {
	public static Boo.Lang.ICallable easeOut = new EaseQuad();

	public virtual object Call(object[] args) {
		float t = System.Convert.ToSingle(args[0]);
		float b = System.Convert.ToSingle(args[1]);
		float c = System.Convert.ToSingle(args[2]);
		float d = System.Convert.ToSingle(args[3]);
		t /= d;
		return -c * t * (t - 2) + b;
	}
}
