// Stand-in for the script language's runtime helpers used by compiled coroutines.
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
	}
}
