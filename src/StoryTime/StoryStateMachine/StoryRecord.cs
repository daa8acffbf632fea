/*
 * A serializable save record of one story's state machine progress. It persists a reference to the
 * story controller asset and a set of view names, while the runtime link lives only in memory. The
 * controller it reports to the state machine comes from the runtime, not the stored asset, so
 * GetController returns null until a runtime is assigned.
 */
using elbeRo.StateMachine;
using StoryTime.StoryStateMachine.Nodes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Database;

namespace StoryTime.StoryStateMachine
{
	[Serializable]
	[DataContract]
	public class StoryRecord : AbstractStateMachineRecord, IStoryRecord
	{
		/// <summary>
		/// Persisted as an asset reference, and resolved to the controller asset through its Asset
		/// property.
		/// </summary>
		[SerializeField]
		[DataMember]
		private AssetRef<StoryController> storyController;
		[NonSerialized]
		[IgnoreDataMember]
		private IStoryRuntime runtime;
		[SerializeField]
		[DataMember]
		private List<string> viewNames = new List<string>();

		public StoryRecord(IStoryController storyController) : base(storyController)
		{
			this.storyController = storyController as StoryController;
		}

		[IgnoreDataMember]
		public IStoryController StoryController { get { return storyController.Asset; } }
		[IgnoreDataMember]
		public AssetRef<StoryController> StoryControllerAssetRef { get { return storyController; } }
		[IgnoreDataMember]
		public IStoryRuntime Runtime { get { return runtime; } set { runtime = value; } }
		[IgnoreDataMember]
		public int NumViews { get { return viewNames.Count; } }

		/// <summary>
		/// Returns the runtime for this <seealso cref="StoryRecord"/>.
		/// </summary>
		/// <returns></returns>
		public IStoryController GetRuntimeStoryController()
		{
			// Returns the controller of the assigned runtime, which may differ from the stored
			// asset controller.
			if (Runtime != null)
				return Runtime.StoryController;

			return null;
		}

		public override void SetState(IState state)
		{
			// States that are not story nodes are ignored without an error.
			if (state is StoryNode)
				base.SetState(state);
		}

		public override IStateMachineController GetController()
		{
			return GetRuntimeStoryController();
		}

		public bool AddView(IStoryRuntimeView view)
		{
			// Views are tracked by name, so adding a second view with the same name returns false
			// and stores nothing.
			if (!viewNames.Contains(view.Name))
			{
				viewNames.Add(view.Name);
				return true;
			}

			return false;
		}

		public bool RemoveView(IStoryRuntimeView view)
		{
			return viewNames.Remove(view.Name);
		}

		public string GetViewNameAt(int index)
		{
			return viewNames[index];
		}

		public override void Reset()
		{
			base.Reset();

			viewNames.Clear();
			// After the reset, parameters are synchronized from the stored asset controller, not
			// from the runtime one.
			SynchronizeParameters(StoryController);
		}
	}
}
