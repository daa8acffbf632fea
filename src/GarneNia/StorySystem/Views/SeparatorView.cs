/*
 * Shows the separator while at least one character that is not in overflow and not tagged as the
 * player is present, and hides it otherwise. Initialization and every character event recount from
 * the runtime.
 */
using GarneNia.Character;
using GarneNia.StorySystem.Nodes;

using elbeRo.Pooling;

using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.View;

using System;

using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.StorySystem.Views
{
	[AddComponentMenu( "GarneNia/StorySystem/View/View: Separator View" )]
	public class SeparatorView : AbstractStoryNodeView, ICharacterView, IStoryRuntimeNodeView
	{
		public override void Initialize( StoryTime.StoryStateMachine.IStoryRuntimeView runtimeView )
		{
			base.Initialize( runtimeView );

			UpdateSeparator();
		}

		//---------------------------------------------------------------------
		// ICharacterView
		//---------------------------------------------------------------------

		public void OnCharacterAdded( ICharacterViewRecord characterViewRecord )
		{
			UpdateSeparator();
		}

		public void OnCharacterRemoved( ICharacterViewRecord characterViewRecord, Action onComplete = null )
		{
			UpdateSeparator();
		}

		public void OnCharacterUpdated( ICharacterViewRecord characterViewRecord )
		{
			UpdateSeparator();
		}

		//---------------------------------------------------------------------
		// Helper Methods
		//---------------------------------------------------------------------

		private void UpdateSeparator()
		{
			// Show is repeated while visible, and Hide runs only when visible, so a hidden
			// separator with no NPCs is left untouched.
			if( GetNumberOfVisibleNPC() >= 1 )
			{
				Show();
			}
			else if( IsVisible )
			{
				Hide();
			}
		}

		private int GetNumberOfVisibleNPC()
		{
			int visibleNPCCount = 0;

			using( var list = CachedList<ICharacterViewRecord>.Get() )
			{
				IStoryRuntime runtime = RuntimeView.CurrentStoryInstance.Runtime as IStoryRuntime;
				// The player is excluded by tag rather than by IsPlayer. For example, one NPC and
				// the player, both out of overflow, give a count of 1.
				runtime.FindAllCharacters( list, record => !record.Overflow && record.Tag != StoryTags.Player );

				visibleNPCCount = list.Count;
			}

			return visibleNPCCount;
		}
	}
}
