/*
 * Pause and Continue each return a bool, alongside an IsPaused query.
 */
namespace elbeRo.General
{
	public interface IPausable
	{
		bool IsPaused
		{
			get;
		}
		bool Pause();
		bool Continue();
	}
}
