// Stand-in for the script runtime's hash type: a plain Hashtable (works with collection initialisers).
namespace Boo.Lang
{
	public class Hash : System.Collections.Hashtable
	{
	}
}
