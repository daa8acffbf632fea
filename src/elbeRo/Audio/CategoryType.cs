/*
 * Groups audio into sound effects, music or a custom category.
 */
namespace elbeRo.Audio
{
	public enum CategoryType
	{
		Sfx,
		Music,
		Custom
	}
}
