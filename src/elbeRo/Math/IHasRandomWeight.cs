/*
 * Exposes a float weight named RandomWeight.
 */
namespace elbeRo.Math
{
	public interface IHasRandomWeight
	{	
		float RandomWeight
		{
			get;
		}
	}
}
