/*
 * Base for actions that read values from the saved record of a chosen story, identified by a story
 * controller and a parameter name set in the inspector.
 */
using StoryTime.StoryStateMachine.Actions;
using StoryStateMachine = StoryTime.StoryStateMachine;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;
using GarneNia.Player;

namespace GarneNia.StorySystem.Actions.Parameters
{
	public abstract class AbstractParameterAction : AbstractAction
	{
		[SerializeField]
		[VerifyNotNull]
		private StoryTime.StoryStateMachine.StoryController story = null;

		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string parameterName = null;
		
		protected AbstractParameterAction()
		{
		}

		/// <summary>
		/// Each access asks the local player's story records to load the record for the configured
		/// story, creating it if none exists yet.
		/// </summary>
		protected IStoryRecord Record
		{
			get { return LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(story); }
		}

		public string ParameterName
		{
			get { return parameterName; }
			set { parameterName = value; }
		}

		public StoryTime.StoryStateMachine.StoryController Story
		{
			get { return story; }
			set { story = value; }
		}
	}
}
