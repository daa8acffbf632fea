/*
 * Base class for story dialogs that binds a story runtime to this view and fans its state, choice
 * and character events out to child view controllers and character views. On each state enter or
 * exit the runtime is paused and IsPending set, and the runtime continues only after every
 * matching controller has reported completion, so story flow waits for the views. Show stores the
 * runtime, replays its current node and subscribes to it. Hide and HideImmediately shut down child
 * views and drop both the subscription and the runtime reference. The gems and tickets counters
 * animate only while enabled, and the shop buttons follow the node type unless a subclass takes
 * manual control.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Pooling;
using elbeRo.StateMachine;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.View;
using System;
using GarneNia.Player;
using GarneNia.StorySystem;
using GarneNia.StorySystem.Views;
using GarneNia.Platform.Social;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using GarneNia.UI.Dialogs.IAP;

namespace GarneNia.UI.Dialogs.Story
{
	/// <summary>
	/// Implements both story view interfaces so that either runtime layer can drive the same
	/// dialog.
	/// </summary>
	public abstract class AbstractStoryView<T> : AbstractDialog<T>, GarneNia.StorySystem.Views.IStoryRuntimeView, StoryTime.StoryStateMachine.IStoryRuntimeView where T : MonoBehaviour, ISingleton, IModalDialog
	{
		/// <summary>
		/// Each event starts with an empty handler, so it can be raised without first checking for
		/// subscribers.
		/// </summary>
		public event Action<StoryTime.StoryStateMachine.IStoryRuntimeView> OnBackgroundClicked = delegate { };
		public event Action<StoryTime.StoryStateMachine.IStoryRuntimeView> OnOpened = delegate { };
		public event Action<StoryTime.StoryStateMachine.IStoryRuntimeView> OnClosed = delegate { };

		/// <summary>
		/// Controllers carrying this tag are returned for every non-null node, in addition to
		/// controllers tagged with the node's own tag.
		/// </summary>
		private const string GlobalViewTag = "Global";

		[SerializeField]
		[Header("Social")]
		private GameObject screenshotButton;

		[SerializeField]
		[VerifyNotNull]
		[Header("Gems")]
		private GameObject shopGemsButton;

		[SerializeField]
		[VerifyNotNull]
		private Text gems;

		[SerializeField]
		[VerifyNotNull]
		[Header("Tickets")]
		private GameObject shopTicketsButton;

		[SerializeField]
		[VerifyNotNull]
		private Text tickets;

		[SerializeField]
		[VerifyContiguous]
		[FormerlySerializedAs("viewController")]
		protected ViewController[] viewControllers;

		/// <summary>
		/// Holds the runtime passed to Show, or null if that runtime is not the GarneNia variant.
		/// UnregisterRuntimeEvents also sets it back to null.
		/// </summary>
		protected GarneNia.StorySystem.IStoryRuntime runtime;

		protected AbstractStoryView()
		{}

		private TicketsTextAnimator TicketsTextAnimator { get; set; }

		private GemsTextAnimator GemsTextAnimator { get; set; }

		public string Name { get { return name; } }

		public IStoryController CurrentStoryInstance
		{
			get
			{
				return runtime != null ? runtime.StoryController : null;
			}
		}

		public IStoryNode CurrentStoryState
		{
			get
			{
				return runtime != null ? runtime.State as IStoryNode : null;
			}
		}

		public StoryTime.StoryStateMachine.IStoryRuntime Runtime
		{
			get
			{
				return runtime;
			}
		}

		public Transform Transform { get { return transform; } }

		public Vector3 WorldPosition { get { return transform.position; } }

		/// <summary>
		/// Explicit implementation that exposes the inherited IsPending flag through the StoryTime
		/// interface.
		/// </summary>
		bool StoryTime.StoryStateMachine.IStoryRuntimeView.IsPending { get { return IsPending; } }

		/// <summary>
		/// When true, node enter and exit leave the shop buttons alone, and a subclass must call
		/// ShowShopButtons or HideShopButtons itself.
		/// </summary>
		protected bool ManualShopButtonControl { get; set; }

		protected override void OnAwake ()
		{
			base.OnAwake ();

			// The screenshot button is optional and is checked for null. The gems and tickets
			// buttons are marked VerifyNotNull and are used without a check.
			if(screenshotButton != null)
			{
				UGUIEventListener.Get(screenshotButton).onPointerClick += HandleScreenshotButtonClickEvent;
			}

			UGUIEventListener.Get(shopGemsButton).onPointerClick += HandleShopGemsButtonClickEvent;
			UGUIEventListener.Get(shopTicketsButton).onPointerClick += HandleShopTicketsButtonClickEvent;

			// The animators are built here, once per component, because OnEnable hooks them
			// without a null check and relies on OnAwake having run first.
			TicketsTextAnimator = new TicketsTextAnimator(tickets, 0.05f);
			GemsTextAnimator = new GemsTextAnimator(gems, 0.05f);
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			TicketsTextAnimator.HookEvents();
			TicketsTextAnimator.Continue();

			GemsTextAnimator.HookEvents();
			GemsTextAnimator.Continue();

			OnOpened(this);
		}

		/// <summary>
		/// Stops the counter animations and hides the shop buttons, so a re-enabled dialog starts
		/// with the buttons off until the next node enter.
		/// </summary>
		protected virtual void OnDisable()
		{
			if (TicketsTextAnimator != null)
			{
				TicketsTextAnimator.UnHookEvents();
				TicketsTextAnimator.Pause();
			}

			if (GemsTextAnimator != null)
			{
				GemsTextAnimator.UnHookEvents();
				GemsTextAnimator.Pause();
			}

			HideShopButtons();

			OnClosed(this);
		}

		#region IStoryRuntimeView implementation

		/// <summary>
		/// Raises OnClosed only after the hide animation finishes, then runs the caller's callback.
		/// </summary>
		public void Close(Action onClosed = null)
		{
			Hide(() =>
				{
					OnClosed(this);

					if(onClosed != null)
					{
						onClosed();
					}
				});
		}

		public void CloseImmediately()
		{
			HideImmediately();
		}

		public override bool Hide(Action onComplete = null)
		{
			// Views are shut down and the runtime is detached before the animation starts, so no
			// story event can reach the dialog while it fades.
			ShutdownViews();
			UnregisterRuntimeEvents();

			// The child node views are hidden immediately only once the base hide completes, which
			// keeps them visible during the transition.
			return base.Hide(() =>
				{
					HideAllViewsImmediately();

					if(onComplete != null)
					{
						onComplete();
					}
				});
		}

		protected override void HideImmediately()
		{
			ShutdownViews();
			UnregisterRuntimeEvents();

			HideAllViewsImmediately();
			base.HideImmediately();
		}

		/// <summary>
		/// Order matters: the runtime is stored first, stale views are cleared, the current node is
		/// replayed, events are subscribed, the dialog is shown, and child views are initialized
		/// last.
		/// </summary>
		public virtual void Show(StoryTime.StoryStateMachine.IStoryRuntime storyRuntime, Action onOpened = null)
		{
			this.runtime = storyRuntime as GarneNia.StorySystem.IStoryRuntime;

			HideAllViewsImmediately();

			// A runtime that is already in a state is paused and its node is replayed into the
			// view controllers. The runtime continues and IsPending clears only once every
			// controller has finished entering.
			if (storyRuntime.State != null)
			{
				storyRuntime.Pause();
				IsPending = true;
				OnStoryNodeEnter(storyRuntime.State as IStoryNode, null, () => 
					{
						storyRuntime.Continue();
						IsPending = false;
					});
			}

			RegisterRuntimeEvents();

			base.ShowInternal(() => 
				{
					OnOpened(this);

					if (onOpened != null )
					{
						onOpened();
					}
				}, null);

			InitializeViews();
		}
		#endregion IStoryRuntimeView implementation

		private void RegisterRuntimeEvents()
		{
			if (runtime != null)
			{
				runtime.OnStateExit += HandleStateExitEvent;
				runtime.OnStateEnter += HandleStateEnterEvent;

				runtime.OnChoiceSelected += HandleChoiceSelectedEvent;

				runtime.OnCharacterAdded += HandleCharacterAddedEvent;
				runtime.OnCharacterRemoved += HandleCharacterRemovedEvent;
				runtime.OnCharacterUpdated += HandleCharacterUpdatedEvent;
			}
		}

		private void UnregisterRuntimeEvents()
		{
			if (runtime != null)
			{
				runtime.OnStateExit -= HandleStateExitEvent;
				runtime.OnStateEnter -= HandleStateEnterEvent;

				runtime.OnChoiceSelected -= HandleChoiceSelectedEvent;

				runtime.OnCharacterAdded -= HandleCharacterAddedEvent;
				runtime.OnCharacterRemoved -= HandleCharacterRemovedEvent;
				runtime.OnCharacterUpdated -= HandleCharacterUpdatedEvent;

				// Clearing the reference makes CurrentStoryInstance, CurrentStoryState and Runtime
				// return null after a hide.
				runtime = null;
			}
		}

		protected override void HandleBlockerClickedEvent(GameObject go)
		{
			if (OnBackgroundClicked != null)
			{
				OnBackgroundClicked(this);
			}
		}

		protected override void UpdateDataInternal()
		{
		}

		protected override void PerformDefaultAction()
		{
		}

		/// <summary>
		/// Saves the player and stops the episode, passing the current runtime. The dialog itself
		/// is not hidden here.
		/// </summary>
		protected override void HandleCloseButtonClickedEvent(GameObject go)
		{
			LocalPlayer.Instance.Save();
			LocalPlayer.Instance.StopEpisode(runtime);
		}

		/// <summary>
		/// Finds node views on inactive children too and passes each one this view, so they can
		/// reach the runtime and events.
		/// </summary>
		protected void InitializeViews()
		{
			using(var storyRuntimeNodeViews = CachedList<IStoryRuntimeNodeView>.Get())
			{
				GetComponentsInChildren<IStoryRuntimeNodeView>(true, storyRuntimeNodeViews);

				for(int i = 0; i < storyRuntimeNodeViews.Count; i++)
				{
					storyRuntimeNodeViews[i].Initialize(this);
				}
			}
		}

		private void ShutdownViews()
		{
			using(var storyRuntimeNodeViews = CachedList<IStoryRuntimeNodeView>.Get())
			{
				GetComponentsInChildren<IStoryRuntimeNodeView>(true, storyRuntimeNodeViews);

				for(int i = 0; i < storyRuntimeNodeViews.Count; i++)
				{
					storyRuntimeNodeViews[i].Shutdown();
				}
			}
		}

		#region event handlers 

		/// <summary>
		/// Fans node entry out to every matching controller and calls onCompleted once the last one
		/// reports back. With no matching controllers, or a null node, onCompleted runs at once.
		/// </summary>
		protected virtual void OnStoryNodeEnter(IStoryNode storyNode, IStoryNode lastNode, Action onCompleted)
		{
			using(var viewControllers = GetViewControllersByStoryNode(storyNode))
			{
				if(viewControllers.Count > 0)
				{
					// The countdown is set before any controller starts, so a controller that
					// completes synchronously still decrements correctly. For example, with three
					// controllers the third callback takes the count from 1 to 0 and fires
					// onCompleted.
					int numControllers = viewControllers.Count;
					for(int i = 0; i < viewControllers.Count; i++)
					{
						var viewController = viewControllers[i];
						viewController.OnStoryNodeEnter(storyNode, lastNode, () =>
							{
								numControllers--;
								if (numControllers == 0 && onCompleted != null)
								{
									onCompleted();
								}
							});
					}
				}
				else if(onCompleted != null)
				{
					onCompleted();
				}

				// Shop buttons are updated right after the controllers are started, without
				// waiting for them to complete.
				if(!ManualShopButtonControl)
				{
					UpdateShopButtons(storyNode);
				}
			}
		}

		/// <summary>
		/// Mirrors OnStoryNodeEnter. When the last controller finishes exiting, every controller
		/// for the node is hidden immediately before onCompleted runs.
		/// </summary>
		protected virtual void OnStoryNodeExit(IStoryNode storyNode, IStoryNode nextNode, Action onCompleted)
		{
			using(var viewControllers = GetViewControllersByStoryNode(storyNode))
			{
				if(viewControllers.Count > 0)
				{
					int numControllers = viewControllers.Count;
					for(int i = 0; i < viewControllers.Count; i++)
					{
						var viewController = viewControllers[i];
						viewController.OnStoryNodeExit(storyNode, nextNode, () =>
							{
								numControllers--;
								if (numControllers == 0)
								{
									HideAllViewController(storyNode);
									if (onCompleted != null)
									{
										onCompleted();
									}
								}
							});
					}
				}
				else if(onCompleted != null)
				{
					onCompleted();
				}

				if(!ManualShopButtonControl)
				{
					HideShopButtons();
				}
			}
		}

		private void HideAllViewController(IStoryNode storyNode)
		{
			using (var viewControllers = GetViewControllersByStoryNode(storyNode))
			{
				for (int i = 0; i < viewControllers.Count; i++)
				{
					viewControllers[i].HideAllViewsImmediately();
				}
			}
		}

		/// <summary>
		/// Choices are routed by their parent node, so controllers for that node's tag and the
		/// global tag receive them.
		/// </summary>
		protected virtual void OnStoryChoiceSelected(IChoice choice)
		{
			using(var viewControllers = GetViewControllersByStoryNode(choice.Parent))
			{
				for(int i = 0; i < viewControllers.Count; i++)
				{
					viewControllers[i].OnStoryChoiceSelected(choice);
				}
			}
		}

		protected virtual void OnCharacterAdded(ICharacterViewRecord characterViewRecord)
		{
			using( var characterViews = CachedList<ICharacterView>.Get() )
			{
				GetComponentsInChildren<ICharacterView>(true, characterViews);

				for( int i = 0; i < characterViews.Count; i++ )
				{
					characterViews[i].OnCharacterAdded(characterViewRecord);
				}
			}
		}

		protected virtual void OnCharacterRemoved(ICharacterViewRecord characterViewRecord)
		{
			using( var characterViews = CachedList<ICharacterView>.Get() )
			{
				GetComponentsInChildren<ICharacterView>(true, characterViews);

				for( int i = 0; i < characterViews.Count; i++ )
				{
					characterViews[i].OnCharacterRemoved(characterViewRecord);
				}
			}
		}

		protected virtual void OnCharacterUpdated(ICharacterViewRecord characterViewRecord)
		{
			using( var characterViews = CachedList<ICharacterView>.Get() )
			{
				GetComponentsInChildren<ICharacterView>(true, characterViews);

				for( int i = 0; i < characterViews.Count; i++ )
				{
					characterViews[i].OnCharacterUpdated(characterViewRecord);
				}
			}
		}

		/// <summary>
		/// The runtime is paused before the views react, and ContinueRuntime resumes it once all
		/// controllers finish. This is how view animations hold back the story.
		/// </summary>
		private void HandleStateEnterEvent(IStateMachineRuntime runtime, IState state, IState lastState)
		{
			PauseRuntime();

			OnStoryNodeEnter(state as IStoryNode, lastState as IStoryNode, ContinueRuntime);
		}

		private void HandleStateExitEvent(IStateMachineRuntime runtime, IState state, IState nextState)
		{
			PauseRuntime();

			OnStoryNodeExit(state as IStoryNode, nextState as IStoryNode, ContinueRuntime);
		}

		private void HandleChoiceSelectedEvent(StoryTime.StoryStateMachine.IStoryRuntime runtime, IChoice choice)
		{
			// Unlike state events, a choice resumes the runtime before the views are notified, so
			// choice reactions do not block the story.
			runtime.Continue();
			OnStoryChoiceSelected(choice);
		}

		private void HandleCharacterAddedEvent(ICharacterViewRecord characterViewRecord)
		{
			OnCharacterAdded(characterViewRecord);
		}

		private void HandleCharacterRemovedEvent(ICharacterViewRecord characterViewRecord)
		{
			OnCharacterRemoved(characterViewRecord);
		}

		private void HandleCharacterUpdatedEvent(ICharacterViewRecord characterViewRecord)
		{
			OnCharacterUpdated(characterViewRecord);
		}

		/// <summary>
		/// IsPending is set even when there is no runtime. ContinueRuntime clears it only when a
		/// runtime is present.
		/// </summary>
		private void PauseRuntime()
		{
			if (Runtime != null)
			{
				Runtime.Pause();
			}
			IsPending = true;
		}

		private void ContinueRuntime()
		{
			if (Runtime != null)
			{
				Runtime.Continue();
				IsPending = false;
			}
		}
		#endregion event handlers

		#region ui events

		private void HandleScreenshotButtonClickEvent(GameObject button)
		{
			StartCoroutine(Sharing.ShareScreenshot());
		}

		private void HandleShopGemsButtonClickEvent(GameObject button)
		{
			IAPShopDialog.Instance.Show("gems");
		}

		private void HandleShopTicketsButtonClickEvent(GameObject button)
		{
			IAPShopDialog.Instance.Show("tickets");
		}

		#endregion ui events

		#region private methods and types
		private void HideAllViewsImmediately()
		{
			using( var storyRuntimeNodeViews = CachedList<IStoryRuntimeNodeView>.Get() )
			{
				GetComponentsInChildren<IStoryRuntimeNodeView>(true, storyRuntimeNodeViews);

				for( int i = 0; i < storyRuntimeNodeViews.Count; i++ )
				{
					storyRuntimeNodeViews[i].HideImmediately();
				}
			}
		}

		/// <summary>
		/// Returns a pooled list that the caller must dispose, as every caller here does with
		/// using. A null node yields an empty list.
		/// </summary>
		private CachedList<ViewController> GetViewControllersByStoryNode(IStoryNode storyNode)
		{
			var returnViewControllers = CachedList<ViewController>.Get();

			if (storyNode != null)
			{
				for (int i = 0; i < viewControllers.Length; i++)
				{
					// A controller qualifies by matching either the node's tag or the global tag,
					// and is added at most once because the loop visits each array entry once.
					if (viewControllers[i].ContainsTag(storyNode.Tag) || viewControllers[i].ContainsTag(GlobalViewTag))
					{
						returnViewControllers.Add(viewControllers[i]);
					}
				}
			}

			return returnViewControllers;
		}

		/// <summary>
		/// The buttons are shown only for a choice node that reports a premium choice. Every other
		/// node, including null, hides them.
		/// </summary>
		private void UpdateShopButtons(IStoryNode storyNode)
		{
			if(storyNode is IChoiceNode && (storyNode as IChoiceNode).HasPremiumChoice())
			{
				ShowShopButtons();
			}
			else
			{
				HideShopButtons();
			}
		}

		protected void ShowShopButtons()
		{
			shopGemsButton.SetActive(true);
			shopTicketsButton.SetActive(true);
		}

		protected void HideShopButtons()
		{
			shopGemsButton.SetActive(false);
			shopTicketsButton.SetActive(false);
		}
		#endregion
	}
}
