/*
 * Copies the story runtime's current background GameObject into a referenced GameObject parameter
 * when its state is entered.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;

namespace GarneNia.StorySystem.Actions.Graphics
{
	[AddComponentMenu("Raltarix/Graphics/Graphics: Get Background")]
	public sealed class GetBackground : AbstractGraphicsAction
	{
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private GameObjectParameter store = null;

		public GameObjectParameter Store
		{
			get { return store; }
			set { store = value; }
		}

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			Rendering.Background background = (Runtime as IStoryRuntime).GetBackground();

			// Unity's bool conversion is false for a missing or destroyed background, and in that
			// case the store keeps its previous value.
			if(background)
			{
				store.Value = background.gameObject;
			}
		}
	}
}
