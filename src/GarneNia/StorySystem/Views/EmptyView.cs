using StoryTime.StoryStateMachine.View;
using UnityEngine;

namespace GarneNia.StorySystem.Views
{
	/// <summary>
	/// The empty view.
	/// </summary>
	[AddComponentMenu( "GarneNia/StorySystem/View/View: Empty View" )]
	public class EmptyView : AbstractStoryNodeView
	{
		
	}
}
