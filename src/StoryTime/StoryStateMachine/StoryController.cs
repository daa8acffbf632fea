/*
 * A state machine controller asset for one story. It carries an id, a localized name, the name of
 * its runtime view, shared localization tokens that text nodes apply after their own, and a list
 * of behaviour objects. The behaviour lookups scan that list in order, skip null or destroyed
 * entries, and match by type assignability, so a request for a base type or interface also returns
 * subclasses.
 */
using elbeRo.Attributes;
using elbeRo.StateMachine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine.Nodes;
using elbeRo.Localization;

namespace StoryTime.StoryStateMachine
{
	[Serializable]
	public class StoryControllerAsset : AssetSystem.Assets.AbstractAsset<StoryController> { }

	public class StoryController : StateMachineController, IStoryController
	{
		public static readonly string InvalidId = null;

		[SerializeField]
		[HideInInspector]
		[Guid]
		[VerifyNotNullOrEmpty]
		string id = InvalidId;

		[SerializeField]
		[HideInInspector]
		[LocalizedString]
		string storyName;

		[SerializeField]
		[WindowField(typeof(IStoryRuntimeView))]
		[VerifyNotNull]
		string storyView;

		[SerializeField]
		[HideInInspector]
		[VerifyContiguous]
		private List<AbstractStoryControllerBehaviour> behaviours;

		[SerializeField]
		[HideInInspector]
		protected List<SerializedToken> locaTokens = new List<SerializedToken>();

		public override string Id { get { return id; } }
		public string StoryName { get { return storyName; } }
		/// <summary>
		/// Null when the root graph is not a Story.
		/// </summary>
		public IStory Story { get { return rootGraph as Story; } }
		public List<SerializedToken> LocaTokens { get { return locaTokens; } }

		public string StoryViewName { get { return storyView; } set { storyView = value; } }

		protected List<AbstractStoryControllerBehaviour> Behaviours { get { return behaviours; } }

		protected override void OnEnable()
		{
			base.OnEnable();
			
			// Serialized data may leave the list null, and every behaviour lookup reads its Count
			// directly.
			if(behaviours == null)
				behaviours = new List<AbstractStoryControllerBehaviour>();
		}

		public string GetLocalizedName()
		{
			// The stored name is a localization id and is resolved on each call.
			return Localizer.Get(storyName);
		}

		public T GetBehaviour<T>() where T : class, IStoryControllerBehaviour
		{
			for (int imax = behaviours.Count, i = 0; i < imax; i++)
			{
				AbstractStoryControllerBehaviour behaviour = behaviours[i];

				// Unity's bool conversion rejects null and destroyed behaviours, and the first
				// match in list order is returned.
				if (behaviour && typeof(T).IsAssignableFrom(behaviour.GetType()))
					return behaviour as T;
			}

			return null;
		}

		public IStoryControllerBehaviour GetBehaviour(Type type)
		{
			for (int imax = behaviours.Count, i = 0; i < imax; i++)
			{
				AbstractStoryControllerBehaviour behaviour = behaviours[i];

				if (behaviour && type.IsAssignableFrom(behaviour.GetType()))
					return behaviour;
			}

			return null;
		}

		public void GetBehaviours<T>(IList<T> results) where T : class, IStoryControllerBehaviour
		{
			for (int imax = behaviours.Count, i = 0; i < imax; i++)
			{
				AbstractStoryControllerBehaviour behaviour = behaviours[i];

				// Appends every match in list order without clearing the results list first.
				if (behaviour && behaviour is T)
					results.Add(behaviour as T);
			}
		}

		public void GetBehaviours(IList<IStoryControllerBehaviour> results, Type type)
		{
			for (int imax = behaviours.Count, i = 0; i < imax; i++)
			{
				AbstractStoryControllerBehaviour behaviour = behaviours[i];

				if (behaviour && type.IsAssignableFrom(behaviour.GetType()))
					results.Add(behaviour);
			}
		}

		public IStoryControllerBehaviour[] GetBehaviours()
		{
			// Unlike the lookups, the array includes null or destroyed entries.
			return behaviours.ToArray();
		}

		public int GetBehaviourCount()
		{
			return behaviours.Count;
		}
	}
}
