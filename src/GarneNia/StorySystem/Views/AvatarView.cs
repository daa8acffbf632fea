/*
 * Shows one character avatar for a record whose tag matches storyTag and that is not in overflow,
 * and reacts to character add, remove and update events from the story runtime. To show a
 * character, CreateAvatar instantiates the avatar under AvatarParent and records it as
 * CurrentCharacter, then Show fires the animator's In trigger. Hide fires Out and destroys the
 * avatar once the base hide completes. Switching characters while visible therefore runs hide,
 * destroy, then create and show. Disabling, immediate hiding and returning to the pool also
 * destroy the avatar.
 */
using GarneNia.Character;
using GarneNia.StorySystem.Nodes;
using GarneNia.UI;

using elbeRo;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using elbeRo.Exceptions;
using elbeRo.Extensions;

using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.View;

using System;

using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.StorySystem.Views
{
	/// <summary>
	/// Story view for the character avatar.
	/// </summary>
	[AddComponentMenu("GarneNia/StorySystem/View/View: Avatar")]
	[ExecuteInEditMode]
	public class AvatarView : AbstractStoryNodeView, ICharacterView, IStoryRuntimeNodeView
	{
        public ICharacterRecord CurrentCharacter { get; private set; }
		public Expression Expression { get; private set; }
        public Skin Skin { get; private set; }

        /// <summary>
        /// Editor-only hook: setting it while playing or outside the editor throws
        /// EditorOnlyException. A non-null value is parented under AvatarParent, given this view's
        /// layer and reset to an identity transform. It is then mirrored, so with flip set its
        /// local scale becomes (-1, 1, 1).
        /// </summary>
        public GameObject AvatarInstance
        {
	        get { return avatarInstance; }
	        set
	        {
		        if( Application.isPlaying || !Application.isEditor )
		        {
			        throw new EditorOnlyException();
		        }

		        avatarInstance = value;
		        
		        if( avatarInstance )
		        {
			        avatarInstance.transform.SetParent( AvatarParent );

			        avatarInstance.gameObject.SetLayer( gameObject.layer );

			        avatarInstance.transform.localScale = Vector3.one;
			        avatarInstance.transform.localRotation = Quaternion.identity;
			        avatarInstance.transform.localPosition = Vector3.zero;

			        var scale = avatarInstance.transform.localScale;
			        scale.x = flip ? -1 : 1;
			        avatarInstance.transform.localScale = scale;
		        }
	        }
        }

        //---------------------------------------------------------------------
        // Editor Serialized Variables
        //---------------------------------------------------------------------

        [SerializeField]
        [HideInInspector]
        private bool flip = false;

        /// <summary>
        /// Copied onto each avatar in CreateAvatar, so changing it later does not affect an avatar
        /// that already exists.
        /// </summary>
        [SerializeField]
        private bool showRelationshipEffects = true;

		[SerializeField]
		private RectTransform avatarParent = null;

        /// <summary>
        /// Only characters whose record tag equals this value, and that are not in overflow, are
        /// shown by this view.
        /// </summary>
        [SerializeField]
        private string storyTag = StoryTags.Untagged;

        //---------------------------------------------------------------------
        // Other
        //---------------------------------------------------------------------

        private Animator cachedCharacterAnimator = null;

        //---------------------------------------------------------------------
        // Private
        //---------------------------------------------------------------------

        private AvatarRuntime currentAvatar;

        private GameObject avatarInstance;
        
        /// <summary>
        /// Falls back to this view's own cached RectTransform when no parent is assigned.
        /// </summary>
        private RectTransform AvatarParent => avatarParent ? avatarParent : cachedRectTransform;

        //---------------------------------------------------------------------
        // Unity Messages
        //---------------------------------------------------------------------

        protected override void Awake()
		{
			base.Awake();

            // The Animator is optional; Show and Hide skip the In and Out triggers when there is
            // none.
            cachedCharacterAnimator = GetComponent<Animator>();
        }

		private void OnDisable()
		{
			DestroyAvatar();
		}

        public override void Initialize( StoryTime.StoryStateMachine.IStoryRuntimeView runtimeView )
		{
			base.Initialize( runtimeView );

            // Picks the first matching character already in the runtime and shows it without
            // waiting for an add event.
            var characterViewRecord = ( runtimeView.Runtime as IStoryRuntime ).FindFirstCharacter( record => !record.Overflow && record.Tag == storyTag );
            if( characterViewRecord != null )
			{
                CreateAvatarAndShowView( characterViewRecord.Record, null );
            }
		}

		//---------------------------------------------------------------------
		// ICharacterView
		//---------------------------------------------------------------------

		public virtual void OnCharacterAdded( ICharacterViewRecord characterViewRecord )
		{
            TryShowCharacter( characterViewRecord );
		}

		public virtual void OnCharacterRemoved( ICharacterViewRecord characterViewRecord, Action onComplete = null )
		{
            // Records are compared by reference. Removing any other character, or removing while
            // hidden, does nothing and never invokes onComplete.
            if( characterViewRecord.Record == CurrentCharacter && IsVisible)
			{
				Hide( onComplete );
                return;
			}
		}

		public void OnCharacterUpdated( ICharacterViewRecord characterViewRecord )
		{
            // If the shown character moves into overflow or changes its tag, it is hidden. Any
            // other character gets the same checks as a newly added one, which can replace the
            // shown avatar.
            if( characterViewRecord.Record == CurrentCharacter )
			{
                if (IsVisible)
                {
                    if (characterViewRecord.Overflow || !characterViewRecord.Tag.Equals(storyTag))
                    {
                        Hide(null);
                    }
                }
            }
			else
			{
                TryShowCharacter( characterViewRecord );
            }
		}

        private void TryShowCharacter(ICharacterViewRecord characterViewRecord)
        {
            if( !characterViewRecord.Overflow && characterViewRecord.Tag.Equals( storyTag ) )
			{
                ShowAvatarForCharacter(characterViewRecord.Record, null);
            }
        }

		private void ShowAvatarForCharacter( ICharacterRecord characterRecord, Action onCompleted = null )
		{
            // Three cases. Visible with a different character: hide first, then build the new
            // avatar in the hide callback. Hidden: build and show at once. Already showing this
            // character: only complete.
            if( IsVisible && CurrentCharacter != characterRecord )
			{
				Hide( () =>
				{
                    CreateAvatarAndShowView( characterRecord, onCompleted );
                } );
			}
			else if( !IsVisible )
			{
                CreateAvatarAndShowView( characterRecord, onCompleted );
            }
            else
			{
                onCompleted?.Invoke();
			}
		}

        private void CreateAvatarAndShowView( ICharacterRecord characterRecord, Action onCompleted = null )
		{
			CreateAvatar( characterRecord );

			Show( onCompleted );
		}

        public void DestroyAvatar()
		{
			// CurrentCharacter is cleared even when there is no instance, so a later add of the
			// same record is treated as a new character.
			if( avatarInstance )
			{
				avatarInstance.Destroy();

				currentAvatar = null;
                avatarInstance = null;
			}

			CurrentCharacter = null;
		}

        private void CreateAvatar( ICharacterRecord characterRecord )
		{
			CurrentCharacter = characterRecord;

			// The avatar is built under AvatarParent, then given the flip and relationship-effect
			// settings; its GameObject is kept so DestroyAvatar can remove it.
			currentAvatar = GarneNia.Character.Avatar.Instantiate( characterRecord, AvatarParent );

			currentAvatar.FlipX( flip );

			currentAvatar.ShowRelationShopEffects = showRelationshipEffects;

            avatarInstance = currentAvatar.gameObject;
		}

		//---------------------------------------------------------------------
		// IStoryNodeView
		//---------------------------------------------------------------------

		public override void Show( Action onComplete = null )
		{
			if( cachedCharacterAnimator )
			{
				cachedCharacterAnimator.SetTrigger( "In" );
			}

			base.Show( onComplete );
		}

		public override void Hide( Action onComplete = null )
		{
			if( cachedCharacterAnimator )
			{
				cachedCharacterAnimator.SetTrigger( "Out" );
			}

			base.Hide( ( () =>
			{
				// The avatar stays through the Out animation and is destroyed only when the base
				// hide reports completion, before the caller's callback runs.
				DestroyAvatar();
				onComplete?.Invoke();
			} ) );
		}

		public override void HideImmediately()
		{
			// Unlike Hide, this destroys the avatar before the base call and fires no Out trigger.
			DestroyAvatar();

			base.HideImmediately();
		}

		//---------------------------------------------------------------------
		// Helper Methods
		//---------------------------------------------------------------------

		private ICharacterViewRecord GetCharacterViewForTag( string tag )
		{
			IStoryRuntime runtime = RuntimeView.CurrentStoryInstance.Runtime as IStoryRuntime;
			// Uses the same filter as Initialize but accepts any tag, and reads the runtime
			// through the current story instance.
			ICharacterViewRecord characterViewRecord = runtime.FindFirstCharacter( record => !record.Overflow && record.Tag == tag );

			return characterViewRecord;
		}

		protected override void OnReturnedToPool()
		{
			DestroyAvatar();

			base.OnReturnedToPool();
		}
	}
}
