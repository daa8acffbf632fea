/*
 * Makes the base story system create this game's StoryRuntime for each record.
 */
using UnityEngine;
using StoryTime.StoryStateMachine;

namespace GarneNia.StorySystem
{
	public class StoryRuntimeFactory : IStoryRuntimeFactory
	{
		public StoryTime.StoryStateMachine.IStoryRuntime		CreateStoryRuntime(StoryTime.StoryStateMachine.IStoryRecord storyRecord)
		{
			return new StoryRuntime(storyRecord);
		}
	}
}
