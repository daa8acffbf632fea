// Stand-in of Prime31 ZestKit's tween contract (not ZestKit): the base of src's ITweenControl; nothing in src implements or calls it, so it holds no members.
namespace Prime31.ZestKit
{
	public interface ITweenable
	{
	}
}
