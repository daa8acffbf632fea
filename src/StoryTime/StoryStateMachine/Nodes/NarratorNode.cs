/*
 * A text node whose tag defaults to narration when it is untagged on enable.
 */
using UnityEngine;

namespace StoryTime.StoryStateMachine.Nodes
{
	public class NarratorNode : AbstractTextNode, INarratorNode
	{
		protected override void OnEnable()
		{
			base.OnEnable();

			if (CompareTag(StoryTags.Untagged))
				Tag = StoryTags.Narration;
		}
	}
}
