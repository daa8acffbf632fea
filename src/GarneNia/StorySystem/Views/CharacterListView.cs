/*
 * Shows the character list whenever at least one non-player character is in overflow, and hides it
 * when none is. Initialization and every character add, remove or update recount from the runtime,
 * so the view follows the runtime's character list rather than the event payload.
 */
using GarneNia.Character;
using GarneNia.StorySystem.Nodes;

using elbeRo.Pooling;

using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.View;

using System;

using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.StorySystem.Views
{
	[AddComponentMenu( "GarneNia/StorySystem/View/View: Character List View" )]
	public class CharacterListView : AbstractStoryNodeView, ICharacterView, IStoryRuntimeNodeView
	{
		public override void Initialize( StoryTime.StoryStateMachine.IStoryRuntimeView runtimeView )
        {
			base.Initialize( runtimeView );

			UpdateCharacterList();
		}

		//---------------------------------------------------------------------
		// ICharacterView
		//---------------------------------------------------------------------

		public void OnCharacterAdded( ICharacterViewRecord characterViewRecord )
		{
			UpdateCharacterList();
		}

		public void OnCharacterRemoved( ICharacterViewRecord characterViewRecord, Action onComplete = null )
		{
			UpdateCharacterList();
		}

		public void OnCharacterUpdated( ICharacterViewRecord characterViewRecord )
		{
			UpdateCharacterList();
		}

		//---------------------------------------------------------------------
		// Helper Methods
		//---------------------------------------------------------------------

		private void UpdateCharacterList()
		{
			// Show is called again even when already visible, while Hide runs only when visible.
			// With two overflowed NPCs the count is 2 and the list shows.
			if( GetNumberOfVisibleNPCInOverflow() >= 1 )
			{
				Show();
			}
			else if( IsVisible )
			{
				Hide();
			}
		}

		private int GetNumberOfVisibleNPCInOverflow()
		{
			int visibleNPCInOverflowCount = 0;

			using( var list = CachedList<ICharacterViewRecord>.Get() )
			{
				IStoryRuntime runtime = RuntimeView.CurrentStoryInstance.Runtime as IStoryRuntime;
				// The player is identified by the record's IsPlayer flag. The temporary list is
				// disposed at the end of the using block, after its count is read.
				runtime.FindAllCharacters( list, record => record.Overflow && !record.Record.IsPlayer );

				visibleNPCInOverflowCount = list.Count;
			}

			return visibleNPCInOverflowCount;
		}
	}
}
