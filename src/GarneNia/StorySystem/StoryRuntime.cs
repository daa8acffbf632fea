/*
 * Drives one story playthrough on top of the base runtime and keeps the story record and the scene
 * in step. Start reapplies the record's saved background and music, and Dispose clears them and
 * stops music and sound effects. Each state change starts or cancels a countdown for timed-choice
 * nodes; Update runs the countdown down until the node's default choice is picked. Every fifth
 * selected choice saves the player. Character nodes add or retag their character in the record's
 * view list and fire added, updated or removed events for listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.Pooling;
using elbeRo.StateMachine;
using elbeRo.Database;
using elbeRo.Audio;
using elbeRo.Graphs;
using elbeRo.Singleton;
using GarneNia.Character;
using GarneNia.Rendering;
using GarneNia.Audio;
using GarneNia.Player;
using GarneNia.Platform;
using GarneNia.Platform.Tracking;
using GarneNia.UI;
using GarneNia.UI.Dialogs.Story;
using StoryTime.StoryStateMachine.Choices;
using GarneNia.StorySystem.Actions.Story;
using GarneNia.StorySystem.Actions.Player;
using GarneNia.StorySystem.Nodes;
using AudioSettings = GarneNia.Audio.AudioSettings;

namespace GarneNia.StorySystem
{
	public class StoryRuntime : StoryTime.StoryStateMachine.StoryRuntime, IStoryRuntime
	{
		/// <summary>
		/// The counter lives only in this runtime, so a new runtime starts counting from zero.
		/// </summary>
		private const int										saveAfterNumChoices							= 5;

		private int												saveCounter									= 0;

		/// <summary>
		/// Seconds left on the current timed choice, counting down from the node's Time.
		/// </summary>
		private float											choiceTime									= 0.0f;
		private ITimedChoiceNode								currentTimedChoiceNode						= default(ITimedChoiceNode);
	


		public														StoryRuntime(StoryTime.StoryStateMachine.IStoryRecord storyRecord) : base(storyRecord)
		{
		}

		
		public int													NumCharacters								{ get { return ((IStoryRecord)Record).GetNumCharacters(); } }
		public BackgroundSettings									Background									{ get { return ((IStoryRecord)Record).Background; } }

		public bool													HasTimedChoice								{ get { return currentTimedChoiceNode != null; } }
		public float												ChoiceTime									{ get { return choiceTime; } }
		/// <summary>
		/// Fraction of time remaining, from 1 at the start down to 0. With Time 10 and 4 seconds
		/// gone it is 0.6; it is 0 when no timed choice is active.
		/// </summary>
		public float												NormalizedChoiceTime						{ get { return currentTimedChoiceNode != null ? choiceTime / currentTimedChoiceNode.Time : 0.0f; } }

		/// <summary>
		/// Starting with empty delegates means Invoke never needs a null check.
		/// </summary>
		public event Action<ICharacterViewRecord>					OnCharacterAdded							= delegate { };
		public event Action<ICharacterViewRecord>					OnCharacterRemoved							= delegate { };
		public event Action<ICharacterViewRecord>					OnCharacterUpdated							= delegate { };





		public override void											Start(IState initialState = null)
		{
			// Restores what SetBackground and CrossFadeMusic stored in the record, so a loaded
			// story resumes with its scene in place before base Start runs.
			BackgroundManager.Instance.SetBackground(((IStoryRecord)Record).Background);
			AudioSettings music = ((IStoryRecord)Record).Music;
			AudioManager.CrossFadeMusic(music ? music.Audio : null);

			base.Start(initialState);
		}

		public override void											SetState(IState state)
		{
			base.SetState(state);

			// Entering any other state cancels the countdown, so a timed choice left by another
			// route never fires its default.
			if(state is ITimedChoiceNode)
			{
				StartTimeChoice(state as ITimedChoiceNode);
			}
			else
			{
				ResetTimedChoice();
			}

			if(state is ICharacterNode)
			{
				UpdateCharacterControllerOfNode(state as ICharacterNode);
			}
		}

		/// <summary>
		/// Only concrete CharacterRecord instances with a live Controller are updated; all others
		/// are skipped.
		/// </summary>
		private void													UpdateCharacterControllerOfNode(ICharacterNode characterNode)
		{
			CharacterRecord characterRecord = characterNode.GetCharacterRecord() as CharacterRecord;
			if(characterRecord != null && characterRecord.Controller)
			{
				UpdateCharacterSkin(characterRecord, characterNode.SkinName);
				UpdateCharacterExpression(characterRecord, characterNode.ExpressionName);
			}
		}

		private void													UpdateCharacterSkin(ICharacterRecord characterRecord, string skinName)
		{
			// An empty name keeps the current skin, and the same name is not applied again.
			if(!string.IsNullOrEmpty(skinName) && !characterRecord.SkinName.Equals(skinName))
			{
				characterRecord.Controller.SetSkin(skinName);
			}
		}

		private void													UpdateCharacterExpression(ICharacterRecord characterRecord, string expressionName)
		{
			if(!string.IsNullOrEmpty(expressionName) && !characterRecord.ExpressionName.Equals(expressionName))
			{
				characterRecord.Controller.SetExpression(expressionName);
			}
		}

		public override void											Update()
		{
			base.Update();

			UpdateTimedChoice();
		}

		private void													StartTimeChoice(ITimedChoiceNode node)
		{
			choiceTime										= node.Time;
			currentTimedChoiceNode							= node;
		}

		private void													UpdateTimedChoice()
		{
			if(HasTimedChoice)
			{
				// Frame time is subtracted once per Update. At zero or below the default is
				// chosen, so a node with Time 0 picks its default on its first Update.
				choiceTime								   -= Time.deltaTime;
				if(choiceTime <= 0.0f)
				{
					SelectDefaulTimedChoice();
				}
			}
		}

		private void													SelectDefaulTimedChoice()
		{
			// The default is read before the reset. The reset comes before SelectChoice, so any
			// timed choice started while the choice is applied stays active.
			IChoice defaultChoice							= currentTimedChoiceNode.DefaultChoice;
			ResetTimedChoice();
			SelectChoice(defaultChoice);
		}

		/// <summary>
		/// Every fifth call saves the local player and restarts the count. Every call is tracked,
		/// including default timed picks.
		/// </summary>
		public override void											SelectChoice(StoryTime.StoryStateMachine.Choices.IChoice choice)
		{
			base.SelectChoice(choice);

			saveCounter++;
			if(saveCounter >= saveAfterNumChoices)
			{
				LocalPlayer.Instance.Save();
				saveCounter = 0;
			}

			TrackingManager.AddChoiceSelectedEvent(choice);
		}

		private void													ResetTimedChoice()
		{
			currentTimedChoiceNode							= null;
		}

		public override void											Dispose()
		{
			BackgroundManager.Instance.SetBackground(null);
			AudioManager.StopCategory(AudioManager.musicCategoryId, true);
			AudioManager.StopCategory(AudioManager.sfxCategoryId, true);
			base.Dispose();
		}

		protected override void											EnterState(IState state, IState lastState)
		{
			// The character's view entry is added or retagged with the state's tag before base
			// EnterState runs, so the entry is in place for whatever the base entry does.
			if(state is ICharacterNode)
			{
				ICharacterNode characterNode				= state as ICharacterNode;
				ICharacterRecord characterRecord			= characterNode.GetCharacterRecord() as ICharacterRecord;
				AddOrUpdateCharacterToView(characterRecord, state.Tag, false);
            }

			base.EnterState(state, lastState);
		}

		protected override void											ExitState(IState state, IState nextState)
		{
			base.ExitState(state, nextState);
		}

		/// <summary>
		/// Stored in the record first so that Start can restore it after a reload.
		/// </summary>
		public void												SetBackground(BackgroundSettings background)
		{
			((IStoryRecord)Record).SetBackground(background);
			BackgroundManager.Instance.SetBackground(background);
		}

		public Background										GetBackground()
		{
			return BackgroundManager.Current;
		}

		public AudioObjectComponent								CrossFadeMusic(AudioSettings audio, Transform parent = null)
		{
			((IStoryRecord)Record).SetMusic(audio);
			return AudioManager.CrossFadeMusic(audio ? audio.Audio : null, parent);
		}

		/// <summary>
		/// Stores the music in the record the same way CrossFadeMusic does, but starts it with Play
		/// instead of a cross-fade.
		/// </summary>
		public AudioObjectComponent								PlayMusic(AudioSettings audio, Transform parent = null)
		{
			((IStoryRecord)Record).SetMusic(audio);
			return AudioManager.Play(audio ? audio.Audio : null, parent);
		}

		/// <summary>
		/// Without overflow the tag is exclusive, so another character holding it is first moved to
		/// Untagged with overflow set. For example, if A is shown as Left and B is added as Left, A
		/// becomes Untagged overflow (updated event) and B gets Left (added or updated event).
		/// Returns true on update, otherwise the result of adding.
		/// </summary>
		public bool												AddOrUpdateCharacterToView(ICharacterRecord characterRecord, string tag, bool overflow)
		{
			IStoryRecord record										= Record as IStoryRecord;
			if(!overflow)
			{
				OverflowCharacterWithTag(characterRecord, tag);
			}
			ICharacterViewRecord characterViewRecord;
			if(record.TryGetCharacterViewRecord(characterRecord, out characterViewRecord))
			{
				UpdateCharacterViewInternal(characterViewRecord, tag, overflow);
				return true;
			}
			return AddCharacterToViewInternal(characterRecord, tag, overflow);
		}

		private void											OverflowCharacterWithTag(ICharacterRecord characterRecord, string tag)
		{
			// Only the first character holding the tag is moved. The same character is left alone
			// here, because the later update sets its tag.
			ICharacterViewRecord characterViewRecord			= FindFirstCharacter(record => record.Tag == tag);
			if(characterViewRecord != null && characterViewRecord.Record != characterRecord)
			{
				UpdateCharacterViewInternal(characterViewRecord, StoryTime.StoryStateMachine.StoryTags.Untagged, true);
			}
		}

		private void											UpdateCharacterViewInternal(ICharacterViewRecord characterViewRecord, string tag, bool overflow)
		{
			characterViewRecord.Tag								= tag;
			characterViewRecord.Overflow						= overflow;
			OnCharacterUpdated.Invoke(characterViewRecord);
		}

		/// <summary>
		/// The new entry is fetched back from the record so that listeners receive the stored view
		/// record.
		/// </summary>
		private bool											AddCharacterToViewInternal(ICharacterRecord characterRecord, string tag, bool overflow)
		{
			IStoryRecord record										= Record as IStoryRecord;
			if(record.AddCharacter(characterRecord, tag, overflow))
			{
				ICharacterViewRecord characterViewRecord				= null;
				record.TryGetCharacterViewRecord(characterRecord, out characterViewRecord);
				OnCharacterAdded.Invoke(characterViewRecord);
				return true;
			}
			return false;
		}

		public void												RemoveAllCharactersFromView()
		{
			IStoryRecord record										= Record as IStoryRecord;
			int numCharacters = record.GetNumCharacters();
			// Walks from the last index down because each removal shifts the later entries; with 3
			// characters it visits 2, 1, 0.
			for(int i=numCharacters; --i>=0;)
			{
				ICharacterRecord characterRecord					= GetCharacterAt(i);
				RemoveCharacterFromView(characterRecord);
			}
		}

		public bool												RemoveCharacterFromView(ICharacterRecord characterRecord)
		{
			IStoryRecord record										= Record as IStoryRecord;
			ICharacterViewRecord characterViewRecord				= null;
			// The view record is read before removal so that the removed event still receives it.
			if(record.TryGetCharacterViewRecord(characterRecord, out characterViewRecord))
			{
				if(((IStoryRecord)Record).RemoveCharacter(characterRecord))
				{
					OnCharacterRemoved.Invoke(characterViewRecord);
					return true;
				}
			}
			return false;
		}

		public ICharacterRecord									GetCharacterAt(int index)
		{
			return ((IStoryRecord)Record).GetCharacterAt(index);
		}

		public void												FindAllCharacters(IList<ICharacterViewRecord> list, Predicate<ICharacterViewRecord> predicate)
		{
			((IStoryRecord)Record).FindAllCharacters(list, predicate);
		}
		
		public ICharacterViewRecord								FindFirstCharacter(System.Predicate<ICharacterViewRecord> predicate)
		{
			return ((IStoryRecord)Record).FindFirstCharacter(predicate);
		}

        /// <summary>
        /// Checks any-state transitions across the graph first, skipping muted ones and choice
        /// transitions; the first that validates wins. If none does, the current state's own next
        /// node is used.
        /// </summary>
        protected override IState                                       ValidateTransitions()
        {
            foreach(var transition in (Controller.Graph as elbeRo.StateMachine.IStateMachine).AnyStateTransitionsRecursive)
            {
                if (transition.Mute)
                    continue;
                if (transition is StoryTime.StoryStateMachine.StoryChoiceTransition)
                    continue;
                if (!((elbeRo.Graphs.ITransition)transition).Validate())
                {
                    continue;
                }
                return transition.GetNextNode() as IState;
            }


            return State.GetNextNode() as elbeRo.StateMachine.IState;
        }
    }
}
