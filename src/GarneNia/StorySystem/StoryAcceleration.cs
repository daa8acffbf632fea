/*
 * Story speed options with Description labels. kTimesOne and kTimesTwo take 1 and 2 implicitly,
 * kDebugBlitz is 3 and kTimesFive is 5, so value order differs from declaration order.
 */
using System.ComponentModel;

namespace GarneNia.StorySystem
{
	public enum StoryAcceleration
	{
		[Description("None")]
		kNone = 0,

		[Description("Times One")]
		kTimesOne,

		[Description("Times Two")]
		kTimesTwo,

		[Description("Times Five")]
		kTimesFive = 5,

		[Description("Debug Blitz")]
		kDebugBlitz = 3
	}
}
