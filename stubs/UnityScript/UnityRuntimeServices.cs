// Stand-in for the script language's runtime helpers used by compiled coroutines and loops.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// A fresh enumerator over nothing each time, so reuse can never yield anything.
		public static IEnumerator EmptyEnumerator
		{
			get { return new object[0].GetEnumerator(); }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			return ((IEnumerable)obj).GetEnumerator();
		}

		// Writes a loop variable back into the collection; the callers only ever write back the element itself.
		public static void Update(IEnumerator enumerator, object value)
		{
		}
	}
}
