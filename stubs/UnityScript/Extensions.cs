// Stand-in for the script language's length accessors on arrays and strings.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array array)
		{
			return array.Length;
		}

		public static int get_length(string s)
		{
			return s.Length;
		}
	}
}
