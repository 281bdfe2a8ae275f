// Penner easing as a callable: Call(t, b, c, d) returns a float.
public class EaseLinear : Boo.Lang.ICallable {
	public static Boo.Lang.ICallable easeNone = new EaseLinear();

	public virtual object Call(object[] args) {
		float t = System.Convert.ToSingle(args[0]);
		float b = System.Convert.ToSingle(args[1]);
		float c = System.Convert.ToSingle(args[2]);
		float d = System.Convert.ToSingle(args[3]);
		return c * t / d + b;
	}
}
