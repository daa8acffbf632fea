/*
 * A flags enum, so values combine bitwise: Female | Male gives 3, and None is 0.
 */
using System;

namespace StoryTime.Characters
{
	[Flags]
	public enum Gender
	{
		None = 0,
		Female = 1,
		Male = 2,
	}
}
