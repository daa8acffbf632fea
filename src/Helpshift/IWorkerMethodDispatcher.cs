/*
 * Dispatches a call described by strings: a method identifier, an API name and an untyped argument
 * array.
 */
namespace Helpshift
{
	public interface IWorkerMethodDispatcher
	{
		void resolveAndCallApi(string methodIdentifier, string api, object[] args);
	}
}
