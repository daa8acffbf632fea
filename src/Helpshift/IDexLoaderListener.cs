/*
 * A callback contract with one notification, onDexLoaded, which takes no arguments and returns
 * nothing.
 */
namespace Helpshift
{
	public interface IDexLoaderListener
	{
		void onDexLoaded();
	}
}
