/*
 * Which Transform property is targeted: world or local position, local scale, or world or local
 * Euler angles.
 */
namespace Prime31.ZestKit
{
	public enum TransformTargetType
	{
		Position,
		LocalPosition,
		LocalScale,
		EulerAngles,
		LocalEulerAngles
	}
}
