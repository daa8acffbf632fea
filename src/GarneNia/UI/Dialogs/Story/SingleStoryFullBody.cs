/*
 * A story view type that adds no members beyond AbstractStoryView.
 */
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Larkspur/UI/Dialogs/UI: Single Story Full Body")]
	public class SingleStoryFullBody : AbstractStoryView<SingleStoryFullBody>
	{
	}
}
