/*
 * A character-group story view whose data refresh is an empty override, so this view updates
 * nothing itself.
 */
using StoryTime.StoryStateMachine.Nodes;
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Larkspur/UI/Dialogs/UI: Single Story Runtime View")]
	public class SingleStoryRuntimeView : AbstractCharacterGroupStoryView<SingleStoryRuntimeView>
	{
		protected override void UpdateDataInternal()
		{
		}
	}
}
