// Stand-in for the script runtime's callable interface.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}
