/*
 * A single DoReset method for objects that can be reset.
 */
namespace elbeRo.General
{
	public interface IReset
	{
		void DoReset();
	}
}
